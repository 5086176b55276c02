/*
 * While the player is alive, counts physics steps and adds one point every 101 steps. It stores
 * the points in the score pref and shows them, with fixed labels above 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour {

    public      Text                                    Text;
	public      int                                     scoreCount;
    public      int                                     scoreInt;

    void Start() {
        Text        =   gameObject.GetComponent<Text>();
    }

    void FixedUpdate() {
    	// This is written before this step's increment, so the stored value can be one point
    	// behind the displayed one.
    	PlayerPrefs.SetInt("score", scoreInt);
        if (player.state != 3) {
        	scoreCount++;
        } else {
            // Once dead, the object named UI is removed, and counting stops.
            Destroy(GameObject.Find("UI"));
        }

        if (scoreCount > 100) {
            scoreInt++;
            scoreCount = 0;
        }

        // Checks run from the highest band down. Over 1000 the number is replaced by a label, one
        // for each band of 100, up to the top label over 1500.
        if (scoreInt > 1500) {
            Text.text = "Score" + " " + " " + "GOD";
        } else if (scoreInt > 1400) {
            Text.text = "Score" + " " + " " + "IDK";
        } else if (scoreInt > 1300) {
            Text.text = "Score" + " " + " " + "!&*#?";
        } else if (scoreInt > 1200) {
            Text.text = "Score" + " " + " " + "$#%*!";
        } else if (scoreInt > 1100) {
            Text.text = "Score" + " " + " " + "??!?";
        } else if (scoreInt > 1000) {
            Text.text = "Score" + " " + " " + "WTF";
        } else {
            Text.text = "Score" + " " + " " + scoreInt;
        }
    }
}
