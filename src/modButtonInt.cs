/*
 * Adds a click handler that changes one integer PlayerPref under a bound check, and plays the UI
 * error sound when the check fails or the mode is unknown.
 */
using UnityEngine;
using UnityEngine.UI;

public class modButtonInt : MonoBehaviour {

    public       Button 	Button;
    public       string 	pref;
    public       string 	mode;
    public       int		modif;
    public 		 int 		req;

    void Start() {
    	Button 			=	gameObject.GetComponent<Button>();
    	// The lambda reads the fields at click time, so changes made after Start still take
    	// effect.
    	Button.onClick.AddListener(() => CustomClick(pref, mode, modif, req));
    }


	public void CustomClick(string pref, string mode, int modif, int req) {
		// A missing key reads as 0.
		int current = PlayerPrefs.GetInt(pref);

		// For each bounded mode, modif is added only when current compares to req as coded.
		// Example: with mode "lessThan", req 0, modif -1 and musicVol 10, a click stores 9. At 0,
		// the test 0 > 0 fails and the error plays.
		switch (mode) {
	    	case "notEqual":
	    		if (current != req) {
	    			PlayerPrefs.SetInt(pref, current + modif);
	    		} else {
	    			UIController.UIerror();
	    		}
	    	break;
	    	case "moreThan":
	    		if (current < req) {
	    			PlayerPrefs.SetInt(pref, current + modif);
	    		} else {
	    			UIController.UIerror();
	    		}
	    	break;
	    	case "moreThanEqual":
	    		if (current <= req) {
	    			PlayerPrefs.SetInt(pref, current + modif);
	    		} else {
	    			UIController.UIerror();
	    		}
	    	break;
	    	case "lessThan":
	    		if (current > req) {
	    			PlayerPrefs.SetInt(pref, current + modif);
	    		} else {
	    			UIController.UIerror();
	    		}
    		break;
    		case "lessThanEqual":
	    		if (current >= req) {
	    			PlayerPrefs.SetInt(pref, current + modif);
	    		} else {
	    			UIController.UIerror();
	    		}
	    	break;
	    	case "setEqualTo":
	    		// Stores modif directly, ignoring current and req.
	    		PlayerPrefs.SetInt(pref, modif);
	    	break;
	    	default: 
	    		UIController.UIerror();
	    	break;
		}
	}
}
