// Stand-in for the game engine's object model (Unity 4 era API): objects and their null rule,
// game objects, components, the transform hierarchy, messages, Instantiate and Destroy.
// The engine can't be had here; Host runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class Object {
	internal bool destroyed;
	public virtual string name { get; set; } = "";

	// The engine's null rule: a destroyed object compares equal to null and converts to false.
	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return o != null; }

	// Done at the end of the frame.
	public static void Destroy(Object obj) { if (obj != null) Host.destroyQueue.Add(obj); }

	/// <summary>
	/// This does nothing here, while in Unity it keeps the object alive when a new scene loads.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) {}

	public static Object Instantiate(Object original) {
		// An original that is not a GameObject throws InvalidCastException here, while Unity also
		// clones a component by copying its game object and returns the copied component.
		Transform t = ((GameObject)original).transform;
		return Instantiate(original, t.position, t.rotation);
	}

	// A deep copy of the object, its children and components; fields that point inside the copied
	// tree point at the copy.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = (GameObject)original;
		var map = new Dictionary<Object, Object>();
		GameObject copy = Copy(source, null, map);
		foreach (var pair in map.ToArray()) {
			if (pair.Key is Transform || !(pair.Key is Component)) continue;
			for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || t.Assembly == typeof(Object).Assembly) && !f.IsNotSerialized)
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				}
			}
			if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
		}
		copy.name = source.name + "(Clone)";
		copy.transform.localPosition = position;
		copy.transform.localRotation = rotation;
		if (copy.activeInHierarchy) Host.Activate(copy);
		return copy;
	}

	static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
		GameObject copy = new GameObject(source.name);
		copy.tag = source.tag;
		copy.activeSelf = source.activeSelf;
		Transform s = source.transform, c = copy.transform;
		c.SetParent(parent);
		c.localPosition = s.localPosition;
		c.localRotation = s.localRotation;
		c.localScale = s.localScale;
		map[source] = copy;
		map[s] = c;
		foreach (Component component in source.components) {
			if (component is Transform) continue;
			var clone = (Component)Activator.CreateInstance(component.GetType(), true);
			clone.gameObject = copy;
			copy.components.Add(clone);
			map[component] = clone;
		}
		foreach (Transform child in s) Copy(child.gameObject, c, map);
		return copy;
	}

	static object Remap(object value, Dictionary<Object, Object> map) {
		Object o = value as Object;
		if (o is object) return map.TryGetValue(o, out Object mapped) ? mapped : o;
		if (value is Array a) {
			Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}
		if (value is IList list && value.GetType().IsGenericType) {
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copy.Add(Remap(item, map));
			return copy;
		}
		return value;
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool activeSelf = true;
	public string tag = "Untagged";
	public Transform transform { get; private set; }
	public GameObject gameObject { get { return this; } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Host.objects.Add(this);
	}

	public bool activeInHierarchy {
		get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActive(bool value) {
		if (activeSelf == value) return;
		bool was = activeInHierarchy;
		activeSelf = value;
		if (!was && activeInHierarchy) Host.Activate(this);
		// Going inactive sends no OnDisable here, unlike Unity, which calls it on each enabled
		// behaviour; only the coroutines of owners that are no longer active in the hierarchy are
		// dropped.
		if (!value) Host.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
	}

	public T GetComponent<T>() {
		return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
	}

	// Self included; inactive objects only when asked for.
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
		var found = new List<T>();
		if (includeInactive || activeInHierarchy) found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
		foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
		return found.ToArray();
	}

	public void SendMessage(string methodName) { SendMessage(methodName, Host.NoValue, SendMessageOptions.RequireReceiver); }

	// Reaches every component, active or not; a method without a parameter is called without the value.
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool found = false;
		foreach (Component c in components.ToArray()) {
			if (!c.destroyed) found |= Host.Call(c, methodName, value);
		}
		if (!found && options == SendMessageOptions.RequireReceiver)
			Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
	}

	/// <summary>
	/// A tag that no object carries just gives null here, while Unity throws when the tag is not
	/// defined in its tag list.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) {
		return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
		return gameObject.GetComponentsInChildren<T>(includeInactive);
	}
}

public class Behaviour : Component {
	internal bool awoken, started;
	bool on = true;
	public bool enabled {
		get { return on; }
		set {
			// Turning a behaviour off sends no OnDisable here, unlike Unity, which calls it on an
			// awoken behaviour whose object is active.
			if (on == value) return;
			on = value;
			if (on && awoken && gameObject.activeInHierarchy) Host.Call(this, "OnEnable");
		}
	}
}

public class MonoBehaviour : Behaviour {
	public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

	// Runs while the object is inactive too, until CancelInvoke or destruction.
	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Host.invokes.Add(new Host.Timer { owner = this, method = methodName, due = Host.now + time, repeat = repeatRate });
	}

	public void CancelInvoke() { Host.invokes.RemoveAll(t => t.owner == (object)this); }

	/// <summary>
	/// This returns nothing here, while Unity returns a Coroutine that a caller can yield on or
	/// pass to StopCoroutine.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) {
		if (gameObject.activeInHierarchy) Host.Resume(new Host.Routine { owner = this, body = routine });
		else Console.WriteLine("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
	}

	public static void print(object message) { Console.WriteLine(message); }
}

public class Transform : Component, IEnumerable {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	Transform up_;
	internal List<Transform> children = new List<Transform>();

	// Setting it keeps the world position, rotation and scale.
	public Transform parent {
		get { return up_; }
		set {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			SetParent(value);
			position = p;
			rotation = r;
			localScale = value == null ? s : new Vector3(s.x / value.lossyScale.x, s.y / value.lossyScale.y, s.z / value.lossyScale.z);
		}
	}

	internal void SetParent(Transform parent) {
		if (up_ != null) up_.children.Remove(this);
		up_ = parent;
		if (parent != null) parent.children.Add(this);
	}

	public Transform root { get { return up_ == null ? this : up_.root; } }
	internal Vector3 lossyScale { get { return up_ == null ? localScale : Vector3.Scale(up_.lossyScale, localScale); } }

	public Vector3 position {
		get { return up_ == null ? localPosition : up_.TransformPoint(localPosition); }
		set { localPosition = up_ == null ? value : up_.InverseTransformPoint(value); }
	}

	public Quaternion rotation {
		get { return up_ == null ? localRotation : up_.rotation * localRotation; }
		set { localRotation = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
	}

	internal Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }
	internal Vector3 InverseTransformPoint(Vector3 w) {
		Vector3 v = Quaternion.Inverse(rotation) * (w - position), s = lossyScale;
		return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self); }
	public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
	public void Rotate(float x, float y, float z, Space relativeTo) {
		Quaternion q = Quaternion.Euler(new Vector3(x, y, z));
		if (relativeTo == Space.Self) localRotation = localRotation * q;
		else rotation = q * rotation;
	}

	public void LookAt(Vector3 worldPosition) {
		if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
	}

	/// <summary>
	/// Only a direct child with exactly this name matches here, while Unity's Find also follows a
	/// path such as "a/b" down the hierarchy.
	/// </summary>
	public Transform Find(string name) {
		return children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == name);
	}

	public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToArray().GetEnumerator(); }
}
}
