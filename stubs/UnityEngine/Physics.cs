// Stand-in for the Unity engine (not Unity's code): plain 2D physics, not Box2D. Bodies move by their
// forces, gravity, drag and velocity; axis-aligned boxes meet and send OnCollisionEnter2D; a hinge
// keeps its body's anchor on the connected body.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, mass = 1, drag, angularDrag, gravityScale = 1;
		public bool isKinematic;
		Vector2 force;
		float torque;

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }
		public void AddForceAtPosition(Vector2 f, Vector2 at) {
			Vector2 r = at - (Vector2) transform.position;
			force += f;
			torque += r.x * f.y - r.y * f.x;
		}

		internal void Accelerate(float dt) {
			if (!isKinematic) {
				velocity = (velocity + (force / mass + new Vector2(0, -9.81f * gravityScale)) * dt) / (1 + drag * dt);
				angularVelocity = (angularVelocity + torque / mass * dt * 180 / Mathf.PI) / (1 + angularDrag * dt);
			}
			force = new Vector2(0, 0);
			torque = 0;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
	}

	public struct ContactPoint2D {
		public Vector2 point, normal;
	}

	public class Collision2D {
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public class HingeJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
	}

	public static class Physics2D {
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		public static Collider2D[] OverlapPointAll(Vector2 point) {
			return Engine.All<BoxCollider2D>().Where(c => Overlap(c, point, new Vector2(0, 0))).ToArray();
		}

		/// <summary>
		/// Tests axis-aligned boxes and ignores rotation, so a turned hammer is still tested
		/// upright; Unity turns box colliders with their transform.
		/// </summary>
		static bool Overlap(BoxCollider2D c, Vector2 at, Vector2 size) {
			Vector2 d = (Vector2) c.transform.position - at;
			return Mathf.Abs(d.x) * 2 < c.size.x + size.x && Mathf.Abs(d.y) * 2 < c.size.y + size.y;
		}

		static Rigidbody2D Body(Component c) {
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.rigidbody2D != null)
					return t.rigidbody2D;
			return null;
		}

		/// <summary>
		/// Runs once per frame with that frame's deltaTime, not on Unity's fixed timestep.
		/// </summary>
		internal static void Step(float dt) {
			if (dt <= 0)
				return;
			Rigidbody2D[] bodies = Engine.All<Rigidbody2D>();
			foreach (Rigidbody2D b in bodies)
				b.Accelerate(dt);
			foreach (HingeJoint2D h in Engine.All<HingeJoint2D>())
				if (h.enabled && h.connectedBody != null) {
					Vector2 at = h.connectedBody.transform.position - Quaternion.Euler(0, 0, h.transform.angle) * h.anchor;
					h.rigidbody2D.velocity = (at - (Vector2) h.transform.position) / dt;
				}
			foreach (Rigidbody2D b in bodies) {
				b.transform.position += (Vector3) (b.velocity * dt);
				b.transform.angle += b.angularVelocity * dt;
			}
			BoxCollider2D[] colliders = Engine.All<BoxCollider2D>();
			Rigidbody2D[] owners = colliders.Select(Body).ToArray();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					BoxCollider2D a = colliders[i], c = colliders[j];
					// Collider enabled is never checked, so a disabled collider still meets
					// others, unlike Unity.
					if (a.destroyed || c.destroyed || owners[i] == owners[j] || ignored.Contains((a.gameObject.layer, c.gameObject.layer))
						|| !Overlap(a, c.transform.position, c.size))
						continue;
					now.Add((a, c));
					if (!touching.Contains((a, c)))
						Meet(a, owners[i], c, owners[j]);
				}
			touching = now;
		}

		// the two sides hear of the contact; then two dynamic bodies bounce apart
		static void Meet(BoxCollider2D a, Rigidbody2D ba, BoxCollider2D c, Rigidbody2D bc) {
			Vector2 pa = a.transform.position, pc = c.transform.position;
			Vector2 lo = new Vector2(Mathf.Max(pa.x - a.size.x / 2, pc.x - c.size.x / 2), Mathf.Max(pa.y - a.size.y / 2, pc.y - c.size.y / 2));
			Vector2 hi = new Vector2(Mathf.Min(pa.x + a.size.x / 2, pc.x + c.size.x / 2), Mathf.Min(pa.y + a.size.y / 2, pc.y + c.size.y / 2));
			Vector2 n = pa - pc;
			n = n.sqrMagnitude > 0 ? n / System.MathF.Sqrt(n.sqrMagnitude) : new Vector2(0, 1);
			Tell(a, ba, c, new ContactPoint2D { point = (lo + hi) / 2, normal = n });
			Tell(c, bc, a, new ContactPoint2D { point = (lo + hi) / 2, normal = -n });
			if (ba != null && bc != null && !ba.isKinematic && !bc.isKinematic) {
				float approach = (ba.velocity.x - bc.velocity.x) * n.x + (ba.velocity.y - bc.velocity.y) * n.y;
				if (approach < 0) {
					float impulse = -2 * approach / (1 / ba.mass + 1 / bc.mass);
					ba.velocity += n * (impulse / ba.mass);
					bc.velocity -= n * (impulse / bc.mass);
				}
			}
		}

		static void Tell(BoxCollider2D self, Rigidbody2D body, BoxCollider2D other, ContactPoint2D contact) {
			var collision = new Collision2D { collider = other, contacts = new[] { contact } };
			self.gameObject.SendMessage("OnCollisionEnter2D", collision);
			if (body != null && body.gameObject != self.gameObject)
				body.gameObject.SendMessage("OnCollisionEnter2D", collision);
		}
	}
}
