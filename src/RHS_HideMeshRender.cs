using UnityEngine;

public class RHS_HideMeshRender : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Hides the mesh at load while keeping the object and its colliders active.
		this.renderer.enabled = false;
	}
}
