/*
 * Holds one colour, shape and voice; a new Trait has all three set to NONE.
 */
using UnityEngine;

public class Trait {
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
