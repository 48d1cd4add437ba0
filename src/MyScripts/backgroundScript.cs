/*
 * Endless vertical background made of two tiles that physics moves at scrollSpeed. Each frame, a
 * tile whose top has dropped below the camera's bottom is placed one tile height above the other
 * tile. SmoothChange lets other scripts ease scrollSpeed to a new value, and Update interpolates
 * it linearly over the given duration. Awake sets a single static instance.
 */
using UnityEngine;

public class backgroundScript : MonoBehaviour {
	
	public static backgroundScript instance;
	
	public Transform background1;
	public Transform background2;
	public float scrollSpeed = -10;
	public float tempSpeed, changeSpeed, changeDuration, secondsPassed;
	
	private float backgroundHeight;
	private float lastScrollSpeed;
	
    void Awake()
    {
		instance = this;
    }
	// Use this for initialization
	void Start () {
		UpdateVelocity();
		backgroundHeight = background1.renderer.bounds.size.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (changeDuration > 0) {
			secondsPassed += Time.deltaTime;
			// Lerp clamps its fraction at 1, so once secondsPassed reaches changeDuration the
			// speed equals changeSpeed exactly and the easing stops; e.g. going from -200 to -20
			// over 2 s gives -110 after 1 s.
			scrollSpeed = Mathf.Lerp(tempSpeed, changeSpeed, secondsPassed / changeDuration);
			if (scrollSpeed == changeSpeed)
				changeDuration = 0;
		}
		
		UpdateVelocity();
		
		if(background1.position.y + backgroundHeight / 2 < GameCamera.bottom.y) {
			background1.position = background2.position + new Vector3(0, backgroundHeight, 0);
		}
		if(background2.position.y + backgroundHeight / 2 < GameCamera.bottom.y) {
			background2.position = background1.position + new Vector3(0, backgroundHeight, 0);
		}
	}
	
	private void UpdateVelocity() {
		Vector2 velocity = new Vector2(0, scrollSpeed);
		background1.rigidbody2D.velocity = velocity;
		background2.rigidbody2D.velocity = velocity;
	}
	
	public void SmoothChange(float newSpeed, float duration = 2) {
		tempSpeed = scrollSpeed;
		changeSpeed = newSpeed;
		changeDuration = duration;
		secondsPassed = 0;
	}
}
