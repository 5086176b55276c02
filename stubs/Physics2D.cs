// A plain stand-in for the Unity engine's 2D physics: gravity, box overlaps, push-out and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1, angularVelocity, angularDrag;
		public bool freezeRotation;

		public void AddTorque(float torque) {
			angularVelocity += torque;
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1), offset;
	}

	public class Collision2D {}

	public static class Physics2D {
		const float gravity = -9.81f;
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// One step: bodies fall and move, then each of their boxes is tested against every other box.
		internal static void Simulate() {
			BoxCollider2D[] boxes = Engine.Components().OfType<BoxCollider2D>().ToArray();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			foreach (Rigidbody2D body in Engine.Components().OfType<Rigidbody2D>()) {
				body.velocity.y += gravity * body.gravityScale * Engine.deltaTime;
				Transform t = body.transform;
				t.position = t.position + new Vector3(body.velocity.x, body.velocity.y, 0) * Engine.deltaTime;
				foreach (BoxCollider2D box in boxes.Where(b => b.gameObject == body.gameObject))
					foreach (BoxCollider2D other in boxes.Where(b => b.gameObject != body.gameObject)) {
						Vector2 a = Centre(box), b = Centre(other);
						float dx = (box.size.x + other.size.x) / 2 - Math.Abs(a.x - b.x);
						float dy = (box.size.y + other.size.y) / 2 - Math.Abs(a.y - b.y);
						if (dx <= 0 || dy <= 0) continue;
						now.Add((box, other));
						bool begins = !contacts.Contains((box, other));
						if (box.isTrigger || other.isTrigger) {
							if (begins) Both(box, other, "OnTriggerEnter2D");
							continue;
						}
						if (dx < dy) {
							t.position = t.position + new Vector3(a.x < b.x ? -dx : dx, 0, 0);
							body.velocity.x = 0;
						} else {
							t.position = t.position + new Vector3(0, a.y < b.y ? -dy : dy, 0);
							body.velocity.y = 0;
						}
						// This stub never sends OnCollisionExit2D or any Stay message, and
						// Collision2D carries no contact data, unlike Unity.
						if (begins) Both(box, other, "OnCollisionEnter2D");
					}
			}
			foreach (var (box, other) in contacts)
				if (!now.Contains((box, other)) && boxes.Contains(box) && boxes.Contains(other) && (box.isTrigger || other.isTrigger))
					Both(box, other, "OnTriggerExit2D");
			contacts = now;
		}

		static Vector2 Centre(BoxCollider2D box) {
			Vector3 p = box.transform.position;
			return new Vector2(p.x + box.offset.x, p.y + box.offset.y);
		}

		static void Both(BoxCollider2D box, BoxCollider2D other, string message) {
			Send(box, other, message);
			Send(other, box, message);
		}

		static void Send(BoxCollider2D to, BoxCollider2D from, string message) {
			object arg = message == "OnCollisionEnter2D" ? new Collision2D() : from;
			foreach (Component c in to.gameObject.components.ToArray()) c.Send(message, arg);
		}
	}
}
