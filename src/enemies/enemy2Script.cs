/*
 * Enemy that sinks only while within 4 units of the camera's top edge. Once a second it spawns a
 * dziecko object sent toward the foot. It loses one hp per contact point in collisions with the
 * DZIECKO layer, with shake, explosion and sound.
 */
using UnityEngine;

public class enemy2Script : enemyScript {
	
	public GameObject dziecko;
	private float passedTime;
	
	protected override Vector3 MovementVector ()
	{
		// Base Update overwrites x with firstX right after this call, so an x of 0 only holds for
		// the rest of this method, including the child spawned below.
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		float enemyMoveY = 0;
		
		// jesli znajduje sie na gorze, zeby nie latal za plecami
		if (transform.position.y > GameCamera.top.y - 4) {
			enemyMoveY = -2 * Time.deltaTime;
		}
		
		// co sekunde spawnuje dziecko
		passedTime += Time.deltaTime;
		// The timer is reset to 0 rather than reduced by 1, so leftover time is dropped and spawns
		// come a little over a second apart.
		if (passedTime > 1) {
			passedTime = 0;
			spawnDZIECKO();
		}
		
		return new Vector3(0, enemyMoveY, 0);
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (LayerMask.LayerToName(col.collider.gameObject.layer) == "DZIECKO") {
			foreach (ContactPoint2D contact in col.contacts) {
				hp -= 1;
				ShakeControl.Shake(new SimpleShake(0.8f, 0.2f, true), true);
				spawnerScript.Explode(contact.point);
				GameAudio.playSound("Fire8");
			}
		}
	}
	
	void spawnDZIECKO() {
		Transform DZIECKOtransform = ((GameObject) Instantiate(dziecko, transform.position - new Vector3(0, 1.5f, 0), new Quaternion(0, 0, 0, 0))).transform;
		DZIECKOtransform.rigidbody2D.AddTorque(2f);
		// The velocity is a twentieth of the vector to the foot, so the child covers that distance
		// in about 20 seconds if nothing else acts on it.
		DZIECKOtransform.rigidbody2D.velocity = (footControl.instance.transform.position - transform.position) / 20;
	}
}
