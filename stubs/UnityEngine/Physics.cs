// Stand-in for the Unity engine: just enough physics for the match. Rigidbodies fall, take forces
// and drag, bounce and roll on the pitch (y = 0); CharacterController.Move moves its object and
// reports touching controllers and bodies; a body starting to touch a controller gets
// OnCollisionEnter.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1 }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Vector3 moveDirection;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public float drag = 0;
		/// <summary>Height of the body's centre when it rests on the pitch.</summary>
		public float radius = 0.216f;
		public float bounce = 0.5f;
		public float rolling = 0.6f;
		internal HashSet<CharacterController> touching = new HashSet<CharacterController> ();

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>A force over one fixed step: the velocity changes by force / mass times the step.</summary>
		public void AddForce (float x, float y, float z)
		{
			velocity = velocity + new Vector3 (x, y, z) * (Engine.step / mass);
		}

		internal void Step ()
		{
			if (isKinematic) {
				return;
			}
			float dt = Engine.step;
			Vector3 v = velocity;
			v.y -= 9.81f * dt;
			v = v * (1 - drag * dt);
			Vector3 p = transform.position + v * dt;
			if (p.y < radius && transform.position.y >= 0) {
				p.y = radius;
				v.y = -v.y * bounce;
				if (v.y < 0.5f) {
					v.y = 0;
				}
				float k = 1 - rolling * dt;
				v.x *= k;
				v.z *= k;
			}
			velocity = v;
			transform.position = p;
		}
	}

	public class CharacterController : Component
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal static List<CharacterController> all = new List<CharacterController> ();

		public CharacterController ()
		{
			all.Add (this);
		}

		internal bool Touches (Vector3 p, float r)
		{
			Vector3 me = transform.position;
			float dx = p.x - me.x, dz = p.z - me.z;
			return dx * dx + dz * dz < (radius + r) * (radius + r) && p.y < me.y + height + r && p.y > me.y - r - 0.1f;
		}

		/// <summary>
		/// Moves the object; another controller in the way stops it at touching distance and is
		/// reported, and so is a body it moves into.
		/// </summary>
		public CollisionFlags Move (Vector3 motion)
		{
			transform.position = transform.position + motion;
			CollisionFlags flags = CollisionFlags.None;
			float m = motion.magnitude;
			Vector3 dir = m > 0 ? motion / m : Vector3.zero;
			foreach (CharacterController other in all.ToArray ()) {
				if (other == this || !Engine.objects.Contains (other.gameObject) || !Engine.objects.Contains (gameObject)) {
					continue;
				}
				Vector3 me = transform.position, it = other.transform.position;
				Vector3 d = new Vector3 (me.x - it.x, 0, me.z - it.z);
				float dist = d.magnitude, min = radius + other.radius;
				if (other.Touches (me, radius) && m > 0 && d.x * motion.x + d.z * motion.z < 0) {
					flags = CollisionFlags.Sides;
					transform.position = dist > 0.001f ? new Vector3 (it.x + d.x / dist * min, me.y, it.z + d.z / dist * min) : me - motion;
					Hit (other.gameObject, dir);
				}
			}
			foreach (Rigidbody body in Physics.Bodies ()) {
				if (Touches (body.transform.position, body.radius)) {
					flags = CollisionFlags.Sides;
					Hit (body.gameObject, dir);
				}
			}
			return flags;
		}

		void Hit (GameObject other, Vector3 dir)
		{
			ControllerColliderHit hit = new ControllerColliderHit ();
			hit.gameObject = other;
			hit.moveDirection = dir;
			Engine.SendToObject (gameObject, "OnControllerColliderHit", hit);
		}
	}

	public static class Physics
	{
		internal static IEnumerable<Rigidbody> Bodies ()
		{
			foreach (GameObject o in Engine.objects.ToArray ()) {
				Rigidbody b = o.GetComponent (typeof(Rigidbody)) as Rigidbody;
				if (b != null) {
					yield return b;
				}
			}
		}

		/// <summary>Moves every body, then tells each one which controllers it has started to touch.</summary>
		internal static void Step ()
		{
			CharacterController.all.RemoveAll (c => !Engine.objects.Contains (c.gameObject));
			foreach (Rigidbody body in Bodies ()) {
				body.Step ();
				foreach (CharacterController c in CharacterController.all.ToArray ()) {
					bool now = c.Touches (body.transform.position, body.radius);
					if (now && body.touching.Add (c)) {
						Collision col = new Collision ();
						col.gameObject = c.gameObject;
						Engine.SendToObject (body.gameObject, "OnCollisionEnter", col);
					} else if (!now) {
						body.touching.Remove (c);
					}
				}
			}
		}
	}
}
