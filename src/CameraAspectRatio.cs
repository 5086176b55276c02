/*
 * Shrinks the camera's viewport once, on wake, so the drawn picture keeps TargetAspectRatio and is
 * centred, with bars left and right or above and below. It also shows or hides the cursor from
 * cursorMode.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {

	public Camera Camera;
	public Vector2 TargetAspectRatio = new Vector2(16, 9);
	public bool cursorMode;

	void Awake () {
		Camera = this.gameObject.GetComponent<Camera>();
		Cursor.visible = cursorMode;

		int width 					= Screen.width;
		int height 					= Screen.height;
		// Height the full screen width would need at the target ratio. At 1920x1200 and 16:9 this
		// is 1080, so rectHeight is 0.9 and rectY is 0.05, giving bars above and below.
		float targetScreenHeight 	= width * (TargetAspectRatio.y / TargetAspectRatio.x);
		float rectWidth     		= 1;
		float rectHeight    		= 1;
		float rectX         		= 0;
		float rectY         		= 0;

		rectHeight = targetScreenHeight / height;
		// The screen is too short, so the full height is used and the width shrinks instead. At
		// 2560x1080 the target width is 1920, so rectWidth is 0.75 and rectX is 0.125.
		if (rectHeight > 1) {
			float targetScreenWidth = height * (TargetAspectRatio.x / TargetAspectRatio.y);
			rectWidth = targetScreenWidth / width;
			rectHeight = 1;

			rectX = (1 - rectWidth) / 2f;
		} else {
			rectY = (1 - rectHeight) / 2f;
		}
		Rect TargetArea = new Rect();
		TargetArea.x = rectX;
		TargetArea.y = rectY;
		TargetArea.width = rectWidth;
		TargetArea.height = rectHeight;

		Camera.rect = TargetArea;
	}
}
