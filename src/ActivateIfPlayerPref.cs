/*
 * Keeps its object hidden until the named PlayerPrefs integer reaches one, checking at start and
 * then every half second, after which this component removes itself.
 */
using UnityEngine;

public class ActivateIfPlayerPref : MonoBehaviour
{
    public string prefToCheck;

	// Use this for initialization
	void Start ()
    {
        if (PlayerPrefs.GetInt(prefToCheck) <= 0)
        {
            gameObject.SetActive(false);
        }

	    InvokeRepeating("CheckPref", 0, 0.5f);
	}
	
	void CheckPref ()
    {
	    if (PlayerPrefs.GetInt(prefToCheck) >= 1)
        {
            gameObject.SetActive(true);

            CancelInvoke();
            Destroy(this);
        }
	}
}
