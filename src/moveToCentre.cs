/*
 * Slides this UI element left by 20 local units each physics step until its local x is no longer
 * positive.
 */
using UnityEngine;

public class moveToCentre : MonoBehaviour {

    public      RectTransform                       RectTransform;
    public      Vector3                             offset;

    void Start() {
        RectTransform               =   gameObject.GetComponent<RectTransform>();
    }

    void FixedUpdate() {
        // Motion stops at the first x ≤ 0, so the element can stop past 0. From 50 it goes to 30,
        // then 10, then −10.
        if (RectTransform.localPosition.x > 0f) {
            offset              =   new Vector3(-20f, 0, 0);
            offset              =   RectTransform.localPosition + offset;
            RectTransform.localPosition            =   offset;
        }
    }
}
