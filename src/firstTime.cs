/*
 * On the first run, or whenever firstTime is not 1, this writes default keybinds, highscore and
 * volumes. GetInt returns 0 for a missing key, so a fresh install takes this path.
 */
using UnityEngine;

public class firstTime : MonoBehaviour {

    void Start() {
    	if (PlayerPrefs.GetInt("firstTime") != 1) {
            PlayerPrefs.SetInt("firstTime", 1);
            // player.Start parses these strings into KeyCode values, so they must hold valid
            // KeyCode names.
            PlayerPrefs.SetString("jumpKeybind","Space");
    	 	PlayerPrefs.SetString("invertKeybind","F");
    	 	PlayerPrefs.SetInt("highscore",0);
            PlayerPrefs.SetInt("musicVol", 10);
            PlayerPrefs.SetInt("SFXVol", 10);
    	}
    }
}
