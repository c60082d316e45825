/*
 * On click, waits 0.2 seconds, then opens the Android email composer with the saved skin file
 * attached; bWorking drops clicks made during the wait.
 */
using UnityEngine;

public class ExportSkin : MonoBehaviour
{
	private bool bWorking = false;
	
	void OnClick()
	{
		if(bWorking)
			return;
		
		bWorking = true;
		Invoke("Work",0.2f);
	}
	
	void Work()
	{
		string body = "\nAttached is your customized skin which you can upload to your Minecraft account and " +
						"use with your own character.";
		
		EtceteraAndroid.showEmailComposer(UpdateCharacterSkin.skinPath + "/" + UpdateCharacterSkin.skinName, 
											"Minecraft Skin", body , false );
		
		bWorking = false;
	}
}
