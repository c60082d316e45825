/*
 * Flips isKinematic on every Rigidbody in this object and its children, inactive ones included.
 */
using UnityEngine;

public class ToggleRigidbodies : MonoBehaviour
{
    public void Toggle()
    {
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>(true);

        foreach(Rigidbody b in rigidbodies)
        {
            b.isKinematic = !b.isKinematic;
        }
    }
}
