/*
 * Destroys its game object at once when its position is more than destroyBounds world units beyond
 * any edge of the camera view.
 */
using UnityEngine;

public class destroyOutsideTheScreen : MonoBehaviour {

	private static float destroyBounds = 10;

	void Update () {
	
		if (transform.position.x < GameCamera.left.x - destroyBounds ||
			transform.position.x > GameCamera.right.x + destroyBounds ||
			transform.position.y > GameCamera.top.y + destroyBounds ||
			transform.position.y < GameCamera.bottom.y - destroyBounds) {
			Object.DestroyImmediate(gameObject);
		}
	}
}
