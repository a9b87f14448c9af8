// A plain stand-in for the Unity engine, so that the scripts in src/ build and run outside Unity.
// It holds only the members that src/ calls and the few that the example host needs to drive it.
// It renders nothing, plays nothing and reads no device: GUI.Box and Debug.Log write to the console,
// and Input answers from the keys that the host says are down in this frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		public bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b){
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override string ToString(){ return name; }

		/// <summary>
		/// Only a GameObject can be cloned here, because original is cast to one; Unity's
		/// Instantiate also takes a component and clones the object it belongs to.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			var copy = clone((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject clone(GameObject original){
			var copy = new GameObject(original.name);
			foreach(var component in original.components.Where(c => !(c is Transform))){
				var part = (Component)component.MemberwiseClone();
				part.gameObject = copy;
				copy.components.Add(part);
				if(part is Renderer renderer)
					renderer.material = (Material)renderer.material.MemberwiseClone();
			}
			foreach(Transform child in original.transform)
				clone(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once, unlike Unity, which destroys at the end of the frame.
		/// A destroyed component also stays in its object's list, so GetComponent still returns it,
		/// though it compares equal to null.
		/// </summary>
		public static void Destroy(Object obj){
			obj.destroyed = true;
			if(obj is GameObject go){
				GameObject.live.Remove(go);
				foreach(var component in go.components) component.destroyed = true;
				foreach(Transform child in go.transform) Destroy(child.gameObject);
			}
		}

		public static T FindObjectOfType<T>() where T : Object {
			return GameObject.live.SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		// The objects of the loaded scene; the host runs their scripts.
		public static List<GameObject> live = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			// Setting null throws here, unlike Unity, where it detaches the transform. The old
			// parent also keeps this transform among its children.
			set { parentTransform = value; value.children.Add(this); }
		}
		public IEnumerator GetEnumerator(){ return children.GetEnumerator(); }
	}

	public class Camera : Behaviour {
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class Texture : Object {}

	public class Texture2D : Texture {
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height){
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color){ pixels[y * width + x] = color; }
		// Nothing to upload: the stand-in has no graphics card.
		public void Apply(){}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		/// <summary>
		/// Colours are compared exactly, unlike Unity's Color, which treats nearly equal colours as
		/// equal.
		/// </summary>
		public static bool operator ==(Color x, Color y){ return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y){ return !(x == y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
		}
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns the zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / (float)Math.Sqrt(x * x + y * y + z * z)); } }
		public static Vector3 operator *(Vector3 v, float f){ return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString(){ return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		// angle in degrees about a unit axis.
		public static Quaternion AngleAxis(float angle, Vector3 axis){
			var half = angle * Math.PI / 360;
			var s = (float)Math.Sin(half);
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(half) };
		}
		// v + 2w(q x v) + 2q x (q x v)
		public static Vector3 operator *(Quaternion q, Vector3 v){
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public static class Random {
		static System.Random source = new System.Random();
		public static int Range(int min, int max){ return source.Next(min, max); }
		public static float Range(float min, float max){ return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle(string styleName){}
	}

	public static class GUI {
		public static void Box(Rect position, string text, GUIStyle style){ Console.WriteLine(text); }
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Escape, X, Z }

	public static class Input {
		// The names of the keys pressed in this frame, set by the host.
		public static string[] keysDown = new string[0];
		public static bool GetKeyDown(KeyCode key){ return keysDown.Contains(key.ToString()); }
		public static bool anyKeyDown { get { return keysDown.Length > 0; } }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which saves them between runs.
		/// </summary>
		static Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value){ values[key] = value; }
		public static string GetString(string key){ return values.TryGetValue(key, out var value) ? value : ""; }
	}

	public static class Application {
		// The host loads nextLevel at the end of the frame, and ends the run once quitting is set.
		public static string nextLevel;
		public static bool quitting;
		public static void LoadLevel(string name){ nextLevel = name; }
		public static void Quit(){ quitting = true; }
	}
}
