using UnityEngine;

public class Trait {
	/// <summary>
	/// Trait defaults every field to NONE, which the spawners cannot index.
	/// </summary>
	public const int MAX_TRAIT = 4;
	public TraitColour theColour;
	public TraitShape theShape;
	public TraitVoice theVoice;
	
	public Trait(){
		theColour = TraitColour.NONE;
		theShape = TraitShape.NONE;
		theVoice = TraitVoice.NONE;
	}
		
}
