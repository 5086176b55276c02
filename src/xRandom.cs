/*
 * At start, with a 50% chance, mirrors the nearest SpriteRenderer on this object or a parent and
 * moves this object 5.6 units left.
 */
using UnityEngine;

public class xRandom : MonoBehaviour {

    public              Transform                       Transform;
    public              SpriteRenderer                  SpriteRenderer;
    private             float                           randomValue;
	
    void Start() {
        Transform           =   gameObject.GetComponent<Transform>();
        SpriteRenderer      =   gameObject.GetComponentInParent<SpriteRenderer>();
        randomValue         =   Random.value;
        if (randomValue > 0.5f) {
            SpriteRenderer.flipX          =   true;
            Transform.position            =   transform.position + new Vector3(-5.6f, 0f, 0f);
        }
    }
}
