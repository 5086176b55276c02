/*
 * Holds the menu actions wired to UI events: scene loads, quit, and hover, click and error sounds.
 * It also assigns the object named Main Camera as this canvas's world camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

    public      Canvas                  Canvas;
    public      AudioClip               hoverSound,
                                        selectSound;
    /// <summary>
    /// This is static so UIerror can be static and callable from modButtonInt. It stays unset until
    /// some UIController has run Awake.
    /// </summary>
    public      static AudioClip        errorSound;

    void Awake() {
        Canvas                  =   gameObject.GetComponent<Canvas>();
        hoverSound              =   Resources.Load("Audio/hover") as AudioClip;
        selectSound             =   Resources.Load("Audio/select") as AudioClip;
        errorSound              =   Resources.Load("Audio/error") as AudioClip;
        Canvas.worldCamera      =   GameObject.Find("Main Camera").GetComponent<Camera> ();
    }

    public void loadScene(string level) {
        soundManager.instance.playSound(selectSound);
        // Scene names are taken relative to the Scenes folder.
        SceneManager.LoadScene("Scenes/" + level);
    }

    public void exitGame() {
        Application.Quit();
    }

    public void UIhover() {
        soundManager.instance.playSoundAllowInterrupt(hoverSound);
    }
    
    public void UIclick() {
        soundManager.instance.playSoundAllowInterrupt(selectSound);
    }

    public static void UIerror() {
        soundManager.instance.playSound(errorSound);
    }
}
