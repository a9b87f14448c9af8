using UnityEngine;

/// <summary>
/// A creature's own traits, with the one trait it likes and the two it dislikes in others.
/// </summary>
public class Mind {
	public Trait myTraits;
	public Trait likeTraits;
	public Trait dislikeTraits;
	
	public void setMyTraits(Trait traits){
		myTraits = traits;
		likeTraits = new Trait();
		dislikeTraits = new Trait();
		// One kind of trait, chosen at random, is liked and the two other kinds are disliked, each
		// with a value the creature doesn't have.
		var liked = (TheTraits) Random.Range(1, Trait.MAX_TRAIT);
		(liked == TheTraits.COLOUR ? likeTraits : dislikeTraits).theColour = (TraitColour) otherValue((int)myTraits.theColour);
		(liked == TheTraits.SHAPE ? likeTraits : dislikeTraits).theShape = (TraitShape) otherValue((int)myTraits.theShape);
		(liked == TheTraits.VOICE ? likeTraits : dislikeTraits).theVoice = (TraitVoice) otherValue((int)myTraits.theVoice);
	}
	
	/// <summary>
	/// Each trait comes from one parent or the other at random, so a trait both share is kept.
	/// </summary>
	public void inheritMyTraits(Trait parent1, Trait parent2){
		Trait traits = new Trait();
		traits.theColour = Random.Range(0,2) == 0 ? parent1.theColour : parent2.theColour;
		traits.theShape = Random.Range(0,2) == 0 ? parent1.theShape : parent2.theShape;
		traits.theVoice = Random.Range(0,2) == 0 ? parent1.theVoice : parent2.theVoice;
		setMyTraits(traits);
	}
	
	int otherValue(int own){
		var i = Random.Range(1, Trait.MAX_TRAIT);
		while(i == own){
			i = Random.Range(1, Trait.MAX_TRAIT);
		}
		return i;
	}
}
