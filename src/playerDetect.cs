/*
 * Marks whether any collider is inside this trigger, for the child colour platforms. It destroys
 * this object, with its children, once it is 20 units behind the player in x.
 */
using UnityEngine;

public class playerDetect : MonoBehaviour {

    public              bool                            PlayerPresant;

    void Update() {
        Vector3 pos = transform.position;
        if (pos.x + 20f < GameObject.FindGameObjectWithTag("Player").transform.position.x) {
         Destroy(this.gameObject);
        }
        
    }

    void OnTriggerEnter2D(Collider2D target) {
    	PlayerPresant = true;
    }
    void OnTriggerExit2D(Collider2D target) {
    	PlayerPresant = false;
    }
}
