/*
 * Shows an integer PlayerPref in this Text every physics step, so edits made elsewhere appear at
 * once. A missing key shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class showPrefInt : MonoBehaviour
{
    public       Text 		Text;
    public       string 	stringVar;

    void Awake() {
    	Text 			=	gameObject.GetComponent<Text>();
    }

    void FixedUpdate() {
    	Text.text = PlayerPrefs.GetInt(stringVar).ToString();
    }
}
