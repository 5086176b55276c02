/*
 * Mirrors D_platform for the opposite colour mode. It stays at its start position while
 * player.colourMode is false and drops 100 units below that spot while it is true.
 */
using UnityEngine;

public class L_platform : MonoBehaviour {

    public 	playerDetect 	PlayerDetect;
    public 	Transform 		Transform;
    public  Vector3         colliderPos;

    void Start() {
    	PlayerDetect 		= 	gameObject.GetComponentInParent<playerDetect>();
        Transform	 		= 	gameObject.GetComponent<Transform>();
        colliderPos         =   Transform.position;
    }

    void Update() {
    	// The platform is only restored while the parent trigger is empty, so it does not reappear
    	// inside a collider that is standing in its space.
    	if (player.colourMode == false && PlayerDetect.PlayerPresant == false) {
    		Transform.position = new Vector3(0,0,0) + colliderPos;
    	} else if (player.colourMode) {
    		Transform.position = new Vector3(0,-100,0) + colliderPos;
    	}
    }
}
