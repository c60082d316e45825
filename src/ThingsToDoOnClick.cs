/*
 * Message targets that hide or show this component's own object.
 */
using UnityEngine;

public class ThingsToDoOnClick : MonoBehaviour
{
	void TurnOff()
	{
	    print("turn on");
        gameObject.SetActive(false);
	}

	void TurnOn()
	{
	    print("turn off");
        gameObject.SetActive(true);
	}
}
