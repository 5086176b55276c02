/*
 * On wake, keeps the last score as the highscore when it is at least equal to it. Otherwise it
 * destroys the object named highscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class updateHighscore : MonoBehaviour {
    public       Text 		Text;
    public       string 	stringVar;

    void Start() {
    	Text 			=	gameObject.GetComponent<Text>();
    }

    void Awake() {
    	if (PlayerPrefs.GetInt("score") < PlayerPrefs.GetInt("highscore")) {
    		Destroy(GameObject.Find("highscore"));
    	} else {
    		PlayerPrefs.SetInt("highscore", PlayerPrefs.GetInt("score"));
    	}
    }
}
