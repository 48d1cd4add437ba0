/*
 * Base enemy that moves while it has hp left. The overridable MovementVector gives an x offset
 * from the remembered firstX and a y step added to the current height. An enemy that sinks below
 * the camera while alive and harmful damages the foot and is removed. Hits on the hammerTop layer
 * count as strong and hits on hammerStick as weak. Each contact pushes the hammer and foot back,
 * pushes the enemy away and lowers hp by one, and subclasses reshape movement and both bounce
 * methods.
 */
using UnityEngine;

public class enemyScript : MonoBehaviour {

    public Transform spriteObject;
    protected float firstX;
    protected float firstY;
    protected Vector3 movementVector;
	protected float enemyHeight;
	
	public float swordBouncePower = 5f;
	public float enemyBouncePower = 5f;
	public float hp = 1;
	public bool canDealDamage = true;

	void Start () {
		enemyHeight = renderer.bounds.size.y;
	}
	
	void Update () {
		if (hp > 0) {
	        movementVector = MovementVector();
	
	     	// x is absolute, built from firstX, which stays 0 until RememberFirst has been called.
	     	transform.position = new Vector3(firstX + movementVector.x, transform.position.y + movementVector.y, 0);
			
		}
		
		if(hp > 0 && canDealDamage) {
			// The extra 0.5 lets the enemy clear the bottom edge fully before it counts as
			// reaching the foot.
			if(transform.position.y + enemyHeight / 2 + 0.5f < GameCamera.bottom.y) {
				footControl.instance.Damage();
				Destroy(gameObject);
			}
		}
	}

    protected virtual Vector3 MovementVector()
    {
        return new Vector3(0, -0.01f, 0);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
		
		//uderzenie mlotem wzglednie silne
		if (LayerMask.LayerToName(col.collider.gameObject.layer) == "hammerTop") {
			// Each contact point is handled separately, so a collision with two contacts bounces
			// twice and costs two hp.
			foreach (ContactPoint2D contact in col.contacts) {
				GameCamera.Sleep(0.03f);
				bounceSword(contact, true);
				bounceEnemy(contact, true);
				ShakeControl.Shake(new SimpleShake(0.8f, 0.2f, true), true);
				spawnerScript.Explode(contact.point);
				GameAudio.playSound("Fire8");
				
			}
		}
		 
		//uderzenie mlotem wzglednie slabe
		if (LayerMask.LayerToName(col.collider.gameObject.layer) == "hammerStick") {
			foreach (ContactPoint2D contact in col.contacts) {
				bounceSword(contact, false);
				bounceEnemy(contact, false);
				ShakeControl.Shake(new SimpleShake(0.2f, 0.1f, true), true);
				GameAudio.playSound("Blow1");
			}
		}
		
		//noga otrzymuje obrażenia
		if (LayerMask.LayerToName(col.collider.gameObject.layer) == "foot" && canDealDamage) {
			footControl.instance.Damage();
			footControl.instance.Untouchable();
		}
    }
	
	protected virtual void bounceSword(ContactPoint2D contact, bool strong) {
		//jesli enemy dostal mlotem, to odbija sie mlotem od niego
		float bounceForce = swordBouncePower * footControl.instance.hammer.rigidbody2D.velocity.sqrMagnitude;
		if (!strong)
			bounceForce /= 2;
		
		footControl.instance.hammer.rigidbody2D.AddForceAtPosition(-contact.normal * bounceForce, contact.point);
        // The foot gets ten times the hammer's push, without a contact position.
        footControl.instance.rigidbody2D.AddForce(-contact.normal * bounceForce * 10);
	}
	
	protected virtual void bounceEnemy(ContactPoint2D contact, bool strong) {
		//enemy otrzymuje tyle siły co odbił mlot
		
		float bounceForce = enemyBouncePower * footControl.instance.hammer.rigidbody2D.velocity.sqrMagnitude;
		if (!strong)
			bounceForce /= 2;
		
        rigidbody2D.AddForceAtPosition(contact.normal * bounceForce, contact.point);
		
		// hp drops here, so a subclass that overrides this without calling base decides its own hp
		// loss.
		hp -= 1;
	}
    public void RememberFirst()
    {
		RememberFirstX();
		RememberFirstY();
    }
	
	protected virtual void RememberFirstX() {
		firstX = transform.position.x;
	}
	
	protected virtual void RememberFirstY() {
		firstY = transform.position.y;
	}
}
