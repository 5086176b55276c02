/*
 * Makes this platform solid in the mode where player.colourMode is true by moving it to its start
 * position, and parks it 100 units below that spot when colourMode is false.
 */
using UnityEngine;

public class D_platform : MonoBehaviour {

    public 	playerDetect 	PlayerDetect;
    public 	Transform 		Transform;
    public  Vector3 		colliderPos;

    void Start() {
    	PlayerDetect 		= 	gameObject.GetComponentInParent<playerDetect>();
        Transform	 		= 	gameObject.GetComponent<Transform>();
        colliderPos         =   Transform.position;
    }

    void Update() {
    	// The platform is not pulled back while the parent trigger still reports a collider inside
    	// it. Until that collider leaves, the platform keeps its current position.
    	if (player.colourMode && PlayerDetect.PlayerPresant == false) {
    		Transform.position = new Vector3(0,0,0) + colliderPos;
    	} else if (player.colourMode == false) {
    		Transform.position = new Vector3(0,-100,0) + colliderPos;
    	}
    }
}
