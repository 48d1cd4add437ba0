/*
 * Removes its own game object whenever DestroyThisShit is invoked.
 */
using UnityEngine;

public class destroyOnAnimEnd : MonoBehaviour {
	
	void DestroyThisShit() {
		Object.Destroy(gameObject);
	}
}
