using UnityEngine;

/// <summary>
/// The mate a player looks for: one target shape (a prefab's name), colour or voice.
/// </summary>
public class Mate : MonoBehaviour {
	public string targetShape = "";
	public Color targetColour;
	public Material targetVoice;
	
	/// <summary>
	/// Shows the target in the thought bubble. mateThought is laid out as three colour, then three
	/// shape, then three voice materials, in the order of mateColour, mateMesh and mateVoice.
	/// </summary>
	public void initMate(){
		Spawn spawner = FindObjectOfType<Spawn>();
		var index = 0;
		for(var i=0;i<3;i++){
			if(targetColour == spawner.mateColour[i])
				index = i;
			else if(targetShape == spawner.mateMesh[i].name)
				index = 3+i;
			else if(targetVoice == spawner.mateVoice[i])
				index = 6+i;
		}
		GetComponent<Gravity>().theThought.renderer.material = spawner.mateThought[index];
	}
}
