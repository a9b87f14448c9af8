/*
 * Trait enums use 0 for NONE and 1 to 3 for real values; spawners and displays subtract 1 to index
 * their arrays.
 */
using UnityEngine;

public enum TheTraits{
	NONE = 0,
	COLOUR = 1,
	SHAPE = 2,
	VOICE = 3
};

public enum TraitColour{
	NONE = 0,
	RED = 1,
	BLUE = 2,
	GREEN = 3
};

public enum TraitShape{
	NONE = 0,
	CIRCLE = 1,
	SQUARE = 2,
	TRIANGLE = 3
};

public enum TraitVoice{
	NONE = 0,
	BIRD = 1,
	CAMEL = 2,
	ROBOT = 3
};

public enum thinkState{
	Blank = 0,
	Like = 1,
	Dislike = 2,
	Dislike2 = 3,
	Voice = 4
};

public enum thoughtType{
	LIKE = 0,
	DISLIKE1 = 1,
	DISLIKE2 = 2
};
