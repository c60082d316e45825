/*
 * Jitters the object by a random X and Y offset every vibrateRate seconds, rescheduling itself
 * each time, and zeroes its rigidbody drag.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
    Vector3 originalPosition;
    public float vibrateRate = 0.2f;
    public float fVibrateXRange = 0.1f;
    public float fVibrateYRange = 0.1f;
	// Use this for initialization
	void Start ()
    {
        Invoke("Vibrate", vibrateRate);
	}
	
    void Vibrate()
    {
        // Offsets add up, so the object drifts rather than returning to a fixed point.
        transform.position += new Vector3(Random.Range(-fVibrateXRange, fVibrateXRange), Random.Range(-fVibrateYRange, fVibrateYRange), 0);
        Invoke("Vibrate", vibrateRate);

        //turn off friction
        rigidbody.angularDrag = 0;
        rigidbody.drag = 0;
    }
}
