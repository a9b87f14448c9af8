using UnityEngine;

/// <summary>
/// Moves the camera part of the way toward its target each frame in x and y; z is kept.
/// </summary>
public class SmoothFollow2DC : MonoBehaviour {
	public Transform target;
	
	void LateUpdate () {
		var pos = transform.position;
		transform.position = new Vector3(pos.x + (target.position.x - pos.x) * 0.1f, pos.y + (target.position.y - pos.y) * 0.1f, pos.z);
	}
}
