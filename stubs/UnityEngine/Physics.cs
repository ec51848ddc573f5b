// Stands in for the Unity engine's physics: colliders and bodies are plain records; raycasts hit
// nothing; no contact events are raised (tests may call OnCollisionEnter/OnTriggerStay themselves).
namespace UnityEngine {
	public enum ForceMode { Force }

	public class Collider : Component {
		public bool enabled = true;
	}
	public sealed class BoxCollider : Collider { }

	// A force adds to the velocity what it gives a unit mass over one fixed step; nothing moves the body.
	public sealed class Rigidbody : Component {
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force * Time.fixedDeltaTime; }
	}

	public struct ContactPoint {
		public Vector3 normal;
	}
	public class Collision {
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	// What a raycast hit: nothing ever is.
	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
	}
}
