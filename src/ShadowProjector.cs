/*
 * Keeps this object at a fixed offset from a target each frame, and does nothing until SetTarget
 * supplies one.
 */
using UnityEngine;

public class ShadowProjector : MonoBehaviour {
	[SerializeField] Vector3 offset;

	Transform target;

	public void SetTarget(Transform target) {
		this.target = target;
	}

    // Update is called once per frame
    void Update() {
		if(target == null) return;
		transform.position = target.position + offset;
    }
}
