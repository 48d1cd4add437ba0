/*
 * Caches the camera's world-space center, edges, width and height in static fields during Awake.
 * It also provides a hit-stop: Sleep sets timeScale to 0, and a coroutine sets it back to 1 after
 * the given number of real seconds. Sleep does nothing when gameControl.instance.sleepEffect is
 * off.
 */
using UnityEngine;
using System.Collections;

public class GameCamera : MonoBehaviour {
	
	private static GameCamera instance;
	public static Vector2 left, right, top, bottom, center;
	public static float width, height;
	
	void Awake(){
		instance = this;
		center = camera.rect.center;
		top = camera.rect.center + new Vector2(0, camera.orthographicSize);
		bottom = camera.rect.center - new Vector2(0, camera.orthographicSize);
		left = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		left += new Vector2(0, camera.rect.center.y);
		right = camera.ScreenToWorldPoint(new Vector3(camera.pixelRect.xMax, 0, 0));
		right += new Vector2(0, camera.rect.center.y);
		width = right.x - left.x;
		height = top.y - bottom.y;
	}
	
	public static void Sleep(float seconds) {
		if (!gameControl.instance.sleepEffect)
			return;
		Time.timeScale = 0;
		instance.StartCoroutine(SleepCoroutine(seconds));
	}
	
	private static IEnumerator SleepCoroutine(float seconds) {
		float startingTime = Time.realtimeSinceStartup;
		// Uses realtimeSinceStartup because scaled time does not advance while timeScale is 0.
		while (Time.realtimeSinceStartup - startingTime < seconds)
			yield return null;
		Time.timeScale = 1;
	}
}
