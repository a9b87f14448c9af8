using UnityEngine;

public class StartGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The chosen mode is stored in PlayerPrefs; Tutorial reads it in the next scene.
		if(Input.GetKeyDown(KeyCode.X)){
			PlayerPrefs.SetString("GameMode","clock");
			Application.LoadLevel("TestScene");
		}else if(Input.GetKeyDown(KeyCode.Z)){
			PlayerPrefs.SetString("GameMode","explore");
			Application.LoadLevel("TestScene");
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
