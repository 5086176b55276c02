/*
 * After each frame, keeps the camera 9 units ahead of the Player-tagged object in x and 10 units
 * nearer in z, with y pinned to 0.
 */
using UnityEngine;

public class cameraPos : MonoBehaviour {

    public 	Transform Transform;
    public  GameObject player;
    public  Vector3     offset;

    void Start() {
    	player	= 	GameObject.FindGameObjectWithTag("Player");
        Transform = gameObject.GetComponent<Transform>();
    }
    void LateUpdate() {
    	offset = new Vector3(9f, 0f, -10f);
    	offset = player.transform.position + offset;
    	// The height is fixed at 0, so the camera follows only horizontal motion.
    	offset.y = 0;
        Transform.position = offset;
    }
}
