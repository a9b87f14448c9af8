using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in and the host keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static string[] names = { "Red", "Blue", "Green", "Circle", "Square", "Triangle", "Bird", "Camel", "Robot" };

	// From the title, a key press loads TestScene and one empty frame starts it.
	static void play(string layout, string key){
		Host.layout = layout;
		Host.load("Title");
		// The key frame ends with TestScene already loaded, because the host loads a requested
		// level only after every script has run. The new scene's scripts therefore get Start only
		// in the following empty frame.
		Host.frame(key);
		Host.frame("");
	}

	/// <summary>
	/// Only live scene objects are scanned. Prefabs, which Host removes from that list, and
	/// destroyed objects, which Destroy removes, are never counted.
	/// </summary>
	static List<T> live<T>() where T : Component {
		return GameObject.live.Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
	}

	/// <summary>
	/// Only x and y are measured and z is ignored, so the camera at z -10 can be compared with a
	/// creature directly.
	/// </summary>
	static double distance(Vector3 a, Vector3 b){ return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

	static Transform followed(){ return Camera.main.GetComponent<SmoothFollow2DC>().target; }

	static string console(string keys){
		var output = new StringWriter();
		var standard = Console.Out;
		Console.SetOut(output);
		Host.frame(keys);
		Console.SetOut(standard);
		return output.ToString();
	}

	[Fact]
	public void titleKeysPickTheModeOrQuit(){
		// X and Z each leave the title for TestScene and store their own GameMode. A Space press
		// alone must leave the title in place.
		foreach(var (key, mode) in new[] { ("X", "clock"), ("Z", "explore") }){
			Host.load("Title");
			Host.frame("Space");
			Assert.Equal("Title", Host.level);
			Host.frame(key);
			Assert.Equal("TestScene", Host.level);
			Assert.Equal(mode, PlayerPrefs.GetString("GameMode"));
		}
		Host.load("Title");
		Host.frame("Escape");
		Assert.True(Application.quitting);
		// quitting is a static, so it is reset here; otherwise later tests would start with the
		// run already marked as ended.
		Application.quitting = false;
	}

	[Fact]
	public void tutorialPausesUntilAKeyAndShowsTheModesText(){
		foreach(var (key, shows, hides) in new[] { ("X", "Tute1.txt", "Tute2.txt"), ("Z", "Tute2.txt", "Tute1.txt") }){
			Host.load("Title");
			Host.frame(key);
			// This frame runs the tutorial's Start, so the box with the mode's text appears while
			// time is stopped.
			var box = console("");
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(text(shows), box);
			Assert.DoesNotContain(text(hides), box);
			// Space dismisses the tutorial: neither that frame nor the next may print the text
			// again.
			Assert.DoesNotContain(text(shows), console("Space") + console(""));
			Assert.Equal(1, Time.timeScale);
		}
	}

	static string text(string file){ return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)); }

	/// <summary>
	/// Writes traits in the same "colour,shape,voice" form as a SpawnList.txt line, for example
	/// colour 2, shape 1 and voice 3 give "2,1,3".
	/// </summary>
	static string key(Trait t){ return (int)t.theColour + "," + (int)t.theShape + "," + (int)t.theVoice; }

	// The names of the traits set in t, as the thought textures are laid out.
	static IEnumerable<string> shown(Trait t){
		// For example colour 2 gives names[1] "Blue", shape 1 gives names[3] "Circle" and voice 3
		// gives names[8] "Robot". Traits left at NONE are skipped, so a Trait with one set value
		// yields exactly one name.
		if(t.theColour != TraitColour.NONE) yield return names[(int)t.theColour - 1];
		if(t.theShape != TraitShape.NONE) yield return names[2 + (int)t.theShape];
		if(t.theVoice != TraitVoice.NONE) yield return names[5 + (int)t.theVoice];
	}

	static void assertIcons(Body body){
		// Maps each thought slot to its current texture name. The dislikes are compared after
		// sorting because which of the two slots holds which dislike is not checked.
		var icons = live<ThoughtDisplay>().ToDictionary(t => t.theThought, t => t.guiTexture.texture.name);
		Assert.Equal(shown(body.theMind.likeTraits).Single(), icons[thoughtType.LIKE]);
		Assert.Equal(shown(body.theMind.dislikeTraits).OrderBy(n => n), new[] { icons[thoughtType.DISLIKE1], icons[thoughtType.DISLIKE2] }.OrderBy(n => n));
	}

	[Fact]
	public void spawnListFillsTheRingAndThePlayerReplacesOneTwin(){
		// A list that ends with a newline, as most text files do, spawns the same.
		Host.layout = "Spawn2";
		Host.load("TestScene");
		// The list is changed after the load but before the first frame, so Spawn2 reads it with
		// the trailing newline when its Start runs.
		Object.FindObjectOfType<Spawn2>().spawnList.text += "\n";
		Host.frame("");
		Assert.Equal(54, live<Body>().Count);

		play("Spawn2", "Z");
		var bodies = live<Body>();
		Assert.Equal(54, bodies.Count);
		var player = bodies.Single(b => b.isPlayer);
		Assert.Same(player.transform, followed());
		// Each listed line twice: the player stands in for the one twin of its own that is removed.
		var lines = text("SpawnList.txt").Split('\n');
		foreach(var line in lines)
			Assert.Equal(2, bodies.Count(b => key(b.theMind.myTraits) == line));
		var slots = new HashSet<double>();
		foreach(var body in bodies){
			var traits = body.theMind.myTraits;
			Assert.Equal(names[2 + (int)traits.theShape] + "(Clone)", body.name);
			Assert.Equal(Object.FindObjectOfType<Spawn2>().mateColour[(int)traits.theColour - 1], body.gameObject.renderer.material.color);
			Assert.Equal(names[5 + (int)traits.theVoice], body.theVoice.renderer.material.name);
			var pos = body.transform.position;
			Assert.Equal(body.isPlayer ? 8 : 10, distance(pos, new Vector3()), 3);
			// The angle is counted in degrees from +y toward -x, so (-10, 0) gives 90. Values
			// below -2 are wrapped to positive so that slot 0 stays whole. For example -5 becomes
			// 355, which rounds to slot 59 (354) and lies within 1 of it. The HashSet rejects a
			// second creature in the same slot.
			var angle = Math.Atan2(-pos.x, pos.y) * 180 / Math.PI;
			if(angle < -2) angle += 360;
			if(!body.isPlayer){
				Assert.True(slots.Add(Math.Round(angle / 6)));
				Assert.InRange(angle - Math.Round(angle / 6) * 6, -1.01, 1.01);
			}
		}
		// One more frame runs LateUpdate, which must pull the camera part of the way toward the
		// player in x and y while z stays at -10.
		var gap = distance(Camera.main.transform.position, player.transform.position);
		Host.frame("");
		Assert.True(distance(Camera.main.transform.position, player.transform.position) < gap);
		Assert.Equal(-10, Camera.main.transform.position.z);
	}

	[Fact]
	public void thoughtIconsShowTheFollowedCreaturesLikeAndDislikes(){
		play("Spawn2", "X");
		assertIcons(followed().GetComponent<Body>());
		var other = live<Body>().First(b => !b.isPlayer);
		// Retargeting the camera by hand checks that the icons follow whatever the camera follows,
		// not only the player; the change shows after one frame.
		Camera.main.GetComponent<SmoothFollow2DC>().target = other.transform;
		Host.frame("");
		assertIcons(other);
	}

	[Fact]
	public void breedingMakesThePlayerBetweenItsParents(){
		play("Spawn2", "Z");
		var parents = live<Body>().Where(b => !b.isPlayer).Take(2).ToArray();
		var traits = parents.Select(p => p.theMind.myTraits).ToArray();
		var (first, second) = (parents[0].transform.position, parents[1].transform.position);
		Object.FindObjectOfType<Spawn2>().SpawnMind(true, parents[0].gameObject, parents[1].gameObject);
		Host.frame("");
		var child = followed().GetComponent<Body>();
		Assert.True(child.isPlayer);
		// The child must sit at its parents' midpoint and take each trait from one of them. It
		// replaces a creature, so the count stays at 54.
		Assert.Equal((first.x + second.x) / 2, child.transform.position.x, 3);
		Assert.Equal((first.y + second.y) / 2, child.transform.position.y, 3);
		var mine = child.theMind.myTraits;
		Assert.Contains(mine.theColour, traits.Select(t => t.theColour));
		Assert.Contains(mine.theShape, traits.Select(t => t.theShape));
		Assert.Contains(mine.theVoice, traits.Select(t => t.theVoice));
		Assert.Equal(54, live<Body>().Count);
		assertIcons(child);
	}

	[Fact]
	public void likesAndDislikesAreNeverTheCreaturesOwn(){
		foreach(var line in text("SpawnList.txt").Split('\n'))
			for(var n = 0; n < 10; n++){
				var v = line.Split(',').Select(int.Parse).ToArray();
				var mind = new Mind();
				mind.setMyTraits(new Trait { theColour = (TraitColour)v[0], theShape = (TraitShape)v[1], theVoice = (TraitVoice)v[2] });
				var own = shown(mind.myTraits).ToList();
				var like = shown(mind.likeTraits).Single();
				var dislikes = shown(mind.dislikeTraits).ToList();
				// Each kind of trait is liked or disliked once, never with the creature's own value.
				Assert.Equal(new[] { 0, 1, 2 }, dislikes.Append(like).Select(t => Array.IndexOf(names, t) / 3).OrderBy(k => k));
				Assert.Empty(dislikes.Append(like).Intersect(own));
			}
	}

	[Fact]
	public void inheritedTraitsComeFromEitherParent(){
		var parents = new[] { new Trait { theColour = TraitColour.RED, theShape = TraitShape.CIRCLE, theVoice = TraitVoice.BIRD },
			new Trait { theColour = TraitColour.BLUE, theShape = TraitShape.CIRCLE, theVoice = TraitVoice.ROBOT } };
		var seen = new HashSet<string>();
		for(var n = 0; n < 100; n++){
			var mind = new Mind();
			mind.inheritMyTraits(parents[0], parents[1]);
			var mine = mind.myTraits;
			Assert.Equal(TraitShape.CIRCLE, mine.theShape);
			Assert.Contains(mine.theColour, new[] { TraitColour.RED, TraitColour.BLUE });
			Assert.Contains(mine.theVoice, new[] { TraitVoice.BIRD, TraitVoice.ROBOT });
			seen.Add(key(mine));
		}
		// Colour and voice differ between the parents while shape is shared, so there are four
		// combinations. Missing any one in 100 draws has a chance of about 4 × (3/4)^100, roughly
		// 1e-12.
		Assert.Equal(4, seen.Count);
	}

	static Color colour(Component c){ return c.gameObject.renderer.material.color; }

	static string thought(Gravity creature){ return creature.theThought.renderer.material.name; }

	[Fact]
	public void randomSpawnGivesAPlayerThatThinksOfAnotherShape(){
		play("Spawn", "Z");
		var creatures = live<Gravity>();
		Assert.Equal(55, creatures.Count);
		foreach(var creature in creatures)
			Assert.Equal(10, distance(creature.transform.position, new Vector3()), 3);
		var player = creatures.Single(c => c.isPlayer);
		Assert.Same(player.transform, followed());
		var target = player.GetComponent<Mate>().targetShape;
		// Instantiate adds "(Clone)" to the player's name, so the suffix is added before comparing
		// with the bare shape names.
		Assert.Contains(target, names.Skip(3).Take(3).Where(n => n + "(Clone)" != player.name));
		// In the Spawn layout the host's summary ends with the followed creature's thought
		// material, which must be Think plus the target shape.
		Assert.EndsWith("thoughts=Think" + target, Host.frame(""));
	}

	// Breeds from the first pair of creatures that fits, and checks what every child gets.
	static Gravity breed(Func<Gravity, Gravity, bool> fits, out Gravity[] parents){
		var all = live<Gravity>();
		// Takes the first ordered pair of distinct creatures that fits; First throws if no pair
		// does.
		parents = (from a in all from b in all where a != b && fits(a, b) select new[] { a, b }).First();
		var pos = parents[0].transform.position;
		// The expected place is the first parent's position pushed out to radius 10 in the same
		// direction, so a parent at (0, 8) gives (0, 10).
		var place = pos * (10 / (float)distance(pos, new Vector3()));
		// No frame is run here, so the camera must already follow the child when SpawnMate
		// returns.
		Object.FindObjectOfType<Spawn>().SpawnMate(true, parents[0].gameObject, parents[1].gameObject);
		var child = followed().GetComponent<Gravity>();
		Assert.True(child.isPlayer);
		Assert.Equal(place.x, child.transform.position.x, 3);
		Assert.Equal(place.y, child.transform.position.y, 3);
		return child;
	}

	[Fact]
	public void breedingFollowsWhatTheParentsShare(){
		play("Spawn", "X");
		var spawn = Object.FindObjectOfType<Spawn>();

		// Parents with the same shape: the child keeps that shape and looks for a different one,
		// shown as Think plus that shape.
		var child = breed((a, b) => a.name == b.name, out var parents);
		var mate = child.GetComponent<Mate>();
		Assert.Equal(parents[0].name, child.name);
		Assert.Contains(colour(child), parents.Select(colour));
		Assert.NotEqual(child.name, mate.targetShape + "(Clone)");
		Assert.Equal("Think" + mate.targetShape, thought(child));

		// Different shapes but one colour: the colour is kept and the child looks for another
		// colour. The thought's name is the one at the colour's position in mateColour.
		child = breed((a, b) => a.name != b.name && colour(a) == colour(b), out parents);
		mate = child.GetComponent<Mate>();
		Assert.Equal(colour(parents[0]), colour(child));
		Assert.Contains(child.name, parents.Select(p => p.name));
		Assert.NotEqual(colour(child), mate.targetColour);
		Assert.Equal("Think" + names[Array.IndexOf(spawn.mateColour, mate.targetColour)], thought(child));

		// Nothing shared: the child takes its shape from one parent and its colour from the other,
		// and looks for a voice it does not have.
		child = breed((a, b) => a.name != b.name && colour(a) != colour(b), out parents);
		mate = child.GetComponent<Mate>();
		Assert.True(child.name == parents[0].name && colour(child) == colour(parents[1]) || child.name == parents[1].name && colour(child) == colour(parents[0]));
		Assert.NotNull(mate.targetVoice);
		Assert.NotEqual(child.theVoice.renderer.material.name, mate.targetVoice.name);
		Assert.Equal("Think" + mate.targetVoice.name, thought(child));
	}
}
