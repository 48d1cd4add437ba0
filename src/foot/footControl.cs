/*
 * Player foot pulled toward the mouse by a force, with the target kept inside the camera width and
 * below one unit above its center. Holding the left button grips the hammer if its bottom sits
 * between two toes. A hinge joint then ties the hammer to a connector placed at that gap, and the
 * background speeds up. Releasing lets go unless gameControl sets blockHolding. Damage costs one
 * hp, swaps a toe sprite and flashes red. At zero hp, or when the hammer falls far below the
 * screen, DeadNow stops control, drops the foot and starts the outro two seconds later.
 */
using UnityEngine;
using System.Collections;

public class footControl : MonoBehaviour {
	
	public static footControl instance;
	
	public Transform footMain;
	public Transform hammerConnecter;
	public Transform[] toes;
	public Sprite[] damagedToesSprites;
	public Transform hammer, hammerTop, hammerStick, hammerBottom;
	
	public bool dead = false;
	private bool footHolding = false;
	private int hp = 5;
	
	private HingeJoint2D hammerJoint;
	private Vector3 connecterPosition;
	
	private bool untouchable;
	
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		hammerJoint = hammer.GetComponent<HingeJoint2D>();
		hammerJoint.connectedBody = hammerConnecter.rigidbody2D;
		hammerJoint.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		//synchronizacja z gameControl
		if(!gameControl.instance.canUseFoot)
			return;
		
		Vector3 des = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		des.x = Mathf.Max(GameCamera.left.x, Mathf.Min(GameCamera.right.x, des.x));
		des.y = Mathf.Max(GameCamera.bottom.y, Mathf.Min(GameCamera.center.y + 1f, des.y));
		// Subtracting the middle toe's local offset makes that toe, not the foot's origin, head
		// for the cursor (ignoring rotation and scale).
		des -= toes[toes.Length/2].localPosition;
		
		// noga idzie do strony myszy
		rigidbody2D.AddForce( (des - transform.position) * 800);
		if (hammerJoint.enabled) {
			// The connector is reset every frame to the grip point stored in FootStartHold, so the
			// joint anchor stays where the hammer was caught.
			hammerConnecter.localPosition = connecterPosition;
			hammer.rigidbody2D.AddForceAtPosition(-(des - transform.position) * 20, hammer.position);
		} else if (gameControl.instance.hammerCanDrop){
			// While loose after hammerCanDrop, the hammer's gravity grows by one per second, so it
			// falls faster the longer it is free.
			hammer.rigidbody2D.gravityScale += Time.deltaTime;
		}
		

		
		// With hp at zero this runs every frame, and DeadNow returns early once dead is set.
		if(hp <= 0 || (!dead && hammer.position.y < GameCamera.bottom.y - 5.5f)) {
			DeadNow();
		}
		
			
		if (!footHolding && Input.GetMouseButton(0))
			FootStartHold();
		else if (footHolding && !Input.GetMouseButton(0))
			FootFinishHold();
		
	}
	
	void FootStartHold() {
		footHolding = true;
		GetComponent<Animator>().SetBool("holding", true);
		
		Vector2[] checkingPoints = new Vector2[toes.Length - 1];
		int point = -1;
		
		// Gaps are filled only for i below hp; e.g. with hp 3 only entries 0 and 1 are set, and
		// later entries keep Vector2.zero but are still checked below.
		for(int i=1; i<hp; i++) {
			checkingPoints[i-1] = (toes[i-1].position + toes[i].position) /2.0f;
		}
		for (int i=0; i<checkingPoints.Length; i++) {
			Collider2D[] colliders = Physics2D.OverlapPointAll(checkingPoints[i]);
			foreach (Collider2D collider in colliders) {
				// Colliders are matched by name, so any collider named like the hammer bottom
				// counts.
				if (collider.name == hammerBottom.name)
					point = i;
			}
			
			// Stops at the first gap, counting from toe 0, that holds the hammer bottom.
			if (point > -1)
				break;
		}
			
		if (point > -1) {
			hammerConnecter.position = checkingPoints[point];
			connecterPosition = hammerConnecter.localPosition;
			hammerJoint.enabled = true;
			hammer.rigidbody2D.gravityScale = 1;

			backgroundScript.instance.SmoothChange(-20f, 0.4f);
			
			if(introScript.instance != null && introScript.instance.gameObject != null) {
				introScript.instance.platformOver.GetComponent<SpriteRenderer>().sprite = null;
			}
			
			GameAudio.playSound("klinga");
		}
	}
	
	void FootFinishHold() {
		// While blockHolding is set the grip is kept, and footHolding stays true, so this is tried
		// again every frame the button is up.
		if (gameControl.instance.blockHolding)
			return;

		footHolding = false;
		GetComponent<Animator>().SetBool("holding", false);
		hammerJoint.enabled = false;
		hammer.rigidbody2D.velocity = new Vector2(0, 0);
		hammer.rigidbody2D.gravityScale = 0;
		backgroundScript.instance.SmoothChange(0, 2f);
	}
	
	public void Damage() {
		if (untouchable || dead) {
			return;
		}
		hp -= 1;
		
		// At zero hp this returns before the toe update, and Update then sees hp <= 0 and calls
		// DeadNow.
		if(hp == 0) {
			return;
		}
		
		toes[hp].GetComponent<SpriteRenderer>().sprite = damagedToesSprites[hp];
		// Fades to translucent red in 0.1 s, and the callback fades back to clear in another 0.1
		// s.
		TintControl.StartFade(new Color(0.6f, 0f, 0f, 0.5f), 0.1f, () => TintControl.StartFade(new Color(0, 0, 0, 0), 0.1f));
		
		GameAudio.playSound("krzyk bohatera");
	}
	
	public void Untouchable() {
		StartCoroutine(Untouchability());
	}
	
	IEnumerator Untouchability() {
		// The foot ignores damage for 2 seconds and is drawn half transparent during that time.
		float destTime = Time.time + 2;
		footMain.GetComponent<SpriteRenderer>().color =  new Color(1, 1, 1, 0.5f);
		untouchable = true;
		while (Time.time < destTime)
			yield return null;
		footMain.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		untouchable = false;
		
		
	}
	
	public void DeadNow() {
		if(dead)
			return;
		// Runs before dead is set, and it keeps the grip if blockHolding is on.
		FootFinishHold();
		gameControl.instance.canUseFoot = false;
		gameControl.instance.spawner.GetComponent<Animator>().enabled = false;
		
		rigidbody2D.gravityScale = 30;
		backgroundScript.instance.SmoothChange(0, 2f);
		
		StartCoroutine(ZaDwieSekundy());
		dead = true;
	}
	
	IEnumerator ZaDwieSekundy() {
		float destTime = Time.time + 2;
		while (Time.time < destTime)
			yield return null;
		
		outroScript.instance.StartOutro();
	}
}
