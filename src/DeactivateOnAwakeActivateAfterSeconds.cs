/*
 * Hides the target object as soon as this wakes and shows it again after fTimeToActivate seconds.
 */
using UnityEngine;

public class DeactivateOnAwakeActivateAfterSeconds : MonoBehaviour
{
    public GameObject objToDeactivate;
    public float fTimeToActivate;

    // Use this for initialization
    void Awake()
    {
        objToDeactivate.SetActive(false);

        Invoke("ReActivate", fTimeToActivate);
    }

    void ReActivate()
    {
        objToDeactivate.SetActive(true);
    }


}
