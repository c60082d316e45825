/*
 * Email, reached by message, waits one second, then opens the Android email composer with a
 * prepared body; bShowing ignores repeat calls until ShowEmail runs.
 */
using UnityEngine;

public class Feedback : MonoBehaviour
{
	private bool bShowing = false;
	
	private void Email()
	{
		if(!bShowing)
		{
			bShowing = true;
			Invoke("ShowEmail", 1.0f);
		}
	}
	
	private void ShowEmail()
	{
		EtceteraAndroid.showEmailComposer("feedback@support-mail.example", "Feedback for Kick The Creeper", 
							"Enter Message Here:\n\n\n\n\n----------------------------------------------------------------------\nFor a reply for tech support, delete the following text:  D3L3T3M3",
							false );
		bShowing = false;
	}
}
