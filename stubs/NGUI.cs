// Stand-in for the GUI kit (NGUI): the labels, tables, tweens, hover state and language that the
// game's scripts use. Nothing is drawn; the kit can't be had here.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

// Lays its active children out one under another, in child order.
public class UITable : MonoBehaviour {
	public bool repositionNow;

	void Update() {
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition() {
		float y = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0, y, 0);
			y -= 1;
		}
	}
}

public static class UICamera {
	internal static GameObject hovered;
	// Whether the pointer is over go.
	public static bool IsHighlighted(GameObject go) { return hovered != null && hovered == go; }
}

public static class Localization {
	public static string language;
}

// Plays from its current point toward to (forward) or from (back) over duration seconds.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	internal float factor;
	int direction;

	public void Play(bool forward) {
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Update() {
		if (direction == 0) return;
		factor = System.Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		Sample(factor);
		if (factor == (direction > 0 ? 1 : 0)) {
			direction = 0;
			enabled = false;
		}
	}

	internal abstract void Sample(float f);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	internal override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener {
	public float from = 1, to = 1, alpha = 1;
	internal override void Sample(float f) { alpha = from + (to - from) * f; }
}
