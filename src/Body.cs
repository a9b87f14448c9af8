using UnityEngine;

/// <summary>
/// A creature made by Spawn2: its mind, its voice child and, for the player, the camera.
/// </summary>
public class Body : MonoBehaviour {
	public Mind theMind;
	public GameObject theVoice;
	public GameObject theCamera;
	public GameObject theSpawner;
	public GameObject gravSource;
	public bool isPlayer;
}
