using UnityEngine;

public class WheelSpin : MonoBehaviour {
	public Vector3 rotateVector;

	// Update is called once per frame
	void Update () {
		transform.Rotate(rotateVector * Time.deltaTime);
	}
}
