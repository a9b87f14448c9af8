/*
 * Shows one trait icon for the body the main camera follows. Update watches the SmoothFollow2DC
 * target; when it changes, it shows the GUITexture and recomputes the icon from that body's mind.
 * displayMaterial holds three groups of three: colours at 0 to 2, shapes at 3 to 5, voices at 6 to
 * 8.
 */
using UnityEngine;

public class ThoughtDisplay : MonoBehaviour {
	public Texture[] displayMaterial;
	public thoughtType theThought;
	private int traitIndex;
	private int imageIndex;
	
	private GameObject thePlayer;
	
	// Use this for initialization
	void Start () {
		thePlayer = null;
		guiTexture.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(thePlayer != Camera.main.GetComponent<SmoothFollow2DC>().target.gameObject){
			thePlayer = Camera.main.GetComponent<SmoothFollow2DC>().target.gameObject;
			guiTexture.enabled = true;
			updateThought();
		}
	}
	
	void updateThought(){
		Mind tempMind = thePlayer.GetComponent<Body>().theMind;
		// LIKE and DISLIKE1 show the first set trait in colour, shape, voice order. DISLIKE2
		// checks voice first, so the two dislike displays can show different traits.
		if(theThought == thoughtType.LIKE){
			if(tempMind.likeTraits.theColour != TraitColour.NONE){
				traitIndex = 0;
				imageIndex = (int)tempMind.likeTraits.theColour - 1;
				Debug.Log("c: "+tempMind.likeTraits.theColour);
			}else if(tempMind.likeTraits.theShape != TraitShape.NONE){
				traitIndex = 3;
				imageIndex = (int)tempMind.likeTraits.theShape - 1;
				Debug.Log("s");
			}else{
				traitIndex = 6;
				imageIndex = (int)tempMind.likeTraits.theVoice - 1;
				Debug.Log("v");
			}
			Debug.Log("l");
		}else if(theThought == thoughtType.DISLIKE1){
			if(tempMind.dislikeTraits.theColour != TraitColour.NONE){
				traitIndex = 0;
				imageIndex = (int)tempMind.dislikeTraits.theColour - 1;	
			}else if(tempMind.dislikeTraits.theShape != TraitShape.NONE){
				traitIndex = 3;
				imageIndex = (int)tempMind.dislikeTraits.theShape - 1;	
			}else{
				traitIndex = 6;
				imageIndex = (int)tempMind.dislikeTraits.theVoice - 1;	
			}
			Debug.Log("d1");
		}else if(theThought == thoughtType.DISLIKE2){
			if(tempMind.dislikeTraits.theVoice != TraitVoice.NONE){
				traitIndex = 6;
				imageIndex = (int)tempMind.dislikeTraits.theVoice - 1;	
			}else if(tempMind.dislikeTraits.theShape != TraitShape.NONE){
				traitIndex = 3;
				imageIndex = (int)tempMind.dislikeTraits.theShape - 1;	
			}else{
				traitIndex = 0;
				imageIndex = (int)tempMind.dislikeTraits.theColour - 1;	
			}
			Debug.Log("d2");
		}
		
		Debug.Log(traitIndex+":"+imageIndex);
		// For example, a liked SQUARE gives 3 + (2 - 1) = 4.
		guiTexture.texture = displayMaterial[traitIndex+imageIndex];
	}
}
