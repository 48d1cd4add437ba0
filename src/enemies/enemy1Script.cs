/*
 * Armored enemy that starts with two hp. While armored, a strong hit knocks the armor off as its
 * own physics body and costs one hp, and a weak hit only stops the enemy. At one hp it takes the
 * base bounce. The push on the hammer is stronger while the armor is still on.
 */
using UnityEngine;

public class enemy1Script : enemyScript {
	
    public Transform armor;
	public float floatingSpeed = 2f;
	
	public float swordBouncePowerWithArmor = 10f;
	public float swordBouncePowerWithoutArmor = 5f;

	void Awake() {
		hp = 2;
		rigidbody2D.AddTorque(Random.value > 0.5f ? 0.8f : -0.8f);
	}
	
	protected override Vector3 MovementVector ()
	{
		return new Vector3 (0, (-floatingSpeed) * Time.deltaTime, 0);
	}

	protected override void bounceEnemy(ContactPoint2D contact, bool strong) {
		if (hp == 2) {
			if (strong) {
				GameAudio.playSound("Sword1");
				armor.parent = null;
				armor.gameObject.AddComponent<Rigidbody2D>();
				armor.rigidbody2D.AddForceAtPosition(contact.normal * enemyBouncePower * 300, contact.point);
				hp -= 1;
			} 
			rigidbody2D.velocity = new Vector2(0, 0);
		} else if (hp == 1) {
			GameAudio.playSound("zgon pingwina");
			base.bounceEnemy(contact, strong);
		}
		
	}
	
	protected override void bounceSword(ContactPoint2D contact, bool strong) {
		if (hp == 2) {
			// enemyScript calls bounceSword before bounceEnemy, so the hit that strips the armor
			// still uses the armored power.
			swordBouncePower = swordBouncePowerWithArmor;
		} else {
			swordBouncePower = swordBouncePowerWithoutArmor;
		}
		base.bounceSword(contact, strong);
	}
}
