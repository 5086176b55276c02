/*
 * Shows a string PlayerPref, such as a keybind name, in this Text every physics step. A missing
 * key shows an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class showPrefString : MonoBehaviour {

    public       Text 		Text;
    public       string 	stringVar;

    void Awake() {
    	Text 			=	gameObject.GetComponent<Text>();
    }

    void FixedUpdate() {
    	Text.text = PlayerPrefs.GetString(stringVar);
    }
}
