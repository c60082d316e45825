/*
 * Downloads a player's skin texture and puts it on every character material, either for the name
 * typed into the username label or for a randomly found player. Clicked and ClickedRandom, reached
 * by message, start the download coroutines. ApplySkin shows or hides errorLabel depending on the
 * result, and the first material's original texture is put back on all of them when the
 * application quits.
 */
using UnityEngine;
using System.Collections;

public class LoadSkin : MonoBehaviour
{
	public UILabel username;
	public UILabel errorLabel;
	public Material[] charMats;
	
	private Texture2D oldTexture;
	private bool bFirst = true;
	
	void Start()
	{
		// Remembers the first material's texture so OnApplicationQuit can restore it to all
		// charMats.
		oldTexture = (Texture2D)charMats[0].mainTexture;
	}
	void Awake()
	{
	}
	void OnApplicationQuit()
	{
		foreach(Material mat in charMats) mat.mainTexture = oldTexture;
	}
	
	void Clicked()
	{
		StartCoroutine(GetSkin(username.text));
	}
	
	void ClickedRandom()
	{
		StartCoroutine(GetSkinRandom());
	}
	
	IEnumerator GetSkin(string name)
	{
		WWW url = new WWW("http://skins.minecraft.net/MinecraftSkins/"+name+".png");
		yield return url;
		
		ApplySkin(name, url);
	}
	
	IEnumerator GetSkinRandom()
	{
		WWW rndChar = new WWW("http://random-player.example/player/random");
		yield return rndChar;			
		
		string randomUsername = string.Empty; 
		// The name sits between the 11-character ' - Player: ' marker and '</title>'; without the
		// marker it stays empty.
		if(rndChar.text.IndexOf(" - Player: ") >= 0)
		{
			randomUsername = rndChar.text.Remove(0, rndChar.text.IndexOf(" - Player: ")+11);
			if(randomUsername.IndexOf("</title>") >= 0)
			{
				randomUsername = randomUsername.Substring(0, randomUsername.IndexOf("</title>"));
			}
		}

		WWW url = new WWW("http://skins.minecraft.net/MinecraftSkins/" + randomUsername +".png");
		yield return url;
		
		// An empty name fails ApplySkin at once, so a page without the marker also leads to this
		// fallback, which picks a name from a user list page.
		if(!ApplySkin(randomUsername, url))
		{
			url = new WWW("http://www.glizer.net/users/index.php?warned=0&search=0&start="+Random.Range(0,34000));
			yield return url;

			string html = url.text;
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			for(int j = 0; j < 1; ++j)
			{
				int startIndex, endIndex;
				endIndex = html.IndexOf("</a></td><td></td><td>Warned");
				startIndex = endIndex;
				if(endIndex != -1)
				{
					for(int i = 0; i < 200; ++i)
					{
						if(html[endIndex-i] == '>')
						{
							startIndex = (endIndex - (i - 1));
							break;
						}
					}	
					
					if(startIndex != endIndex)
					{
						names.Add(html.Substring(startIndex, endIndex-startIndex));
						html = html.Substring(endIndex + 30);
					}
				}
			}
			
			if(names.Count > 0)
			{
			string name = names[Random.Range(0,names.Count)];
				url = new WWW("http://skins.minecraft.net/MinecraftSkins/"+name+".png");
				yield return url;
		
				ApplySkin(name, url);
			}
		}
	}
	
	bool ApplySkin(string name, WWW url)
	{
		if(!string.IsNullOrEmpty(name))
		{
			// The label takes the name before the download is checked, so it shows that name even
			// when errorLabel reports a failure.
			username.text = name;
		}
		else
		{
			return false;
		}
		
		// url.texture builds a new texture on each read, so it is read once.
		Texture2D skin;
		if(string.IsNullOrEmpty(url.error) && (skin = url.texture) != null)
		{
			foreach(Material mat in charMats) 
			{
				mat.mainTexture = skin;
				mat.mainTexture.filterMode = FilterMode.Point;
			}
			errorLabel.gameObject.SetActive(false);
			return true;
		}
		else
		{
			errorLabel.gameObject.SetActive(true);
			return false;
		}
	}
}
