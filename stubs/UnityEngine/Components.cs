/*
 * Stand-in for the Unity engine's built-in components and services: camera, screen, input,
 * physics raycasts against box colliders, renderers, meshes, materials, text, resources,
 * PlayerPrefs, the animator, audio, the application and the Android Java bridge. What a phone
 * would show or play is printed as one line each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Screen {
	public static int width => 1080;
	public static int height => 1920;
}

public enum KeyCode { Escape = 27 }

public static class Input {
	static bool mouseDown;
	static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
	public static Vector3 mousePosition { get; set; }
	public static bool GetMouseButton(int button) => button == 0 && mouseDown;
	public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

	/// <summary>The player's finger: down or up.</summary>
	public static void SetMouseButton(bool down) { mouseDown = down; }
	/// <summary>The key reads as pressed during the next frame.</summary>
	public static void PressKey(KeyCode key) { pressed.Add(key); }
	internal static void EndFrame() { pressed.Clear(); }
	internal static void Reset() { mouseDown = false; pressed.Clear(); mousePosition = Vector3.zero; }
}

/// <summary>A perspective camera.</summary>
public class Camera : Behaviour {
	public float fieldOfView = 60f;

	public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
		.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

	float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
	float Aspect => (float)Screen.width / Screen.height;

	Vector3 View(Vector3 p) => new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);

	public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * View(p));

	/// <summary>z is the distance in front of the camera.</summary>
	public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (View(p) * p.z);

	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
		return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
	}
}

public struct RaycastHit {
	public Collider collider;
	public float distance;
	public Vector3 point;
	public Transform transform => collider.transform;
}

public static class Physics {
	/// <summary>Hits the nearest enabled box collider, triggers too.</summary>
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		hit = default(RaycastHit);
		float best = float.MaxValue;
		foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
			foreach (BoxCollider box in go.components.OfType<BoxCollider>()) {
				if (!box.enabled || !box.Hit(ray, out float t) || t >= best) continue;
				best = t;
				hit = new RaycastHit { collider = box, distance = t, point = ray.origin + ray.direction * t };
			}
		return hit.collider != null;
	}
}

public class Collider : Behaviour {
	public bool isTrigger;
}

/// <summary>A box in the object's own space; a size of 0 on one axis is a flat rectangle.</summary>
public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = Vector3.one;

	internal bool Hit(Ray ray, out float t) {
		Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformVector(ray.direction);
		float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z };
		float[] c = { center.x, center.y, center.z }, h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
		float near = float.MinValue, far = float.MaxValue;
		t = 0;
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(da[i]) < 1e-9f) {
				if (Math.Abs(oa[i] - c[i]) > h[i] + 1e-5f) return false;
				continue;
			}
			float t1 = (c[i] - h[i] - oa[i]) / da[i], t2 = (c[i] + h[i] - oa[i]) / da[i];
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
		if (far < Math.Max(near, 0) - 1e-5f) return false;
		t = Math.Max(near, 0);
		return true;
	}
}

public class MeshCollider : Collider { }

public class Renderer : Behaviour {
	public Material material;
	/// <summary>A unit mesh at the transform.</summary>
	public Bounds bounds {
		get {
			Vector3 s = transform.lossyScale;
			return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}
}

public class MeshRenderer : Renderer { }

public class SpriteRenderer : Renderer {
	public Color color = Color.white;
	public Sprite sprite;
}

public class Sprite : Object { }

public class Texture : Object { }

public class Texture2D : Texture {
	public Texture2D(int width, int height) { }
}

public class Material : Object {
	public Texture mainTexture;
	public Material(string name) { this.name = name; }
	public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
}

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];

	public void CombineMeshes(CombineInstance[] combine) {
		vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint)).ToArray();
	}
}

public struct CombineInstance {
	public Mesh mesh;
	public Matrix4x4 transform;
}

public class MeshFilter : Component {
	public Mesh sharedMesh;
	public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
}

public class TextMesh : Component {
	public string text = "";
}

public class TextAsset : Object {
	public string text { get; }
	public TextAsset(string text) { this.text = text; }
}

public static class Resources {
	internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

	/// <summary>Serves an object built in code under a path, as the project's Resources folder would.</summary>
	public static void Register(string path, Object asset) { registered[path] = asset; }

	/// <summary>A registered object, else Resources/path.txt beside the program as a TextAsset.</summary>
	public static Object Load(string path) {
		if (registered.TryGetValue(path, out Object asset)) return asset;
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
		return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
	}
}

/// <summary>Kept in memory and, once File is set, in that file as well.</summary>
public static class PlayerPrefs {
	static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	static string file;

	public static string File {
		get { return file; }
		set {
			file = value;
			values.Clear();
			if (!System.IO.File.Exists(file)) return;
			foreach (string line in System.IO.File.ReadAllLines(file)) {
				string[] p = line.Split('\t');
				if (p.Length == 3) values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
			}
		}
	}

	public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	public static void SetInt(string key, int value) { values[key] = value; Save(); }
	public static void SetString(string key, string value) { values[key] = value; Save(); }
	public static void DeleteKey(string key) { values.Remove(key); Save(); }
	public static void DeleteAll() { values.Clear(); Save(); }

	public static void Save() {
		if (file != null)
			System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
	}
}

/// <summary>Stands in for an animator controller: each mapped trigger shows its screen and hides the other mapped screens.</summary>
public class Animator : Behaviour {
	public Dictionary<string, GameObject> screens = new Dictionary<string, GameObject>();

	public void SetTrigger(string name) {
		if (!screens.TryGetValue(name, out GameObject shown)) return;
		foreach (GameObject screen in screens.Values.Distinct())
			if (screen != shown) screen.SetActive(false);
		shown.SetActive(true);
	}
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip?.name); }
}

public static class Application {
	internal static bool quitRequested;
	/// <summary>True once the game asked to quit.</summary>
	public static bool QuitRequested => quitRequested;
	public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	public static void Quit() { quitRequested = true; }
}

/// <summary>A phone with no other game installed: getLaunchIntentForPackage answers null.</summary>
public class AndroidJavaObject {
	public T GetStatic<T>(string fieldName) where T : class => Make<T>(fieldName);
	public T Call<T>(string methodName, params object[] args) where T : class => methodName == "getLaunchIntentForPackage" ? null : Make<T>(methodName);
	static T Make<T>(string name) where T : class => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : null;
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) { }
}

}
