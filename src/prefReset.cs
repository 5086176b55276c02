/*
 * Writes 0 to firstTime every frame, so the next firstTime Start reseeds every default pref.
 */
using UnityEngine;

public class prefreset : MonoBehaviour {

    void Start() {
    }

    void Update() {
    	PlayerPrefs.SetInt("firstTime", 0);
    }
}
