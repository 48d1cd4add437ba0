/*
 * Enemy that sinks at floatingSpeed while swaying sideways in a sine wave tied to its height on
 * screen, so a set number of periods fits between the camera's top and bottom. Its starting x is
 * pushed inward so the whole sway stays on screen. A strong hit stops its animator and throws its
 * addons loose with random force and spin.
 */
using UnityEngine;

public class enemy0Script : enemyScript {
	
	public float floatingSpeed = 2f;
	public float periods = 3; //how many periods can be seen on the screen
	public float width = 0.4f;
	
	public Transform[] removableAddons;

	protected override Vector3 MovementVector ()
	{
		// The angle runs from 0 at the top edge to 2π at the bottom. With periods 3 and width 0.4,
		// the enemy swings up to 20 percent of the camera width either side of firstX, three times
		// down the screen.
		float angle = (GameCamera.top.y - transform.position.y) / GameCamera.height * 2 * Mathf.PI;
		float movementX = width * GameCamera.width / 2 * Mathf.Sin(periods * angle);
		
		return new Vector3(movementX, (-floatingSpeed) * Time.deltaTime, 0);
	}
	
	protected override void RememberFirstX ()
	{
		//move it a little out so it won't collide later
		
		Vector3 offset = new Vector3(0.1f, 0, 0);
		
		while (transform.position.x - width * GameCamera.width / 2 < GameCamera.left.x ) transform.Translate(offset);
		while (transform.position.x + width * GameCamera.width / 2 > GameCamera.right.x) transform.Translate(-offset);
		
		firstX = transform.position.x;
	}
	
	protected override void bounceEnemy(ContactPoint2D contact, bool strong) {
		base.bounceEnemy(contact, strong);
		
		// The animator is disabled on the first strong hit, so the addons detach only once.
		if (strong && GetComponent<Animator>().enabled == true)
		{
			GetComponent<Animator>().enabled = false;
			foreach (Transform addon in removableAddons) {
				if (addon != null && addon.gameObject != null) {
					addon.parent = null;
					addon.gameObject.AddComponent<Rigidbody2D>();
					addon.rigidbody2D.AddForce(Random.insideUnitCircle * 10000);
					addon.rigidbody2D.AddTorque(Random.value * 100);
				}
			}
		}
	}
}
