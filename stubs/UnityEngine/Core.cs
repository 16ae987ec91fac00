/*
 * Stand-in for the Unity engine's object model and player loop: objects (a destroyed one equals
 * null), GameObjects, components, the transform hierarchy, Instantiate, MonoBehaviour messages
 * found by reflection, coroutines by name and invokes. Engine is the stand-in's own driver: the
 * player builds the scene, calls Load once, then runs frames of 0.02 s of game time each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objectName;
	[NonSerialized] internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }
	public override string ToString() => name;

	static bool IsNull(Object o) => o is null || o.destroyed;
	public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
	public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
	public static implicit operator bool(Object o) => !IsNull(o);

	public static T Instantiate<T>(T original) where T : Object => Clone(original, false, Vector3.zero, Quaternion.identity);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, true, position, rotation);

	static T Clone<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object {
		// Only a GameObject or a Component can be copied in this stub, so any other Object, such
		// as a ScriptableObject, throws here, while Unity's Instantiate copies it.
		GameObject source = original as GameObject ?? (original as Component)?.gameObject;
		if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject root = CloneTree(source, null, map);
		root.name = source.name + "(Clone)";
		foreach (var pair in map.ToList())
			if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
		if (place) {
			root.transform.position = position;
			root.transform.rotation = rotation;
		}
		Engine.AddToScene(root);
		if (root.activeInHierarchy) Engine.Activated(root);
		return (T)map[original];
	}

	static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map) {
		GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
		copy.tag = source.tag;
		copy.active = source.active;
		map[source] = copy;
		map[source.transform] = copy.transform;
		copy.transform.CopyLocal(source.transform);
		if (parent != null) copy.transform.Attach(parent);
		foreach (Component c in source.components) {
			if (c is Transform) continue;
			Component made = (Component)Activator.CreateInstance(c.GetType(), true);
			made.go = copy;
			copy.components.Add(made);
			map[c] = made;
		}
		foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
		return copy;
	}

	static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
		// Every instance field not marked NonSerialized and not readonly is copied, private ones
		// included, while Unity copies only serialized fields (public ones or those marked
		// SerializeField) and leaves the others at their initial values; references into the
		// copied tree are remapped in both.
		for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
	}

	static object Remap(object value, Dictionary<object, object> map) {
		if (value is Object o) return map.TryGetValue(o, out object inside) ? inside : o;
		if (value is IList list && value.GetType().IsGenericType) {
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(Remap(item, map));
			return copy;
		}
		return value;
	}

	/// <summary>
	/// The object goes at once here, in the middle of the frame, and OnDestroy is never sent, while
	/// Unity waits until the end of the frame and then calls OnDisable and OnDestroy; a destroyed
	/// Component here also gets no OnDisable.
	/// </summary>
	public static void Destroy(Object obj) {
		if (obj == null) return;
		if (obj is GameObject go) {
			if (go.inScene && go.activeInHierarchy) Engine.Deactivated(go);
			go.transform.Detach();
			Engine.RemoveFromScene(go);
			MarkDestroyed(go);
		} else if (obj is Component c) {
			c.destroyed = true;
			c.go.components.Remove(c);
		} else {
			obj.destroyed = true;
		}
	}

	internal static void MarkDestroyed(GameObject go) {
		go.destroyed = true;
		foreach (Component c in go.components) c.destroyed = true;
		foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
	}

	public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

	public static Object FindObjectOfType(Type type) {
		foreach (GameObject go in Engine.objects)
			if (go.activeInHierarchy)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
		return null;
	}
}

public class GameObject : Object {
	internal bool active = true;
	internal bool inScene;
	internal List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public Transform transform { get; }

	public GameObject() : this("New Game Object") { }

	public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), true) {
		foreach (Type t in components)
			if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
	}

	internal GameObject(string name, bool rect, bool addToScene) {
		this.name = name;
		transform = rect ? new RectTransform() : new Transform();
		transform.go = this;
		this.components.Add(transform);
		if (addToScene) Engine.AddToScene(this);
	}

	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value) {
		if (active == value) return;
		bool was = activeInHierarchy;
		active = value;
		if (!inScene || Engine.Loading || was == activeInHierarchy) return;
		if (value) Engine.Activated(this);
		else Engine.Deactivated(this);
	}

	public T GetComponent<T>() {
		foreach (Component c in components)
			if (c is T found) return found;
		return default(T);
	}

	public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type type) {
		foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
		Component c = (Component)Activator.CreateInstance(type, true);
		c.go = this;
		components.Add(c);
		if (inScene && !Engine.Loading && activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
		return c;
	}

	/// <summary>Active ones only, self first, depth first.</summary>
	public T[] GetComponentsInChildren<T>() {
		var found = new List<T>();
		Collect(this, found);
		return found.ToArray();
	}

	static void Collect<T>(GameObject go, List<T> found) {
		if (!go.active) return;
		foreach (Component c in go.components)
			if (c is T t) found.Add(t);
		foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
	}
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get { return go.name; } set { go.name = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public T GetComponent<T>() => go.GetComponent<T>();
	public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

	public T GetComponentInParent<T>() {
		for (Transform t = transform; t != null; t = t.parent)
			if (t.gameObject.GetComponent<T>() is T found) return found;
		return default(T);
	}
}

public class Behaviour : Component {
	bool isEnabled = true;

	public bool enabled {
		get { return isEnabled; }
		set {
			if (isEnabled == value) return;
			isEnabled = value;
			if (this is MonoBehaviour mb && mb.awoken && go.inScene && go.activeInHierarchy)
				Engine.Send(mb, value ? "OnEnable" : "OnDisable");
		}
	}

	public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started;
	[NonSerialized] internal List<Routine> routines = new List<Routine>();
	[NonSerialized] internal List<Routine> invokes = new List<Routine>();

	internal class Routine {
		public string name;
		public IEnumerator steps;
		public double at, every = -1;
		public long frame;
		public bool done;
	}

	public static void print(object message) { Console.WriteLine(message); }

	/// <summary>
	/// Both overloads return void here, while Unity's StartCoroutine returns a Coroutine object.
	/// </summary>
	public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

	public void StartCoroutine(string methodName, object value) {
		if (!go.activeInHierarchy) {
			Console.WriteLine($"error: Coroutine '{methodName}' couldn't be started because the game object '{name}' is inactive!");
			return;
		}
		MethodInfo m = Engine.Find(GetType(), methodName);
		IEnumerator steps = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		var r = new Routine { name = methodName, steps = steps };
		routines.Add(r);
		Engine.Advance(this, r);
	}

	public void StopCoroutine(string methodName) {
		foreach (Routine r in routines) if (r.name == methodName) r.done = true;
	}

	public void StopAllCoroutines() {
		foreach (Routine r in routines) r.done = true;
	}

	public void Invoke(string methodName, float time) {
		invokes.Add(new Routine { name = methodName, at = Engine.Now + time, frame = Time.frame + 1 });
	}

	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		invokes.Add(new Routine { name = methodName, at = Engine.Now + time, frame = Time.frame + 1, every = repeatRate });
	}

	public bool IsInvoking(string methodName) => invokes.Any(r => r.name == methodName && !r.done);
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localEuler;
	Vector3 scale = Vector3.one;

	internal void CopyLocal(Transform from) {
		localPos = from.localPos; localRot = from.localRot; localEuler = from.localEuler; scale = from.scale;
		if (this is RectTransform r) r.sizeDelta = ((RectTransform)from).sizeDelta;
	}

	internal void Attach(Transform parent) { parentTransform = parent; parent.children.Add(this); }

	internal void Detach() {
		parentTransform?.children.Remove(this);
		parentTransform = null;
	}

	public Transform parent {
		get { return parentTransform; }
		// World position and rotation are kept, but localScale is left as it was, while Unity also
		// changes localScale so that the world scale stays the same.
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			Detach();
			if (value != null) Attach(value);
			position = p;
			rotation = r;
		}
	}

	public void SetParent(Transform newParent, bool worldPositionStays) {
		if (worldPositionStays) { parent = newParent; return; }
		Detach();
		if (newParent != null) Attach(newParent);
	}

	public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

	public Vector3 position {
		get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
		set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
	}

	public Quaternion localRotation {
		get { return localRot; }
		set { localRot = value; localEuler = value.eulerAngles; }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	/// <summary>Kept as set, as Unity's inspector shows it.</summary>
	public Vector3 localEulerAngles {
		get { return localEuler; }
		set { localEuler = value; localRot = Quaternion.Euler(value); }
	}

	public Vector3 localScale { get { return scale; } set { scale = value; } }

	public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

	public Matrix4x4 localToWorldMatrix {
		get {
			Matrix4x4 own = Matrix4x4.TRS(localPos, localRot, scale);
			return parentTransform == null ? own : parentTransform.localToWorldMatrix * own;
		}
	}

	public Vector3 TransformPoint(Vector3 p) {
		Vector3 q = localRot * Vector3.Scale(scale, p) + localPos;
		return parentTransform == null ? q : parentTransform.TransformPoint(q);
	}

	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
		return Divide(Quaternion.Inverse(localRot) * (q - localPos));
	}

	public Vector3 InverseTransformVector(Vector3 v) {
		Vector3 q = parentTransform == null ? v : parentTransform.InverseTransformVector(v);
		return Divide(Quaternion.Inverse(localRot) * q);
	}

	Vector3 Divide(Vector3 v) => new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);

	/// <summary>Moves along the object's own axes.</summary>
	public void Translate(Vector3 translation) { position = position + rotation * translation; }

	public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
}

public class RectTransform : Transform {
	public Vector2 sizeDelta;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	public Type m_Type0;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

/// <summary>The stand-in's driver: the scene, its start and its frames.</summary>
public static class Engine {
	internal static List<GameObject> objects = new List<GameObject>();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>True while the scene is being built: no messages until Load.</summary>
	public static bool Loading { get; private set; } = true;

	internal static double Now => Time.frame * 0.02;

	/// <summary>Empties the scene and puts time, input, random numbers, resources and PlayerPrefs back.</summary>
	public static void Reset() {
		foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) Object.MarkDestroyed(root);
		objects.Clear();
		Loading = true;
		Time.frame = 0;
		Random.Reset();
		Input.Reset();
		Resources.registered.Clear();
		PlayerPrefs.DeleteAll();
		Application.quitRequested = false;
	}

	/// <summary>Takes an object built in code out of the scene, as an asset that Instantiate copies.</summary>
	public static void Prefab(GameObject root) { RemoveFromScene(root); }

	/// <summary>Loads the scene: Awake and OnEnable on every active object, in the order built.</summary>
	public static void Load() {
		Loading = false;
		foreach (GameObject go in objects.ToList())
			if (go.transform.parent == null && go.activeInHierarchy) Activated(go);
	}

	/// <summary>One frame: Start, FixedUpdate, Update, invokes, then coroutines.</summary>
	public static void Frame() {
		Time.frame++;
		List<MonoBehaviour> live = Behaviours().ToList();
		foreach (MonoBehaviour b in live)
			if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
		// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times per
		// frame, depending on how much time has passed.
		foreach (MonoBehaviour b in live) if (b.started && Running(b)) Send(b, "FixedUpdate");
		foreach (MonoBehaviour b in live) if (b.started && Running(b)) Send(b, "Update");
		foreach (MonoBehaviour b in live)
			foreach (MonoBehaviour.Routine r in b.invokes.ToList()) {
				if (r.done || b.destroyed || !Due(r)) continue;
				if (r.every < 0) r.done = true;
				else { r.at += r.every; r.frame = Time.frame + 1; }
				Send(b, r.name);
			}
		foreach (MonoBehaviour b in live) {
			b.invokes.RemoveAll(r => r.done);
			foreach (MonoBehaviour.Routine r in b.routines.ToList())
				if (!r.done && !b.destroyed && Due(r)) Advance(b, r);
			b.routines.RemoveAll(r => r.done);
		}
		Input.EndFrame();
	}

	public static void Frames(float seconds) {
		for (int i = 0; i < (int)Math.Round(seconds / Time.deltaTime); i++) Frame();
	}

	/// <summary>Sends a message to every active MonoBehaviour, as Unity does for OnApplicationFocus.</summary>
	public static void SendToAll(string message, object value) {
		foreach (MonoBehaviour b in Behaviours().ToList()) if (Running(b)) Send(b, message, value);
	}

	static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(go => go.components.OfType<MonoBehaviour>());
	static bool Running(MonoBehaviour b) => !b.destroyed && b.awoken && b.isActiveAndEnabled;
	static bool Due(MonoBehaviour.Routine r) => Time.frame >= r.frame && Now >= r.at - 1e-6;

	internal static void AddToScene(GameObject go) {
		go.inScene = true;
		objects.Add(go);
		foreach (Transform child in go.transform.children) AddToScene(child.gameObject);
	}

	internal static void RemoveFromScene(GameObject go) {
		go.inScene = false;
		objects.Remove(go);
		foreach (Transform child in go.transform.children) RemoveFromScene(child.gameObject);
	}

	internal static void Wake(MonoBehaviour b) {
		if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
	}

	internal static void Activated(GameObject go) {
		foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			if (!b.destroyed && go.activeInHierarchy) Wake(b);
		foreach (Transform child in go.transform.children.ToList())
			if (child.gameObject.active) Activated(child.gameObject);
	}

	internal static void Deactivated(GameObject go) {
		foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
			if (b.awoken && b.enabled) Send(b, "OnDisable");
			b.StopAllCoroutines();
		}
		foreach (Transform child in go.transform.children.ToList())
			if (child.gameObject.active) Deactivated(child.gameObject);
	}

	internal static MethodInfo Find(Type type, string name) {
		if (!methods.TryGetValue((type, name), out MethodInfo m)) {
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[(type, name)] = m;
		}
		return m;
	}

	internal static void Send(MonoBehaviour b, string message, object value = null) {
		MethodInfo m = Find(b.GetType(), message);
		if (m == null) return;
		try {
			m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
		} catch (TargetInvocationException e) {
			Report(e.InnerException);
		}
	}

	internal static void Advance(MonoBehaviour b, MonoBehaviour.Routine r) {
		try {
			if (!r.steps.MoveNext()) { r.done = true; return; }
		} catch (Exception e) {
			r.done = true;
			Report(e);
			return;
		}
		r.frame = Time.frame + 1;
		r.at = Now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
	}

	internal static void Report(Exception e) {
		Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
	}
}

}
