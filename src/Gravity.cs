using UnityEngine;

/// <summary>
/// A creature made by Spawn: its voice and thought children, the body it falls toward and, for the
/// player, the camera.
/// </summary>
public class Gravity : MonoBehaviour {
	public GameObject theVoice;
	public GameObject theThought;
	public GameObject theCamera;
	public GameObject gravSource;
	public GameObject theSpawner;
	public bool isPlayer;
	
	// The unit vector from the gravity source toward this creature.
	public Vector3 getGravDir(){
		return (transform.position - gravSource.transform.position).normalized;
	}
}
