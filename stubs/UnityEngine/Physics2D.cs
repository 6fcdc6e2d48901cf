// Stand-in for the Unity engine (UnityEngine.Physics2D, Rigidbody2D, Collider2D, Collision2D, RaycastHit2D): no simulation;
// forces only change the body's velocities, and a circle cast finds the colliders whose position lies inside the circle.
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode2D {
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;

		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) {
			if (!isKinematic) {
				// The position is ignored and no mass divides the force, so no torque arises;
				// Unity divides by mass and adds torque from the offset.
				float k = mode == ForceMode2D.Impulse ? 1f : Time.deltaTime;
				velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
			}
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) {
			if (!isKinematic) {
				angularVelocity += torque * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
			}
		}
	}

	public class Collider2D : Behaviour {
	}

	public class Collision2D {
	}

	public struct RaycastHit2D {
		public float distance;
		public Collider2D collider;
		public Rigidbody2D rigidbody { get { return collider != null ? collider.GetComponentInParent<Rigidbody2D>() : null; } }
	}

	public static class Physics2D {
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction) {
			var hits = new List<RaycastHit2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>()) {
				Vector3 p = c.transform.position;
				float d = Mathf.Sqrt((p.x - origin.x) * (p.x - origin.x) + (p.y - origin.y) * (p.y - origin.y));
				if (c.enabled && d <= radius) {
					hits.Add(new RaycastHit2D { distance = d, collider = c });
				}
			}
			// Distance is measured from origin to the collider's position and direction is
			// ignored, while Unity's distance runs along direction to the contact.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
