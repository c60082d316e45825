// Stand-in for the game engine's cameras, physics and sound (Unity 4 era API). Nothing is drawn or
// heard: cameras do the perspective math, colliders are boxes around their transforms, bodies
// move by their velocity, a sound plays for its length. The engine can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class Camera : Behaviour {
	public float fieldOfView = 60;

	public static Camera main {
		get {
			return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
				.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		}
	}

	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 far = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 1));
		return new Ray(transform.position, far - transform.position);
	}

	public Vector3 WorldToViewportPoint(Vector3 position) {
		Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		return new Vector3((v.x / (v.z * Tan * Aspect) + 1) / 2, (v.y / (v.z * Tan) + 1) / 2, v.z);
	}

	public Vector3 ViewportToWorldPoint(Vector3 position) {
		Vector3 v = new Vector3((position.x * 2 - 1) * Tan * Aspect * position.z, (position.y * 2 - 1) * Tan * position.z, position.z);
		return transform.position + transform.rotation * v;
	}

	float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
	static float Aspect { get { return (float)Screen.width / Screen.height; } }
}

public static class Physics {
	internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	public static bool Raycast(Ray ray) {
		RaycastHit hit;
		return Raycast(ray, out hit);
	}

	// The nearest collider whose box the ray meets.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
		hitInfo = new RaycastHit();
		float best = float.MaxValue, distance;
		foreach (Collider c in Colliders())
			if (c.bounds.IntersectRay(ray, out distance) && distance < best) {
				best = distance;
				hitInfo.point = ray.origin + ray.direction * distance;
				hitInfo.collider = c;
			}
		return hitInfo.collider != null;
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius) {
		return Colliders().Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
	}

	static Collider[] Colliders() {
		return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>()
			.Where(c => !c.destroyed).ToArray();
	}

	// Moves the bodies, then tells each pair of colliders that start to overlap of the other.
	internal static void Step(float deltaTime) {
		// Bodies get no gravity here, unlike Unity, where bodies fall by default.
		foreach (Rigidbody b in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToArray())
			if (!b.isKinematic && !b.destroyed) {
				b.transform.position += b.velocity * deltaTime;
				b.velocity = b.velocity * Math.Max(0, 1 - b.drag * deltaTime);
			}
		Collider[] all = Colliders();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < all.Length; i++)
			for (int j = i + 1; j < all.Length; j++)
				if (all[i].bounds.Intersects(all[j].bounds)) now.Add((all[i], all[j]));
		foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) {
			Collider a = pair.Item1, b = pair.Item2;
			if (a.destroyed || b.destroyed) continue;
			// Trigger messages go to any overlapping pair here, even with no Rigidbody on either,
			// unlike Unity, which needs one.
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
			else if (a.rigidbody != null || b.rigidbody != null) {
				Vector3 contact = (a.bounds.ClosestPoint(b.bounds.center) + b.bounds.ClosestPoint(a.bounds.center)) / 2;
				a.gameObject.SendMessage("OnCollisionEnter", new Collision(b, contact), SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnCollisionEnter", new Collision(a, contact), SendMessageOptions.DontRequireReceiver);
			}
		}
		touching = now;
	}
}

// A box around its transform, as large as the transform's scale.
public class Collider : Component {
	public bool isTrigger;
	public Bounds bounds {
		get {
			Vector3 s = transform.lossyScale;
			// Bounds here come only from the transform's position and lossy scale, with rotation
			// ignored, unlike Unity, where they come from the collider's own shape.
			return new Bounds { center = transform.position, extents = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2 };
		}
	}
}

public struct ContactPoint {
	public Vector3 point;
}

public class Collision {
	public Collider collider { get; private set; }
	public GameObject gameObject { get { return collider.gameObject; } }
	public Transform transform { get { return collider.transform; } }
	public ContactPoint[] contacts { get; private set; }
	internal Collision(Collider other, Vector3 point) {
		collider = other;
		contacts = new[] { new ContactPoint { point = point } };
	}
}

public class Rigidbody : Component {
	public float drag;
	public float angularDrag = 0.05f;
	public bool isKinematic;
	[NonSerialized] internal Vector3 velocity;

	// A push away from the centre that fades to nothing at radius.
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
		Vector3 away = transform.position - explosionPosition;
		float fade = explosionRadius > 0 ? Math.Max(0, 1 - away.magnitude / explosionRadius) : 1;
		// upwardsModifier and mass are ignored here, unlike Unity.
		velocity += away.normalized * explosionForce * fade;
	}
}

public class AudioSource : Behaviour {
	internal float length = 1;
	/// <summary>
	/// This starts false here, unlike Unity, where playOnAwake starts true.
	/// </summary>
	internal bool playOnAwake;
	[NonSerialized] double end = -1;
	public bool isPlaying { get { return Host.now < end; } }
	public void Play() { end = Host.now + length; }
	void Awake() { if (playOnAwake) Play(); }
}
}
