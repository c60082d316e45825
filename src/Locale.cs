/*
 * Sets the UI localization language at Start from the device's system language, mapping thirteen
 * languages to two-letter codes.
 */
using UnityEngine;

public class Locale : MonoBehaviour
{
	
	void Start ()
	{
		// Read once at Start, so a language change while the app is running is only picked up when
		// this runs again.
		switch(Application.systemLanguage)
		{
			case SystemLanguage.English:
				Localization.language = "en";					
				  break;
			  case SystemLanguage.Dutch:
				Localization.language = "nl"; 					 
				  break;
			  case SystemLanguage.Chinese:
				Localization.language = "zh"; 					 
				  break;
			  case SystemLanguage.Japanese:
				Localization.language = "ja"; 					 
				  break;
			  case SystemLanguage.French:
				Localization.language = "fr"; 					 
				  break;
			  case SystemLanguage.German:
				Localization.language = "de"; 					 
				  break;
			  case SystemLanguage.Italian:
				Localization.language = "it"; 					 
				  break;
			  case SystemLanguage.Danish:
				Localization.language = "da"; 					 
				  break;
			  case SystemLanguage.Korean:
				Localization.language = "ko"; 					 
				  break;
			  case SystemLanguage.Portuguese:
				Localization.language = "pt"; 					 
				  break;
			  case SystemLanguage.Russian:
				Localization.language = "ru"; 					 
				  break;
			  case SystemLanguage.Spanish:
				Localization.language = "es"; 					 
				  break;
			  case SystemLanguage.Swedish:
				Localization.language = "sv"; 					 
				  break;
			  // Any language not listed falls back to English.
			  default:
				Localization.language = "en";
				break;
		}
	}
}
