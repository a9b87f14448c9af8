/*
 * Pauses the game on load and shows a centred 512 by 320 tutorial box until any key is pressed,
 * which restores normal time and hides the box for good. The text is Tute2 when the GameMode
 * preference is "explore" and Tute1 otherwise.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public TextAsset Tute1, Tute2;
	public Texture2D bg;
	private GUIStyle style;
	private Texture2D texture;
	private bool hideGui;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 0;
		hideGui = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.anyKeyDown){
			Time.timeScale = 1;
			hideGui = true;
		}
	}
	
	void OnGUI () {
		if(hideGui)return;
		// The white background texture and the style are built once, on the first draw, and then
		// reused.
		if(style == null){
			texture = new Texture2D(128, 128);
			style = new GUIStyle("box");
			 
			for (int y = 0; y < texture.height; ++y) {
	            for (int x = 0; x < texture.width; ++x) {
	                texture.SetPixel(x, y, Color.white);
	            }
	        }
	        texture.Apply();
			
			style.normal.background = texture;
			style.normal.textColor = Color.black;
		}
		
		if(PlayerPrefs.GetString("GameMode") == "explore"){
			GUI.Box(new Rect(Screen.width / 2 - 256, Screen.height / 2 - 160, 512, 320), Tute2.text, style);
		}else
			GUI.Box(new Rect(Screen.width / 2 - 256, Screen.height / 2 - 160, 512, 320), Tute1.text, style);
	}
}
