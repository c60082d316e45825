// The host's part of the engine stand-in: what the engine's player loop and a device do. It runs
// one frame of a given length, passes mouse, touch and key input on and clears the scene. The
// example and the tests drive the engine through it alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public static class Host {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Object> destroyQueue = new List<Object>();
	internal static List<Timer> invokes = new List<Timer>();
	internal static List<Routine> routines = new List<Routine>();
	static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
	internal static readonly object NoValue = new object();
	internal static double now;
	static int frame;
	static GameObject mouseTarget;
	public static bool quit;

	internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }
	internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

	// The data folder holds Resources/; the save folder holds what the game writes.
	public static void Folders(string data, string save) {
		Application.dataPath = data;
		Application.persistentDataPath = save;
		PlayerPrefs.Reload();
	}

	public static GameObject Make(string name, GameObject parent = null) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		return g;
	}

	// Public fields of array, List or string type start empty, as the engine's serializer leaves them.
	public static T Add<T>(GameObject go) where T : Component, new() {
		T c = new T();
		c.gameObject = go;
		for (Type t = typeof(T); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		go.components.Add(c);
		if (go.activeInHierarchy && c is Behaviour b) Wake(b);
		return c;
	}

	public static Collider Box(GameObject go, bool isTrigger = false) {
		Collider c = Add<Collider>(go);
		c.isTrigger = isTrigger;
		return c;
	}

	public static Renderer Show(GameObject go, params Material[] materials) {
		Renderer r = Add<Renderer>(go);
		r.shared = materials;
		return r;
	}

	public static AudioSource Sound(GameObject go, float length, bool playOnAwake) {
		AudioSource a = Add<AudioSource>(go);
		a.length = length;
		a.playOnAwake = playOnAwake;
		return a;
	}

	public static void MouseDown(float x, float y) { MouseMove(x, y); Input.down = Input.held = true; }
	public static void MouseUp() { Input.up = true; Input.held = false; }
	public static void MouseMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
	public static void Touch(int fingerId, TouchPhase phase, float x, float y) {
		Input.touchList.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
	}
	public static void Key(KeyCode key) { Input.keys.Add(key); }

	// The pointer is over go now: OnHover false to the one before, true to go.
	public static void Hover(GameObject go) {
		GameObject old = UICamera.hovered;
		UICamera.hovered = go;
		if (old != null) old.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
	}

	public static void Wait(float seconds) {
		for (float t = 1e-3f; t < seconds; t += 1 / 30f) Frame();
	}

	public static void Frame(float deltaTime = 1 / 30f) {
		Time.deltaTime = deltaTime;
		now += deltaTime;
		frame++;
		// One destroyed in its Awake never starts.
		foreach (Behaviour b in Live())
			if (!b.started && Alive(b) && !destroyQueue.Contains(b)) { b.started = true; Call(b, "Start"); }
		// Physics steps once per frame with the whole deltaTime, unlike Unity, which steps on a
		// fixed timestep and may run zero or several steps in one frame.
		Physics.Step(deltaTime);
		if (Input.down) {
			Camera cam = Camera.main;
			RaycastHit hit;
			mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
			Send(mouseTarget, "OnMouseDown");
		}
		else if (Input.held) Send(mouseTarget, "OnMouseDrag");
		if (Input.up) Send(mouseTarget, "OnMouseUp");
		Each("Update");
		foreach (Timer t in invokes.Where(t => t.due <= now + 1e-4).ToArray()) {
			if (!invokes.Contains(t)) continue;
			if (t.repeat >= 0) t.due += Math.Max(t.repeat, 1e-3f);
			else invokes.Remove(t);
			Call(t.owner, t.method);
		}
		foreach (Routine r in routines.ToArray()) {
			if (r.frame < frame && r.until <= now + 1e-4 && routines.Remove(r)) Resume(r);
		}
		Each("LateUpdate");
		foreach (Camera c in Live().OfType<Camera>())
			c.gameObject.SendMessage("OnPostRender", NoValue, SendMessageOptions.DontRequireReceiver);
		Flush();
		Input.down = Input.up = false;
		Input.touchList.Clear();
		Input.keys.Clear();
	}

	// Destroys every object and forgets the engine's and the plug-ins' state, as a new start would.
	public static void Clear() {
		foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Object.Destroy(g);
		Flush();
		objects.Clear();
		invokes.Clear();
		routines.Clear();
		Physics.touching.Clear();
		Input.down = Input.held = Input.up = false;
		Input.touchList.Clear();
		Input.keys.Clear();
		UICamera.hovered = null;
		mouseTarget = null;
		quit = false;
		Unibiller.Reset();
		AdColony.Reset();
		PlayerPrefs.Reload();
	}

	// By name; NAME#2 is the second object of that name.
	public static GameObject Find(string name) {
		string[] parts = name.Split('#');
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		return objects.Where(g => g.name == parts[0]).Skip(n - 1).FirstOrDefault();
	}

	// What the example's show prints: active or not, position, label text, renderer texture.
	public static string Describe(GameObject g) {
		string s = g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position;
		UILabel label = g.GetComponent<UILabel>();
		if (label != null) s += " text \"" + label.text + "\"";
		Renderer r = g.GetComponent<Renderer>();
		if (r != null && r.shared.Length > 0 && r.shared[0].mainTexture != null) s += " texture " + r.shared[0].mainTexture.name;
		return s;
	}

	internal static void Activate(GameObject go) {
		foreach (Component c in go.components.ToArray()) {
			if (!go.activeInHierarchy) return;
			if (c is Behaviour && !c.destroyed) Wake((Behaviour)c);
		}
		foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activate(child.gameObject);
	}

	static void Wake(Behaviour b) {
		if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
		if (b.enabled && Alive(b)) Call(b, "OnEnable");
	}

	static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

	static Behaviour[] Live() {
		return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(Alive).ToArray();
	}

	static void Each(string message) {
		foreach (Behaviour b in Live()) if (b.started && Alive(b)) Call(b, message);
	}

	static void Send(GameObject g, string message) {
		if (g != null) g.SendMessage(message, NoValue, SendMessageOptions.DontRequireReceiver);
	}

	internal static void Resume(Routine r) {
		try {
			if (!r.body.MoveNext()) return;
		}
		catch (Exception e) { Console.Error.WriteLine(e); return; }
		r.frame = frame;
		WaitForSeconds w = r.body.Current as WaitForSeconds;
		r.until = now + (w != null ? w.seconds : 0);
		routines.Add(r);
	}

	static void Flush() {
		while (destroyQueue.Count > 0) {
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue) {
				if (o.destroyed) continue;
				if (o is GameObject) {
					((GameObject)o).transform.SetParent(null);
					Kill((GameObject)o);
				}
				else if (o is Component) {
					Remove((Component)o);
					((Component)o).gameObject.components.Remove((Component)o);
				}
				else o.destroyed = true;
			}
		}
	}

	static void Kill(GameObject g) {
		foreach (Transform child in g.transform) Kill(child.gameObject);
		foreach (Component c in g.components.ToArray()) Remove(c);
		g.destroyed = true;
		objects.Remove(g);
	}

	static void Remove(Component c) {
		if (c is Behaviour && ((Behaviour)c).awoken) Call(c, "OnDestroy");
		c.destroyed = true;
		invokes.RemoveAll(t => t.owner == (object)c);
		routines.RemoveAll(r => r.owner == (object)c);
	}

	// Calls the method of that name, private too; one without a parameter is called without the value.
	internal static bool Call(object target, string name) { return Call(target, name, NoValue); }
	internal static bool Call(object target, string name, object value) {
		Type type = target.GetType();
		if (!methods.TryGetValue((type, name), out MethodInfo[] found)) {
			var list = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			methods[(type, name)] = found = list.ToArray();
		}
		MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != NoValue
				&& (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			?? found.FirstOrDefault(m => m.GetParameters().Length == 0) ?? found.FirstOrDefault();
		if (method == null) return false;
		object[] args = null;
		if (method.GetParameters().Length == 1) {
			Type p = method.GetParameters()[0].ParameterType;
			args = new[] { value != NoValue ? value : p.IsValueType ? Activator.CreateInstance(p) : null };
		}
		try { method.Invoke(target, args); }
		catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		return true;
	}
}
}
