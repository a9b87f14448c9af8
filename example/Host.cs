// The example host: it plays the Unity engine's part for the scripts in src/. It builds the scenes
// in code, with blank placeholders named after the art they stand for, reads one line of key names
// a frame from standard input, calls each script's Start once and then Update, LateUpdate and OnGUI
// every frame, and prints one line about the game after each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	// "Spawn2" builds TestScene with the spawn list and the thought icons, "Spawn" with random creatures.
	public static string layout = "Spawn2";
	public static string level;
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	static string[] names = { "Red", "Blue", "Green", "Circle", "Square", "Triangle", "Bird", "Camel", "Robot" };

	public static void Main(string[] args){
		if(args.Length > 0) layout = args[0];
		load("Title");
		string keys;
		while(!Application.quitting && (keys = Console.ReadLine()) != null)
			Console.WriteLine(frame(keys));
	}

	public static string frame(string keys){
		Input.keysDown = keys.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var scripts = GameObject.live.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		foreach(var script in scripts.Where(started.Add).ToList()) call(script, "Start");
		foreach(var method in new[] { "Update", "LateUpdate", "OnGUI" })
			foreach(var script in scripts.Where(s => s != null && s.enabled)) call(script, method);
		if(Application.nextLevel != null) load(Application.nextLevel);
		var camera = Camera.main;
		var target = camera == null ? null : camera.GetComponent<SmoothFollow2DC>().target;
		var thoughts = layout == "Spawn" ? (target == null ? "-" : target.GetComponent<Gravity>().theThought.renderer.material.name)
			: string.Join(",", GameObject.live.Select(go => go.GetComponent<GUITexture>()).Where(t => t != null).Select(t => (t.enabled ? t.texture : null)?.name ?? "-"));
		return string.Format("[{0}] timeScale={1} camera={2} follows={3} creatures={4} thoughts={5}", level, Time.timeScale,
			camera == null ? "-" : camera.transform.position.ToString(), target == null ? "-" : target.gameObject.name,
			GameObject.live.Count(go => go.GetComponent<Body>() != null), thoughts);
	}

	static void call(MonoBehaviour script, string method){
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
	}

	public static void load(string name){
		foreach(var go in GameObject.live.ToArray()) Object.Destroy(go);
		Application.nextLevel = null;
		level = name;
		if(name == "Title"){
			new GameObject("Title").AddComponent<StartGame>();
			return;
		}
		var camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		var lens = camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow2DC>();
		var tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
		tutorial.Tute1 = text("Tute1.txt");
		tutorial.Tute2 = text("Tute2.txt");
		var planet = new GameObject("Planet");
		var colours = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0) };
		var prefabs = names.Skip(3).Take(3).Select(prefab).ToArray();
		var voices = names.Skip(6).Select(n => new Material { name = n }).ToArray();
		if(layout == "Spawn"){
			var spawner = new GameObject("Spawner");
			spawner.transform.parent = planet.transform;
			var spawn = spawner.AddComponent<Spawn>();
			spawn.theCamera = lens;
			spawn.mateMesh = prefabs;
			spawn.mateColour = colours;
			spawn.mateVoice = voices;
			spawn.mateThought = names.Select(n => new Material { name = "Think" + n }).ToArray();
			return;
		}
		var spawn2 = planet.AddComponent<Spawn2>();
		spawn2.spawnList = text("SpawnList.txt");
		spawn2.theCamera = lens;
		spawn2.mateMesh = prefabs;
		spawn2.mateColour = colours;
		spawn2.mateVoiceImg = voices;
		foreach(thoughtType thought in Enum.GetValues(typeof(thoughtType))){
			var icon = new GameObject(thought.ToString());
			icon.AddComponent<GUITexture>();
			var display = icon.AddComponent<ThoughtDisplay>();
			display.theThought = thought;
			display.displayMaterial = names.Select(n => new Texture2D(1, 1) { name = n }).ToArray();
		}
	}

	static TextAsset text(string file){
		return new TextAsset { name = file, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)) };
	}

	// A creature prefab: an asset, so kept out of the scene's live objects.
	static GameObject prefab(string shape){
		var go = new GameObject(shape);
		go.AddComponent<Renderer>().material = new Material { name = shape };
		go.AddComponent<Body>();
		go.AddComponent<Gravity>();
		go.AddComponent<Mate>();
		foreach(var part in new[] { "Voice", "Thought" }){
			var child = new GameObject(part);
			child.AddComponent<Renderer>().material = new Material { name = "Blank" };
			child.transform.parent = go.transform;
			GameObject.live.Remove(child);
		}
		GameObject.live.Remove(go);
		return go;
	}
}
