/*
 * Hidden at wake unless the AdRemoval pref is set. An AdRemoved message shows it.
 */
using UnityEngine;

public class TurnOffNoAdRemoval : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
    {
        if (PlayerPrefs.GetInt("AdRemoval") <= 0)
        {
            gameObject.SetActive(false);
        }
	}

    void AdRemoved()
    {
        gameObject.SetActive(true);
    }
}
