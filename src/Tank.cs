/*
 * Holds start and end location transforms, a turret and a launch prefab.
 */
using UnityEngine;

public class Tank : MonoBehaviour {

	public Transform[] startLocations;
	public Transform[] endLocations;
	public Transform turret;
	public GameObject launchPref;

	int index;

	Transform player;
}
