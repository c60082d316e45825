/*
 * Visible while the AdRemoval pref is zero or below. Hidden when it is set or on an AdRemoved
 * message.
 */
using UnityEngine;

public class TurnOnNoAdRemoval : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
    {
		if (PlayerPrefs.GetInt("AdRemoval") <= 0)
		{
			gameObject.SetActive(true);
		}
        else
        {
			gameObject.SetActive(false);
        }
	}
	
	void AdRemoved()
	{
		gameObject.SetActive(false);
	}

}
