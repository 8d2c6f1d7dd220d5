// Stand-in for the rest of the Unity API that the scripts call: time, input, application, settings,
// textures, materials, renderers, colliders, text, camera, gizmos, sound volume, logging. No rendering,
// physics beyond the trigger check of Host, sound or scene files.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine {

	public static class Time {
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Space, Escape }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static Touch[] touches { get { return Host.touches; } }
		public static int touchCount { get { return Host.touches.Length; } }
		public static bool GetMouseButton(int button){ return Host.held.Contains(button); }
		public static bool GetMouseButtonDown(int button){ return Host.down.Contains(button); }
		public static bool GetMouseButtonUp(int button){ return Host.up.Contains(button); }
		public static bool GetKey(KeyCode key){ return Host.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key){ return Host.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key){ return Host.up.Contains(key); }
	}

	public static class Screen {
		public static int width = 640, height = 480;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName = "";
		public static int targetFrameRate;
		// Taken from this machine's network state; the host may set it.
		public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name){ Host.pending = name; }
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key){ return values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = ""){ return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0){ return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetString(string key, string value){ values[key] = value; }
		public static void SetInt(string key, int value){ values[key] = value; }
		public static void Save(){}
		public static void DeleteAll(){ values.Clear(); }
	}

	public class Texture2D : Object {
		static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		public int width, height;
		byte[] png;

		public Texture2D(int width, int height){ this.width = width; this.height = height; }

		// Takes the size from the PNG header; other bytes leave the texture as it was.
		public bool LoadImage(byte[] data){
			if(data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
			width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			png = data;
			return true;
		}

		public byte[] EncodeToPNG(){ return png; }
	}

	public class Material : Object {
		public Texture2D mainTexture;
	}

	public class TextAsset : Object {
		public string text;
		public TextAsset(string text){ this.text = text; }
	}

	public class Renderer : Component {
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
		// Set by the host: the size of the box that bounds covers around the object's position.
		public Vector3 size;
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class TrailRenderer : Renderer {}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center, size;
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	// Stands in for the screen: each new text is printed with its object's name.
	public class TextMesh : Component {
		string shown;
		public string text {
			get { return shown; }
			set { if(shown != value) Console.WriteLine(gameObject.name + ": " + value); shown = value; }
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
	}

	// Draws nothing; each sphere is kept for reading.
	public static class Gizmos {
		public static Color color;
		public static List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)>();
		public static void DrawSphere(Vector3 center, float radius){ spheres.Add((center, radius, color)); }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Resources {
		public static void UnloadAsset(Object asset){ if(asset != null) asset.destroyed = true; }
		public static void UnloadUnusedAssets(){}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName){}
	}
}
