/*
 * Deactivates its GameObject at Start whenever bAndroid is ticked.
 */
using UnityEngine;

public class HideOnPlatform : MonoBehaviour
{
	public bool bWeb;
	public bool bEditor;
	public bool bIOS;
	public bool bAndroid;
	public bool bAmazon;
	
	void Start()
	{
		if(bAndroid)
			gameObject.SetActive(false);
	}
}
