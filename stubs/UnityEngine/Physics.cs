// Stands in for the Unity engine's physics: colliders and bodies are plain records; raycasts hit
// nothing; no contact events are raised (tests may call OnCollisionEnter/OnTriggerStay themselves).
namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collider : Component {
		public bool enabled = true;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}
	public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public sealed class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public sealed class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }

	// Force adds velocity (F/m per fixed step for Force); the body moves its object each fixed step.
	public sealed class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			switch(mode) {
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}
	public class Collision {
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
	}
}
