/*
 * Polls, at a random start and interval, whether the PlayerPrefs key matching this object's name
 * is above zero. Once it is, it hides itemsToHideOnUnlock and removes itself.
 */
using UnityEngine;

public class CheckUnlocked : MonoBehaviour
{
    public GameObject itemsToHideOnUnlock;

    string inappName;
	// Use this for initialization
	void Start ()
    {
        inappName = gameObject.name;
        InvokeRepeating("DoUpdate", Random.Range(0, 0.5f), Random.Range(1.0f, 1.5f));
    }

    void DoUpdate()
    {
        if (PlayerPrefs.GetInt(inappName) > 0)
        {
            itemsToHideOnUnlock.SetActive(false);
            Destroy(this);
        }
    }

    
}
