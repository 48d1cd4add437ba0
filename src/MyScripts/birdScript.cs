/*
 * Enemy that drifts down with a random spin. A hammer hit on it starts the run: the intro object
 * drops, the hammer may fall, meters start counting, the background jumps to a fast speed and
 * eases back, and the spawner animation and music start.
 */
using UnityEngine;

public class birdScript : enemyScript {
	
	public float floatingSpeed = 1f;
	
	void Awake() {
		rigidbody2D.AddTorque(Random.value > 0.5f ? 3 : -3);
	}
	
	protected override Vector3 MovementVector ()
	{
		return new Vector3 (0, (-floatingSpeed) * Time.deltaTime, 0);
	}
	
	protected override void bounceSword(ContactPoint2D contact, bool strong) {
		base.bounceSword(contact, strong);
		GameAudio.playSound("gołąb");
		
		introScript.instance.gameObject.AddComponent<Rigidbody2D>();
		introScript.instance.rigidbody2D.isKinematic = true;
		introScript.instance.rigidbody2D.velocity = new Vector2(0, -200f);
		gameControl.instance.hammerCanDrop = true;
		gameControl.instance.canCountMeters = true;
		// Set before SmoothChange, because SmoothChange takes its starting speed from scrollSpeed,
		// so the easing runs from -200 to -20.
		backgroundScript.instance.scrollSpeed = -200f;
		backgroundScript.instance.SmoothChange(-20f, 2f);
		
		gameControl.instance.spawner.GetComponent<Animator>().enabled = true;
		gameControl.instance.transform.GetComponent<AudioSource>().volume = 1;
		gameControl.instance.transform.GetComponent<AudioSource>().Play();
	}
}
