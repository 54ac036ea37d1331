/*
 * Sets NGUI's Localization.language from the device system language and keeps one persistent
 * instance across scenes.
 */
using UnityEngine;

public class CustomLocalization : MonoBehaviour 
{
	static CustomLocalization m_instance; //singleton
	public static CustomLocalization instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("CustomLocalization").AddComponent<CustomLocalization>();
			}
			
			return m_instance;
		}
	}

	void Awake()
	{
		// if there isn't a instance, set it to this
		if(m_instance == null)
		{
			m_instance = this;
		}
		// if there is one already, make sure it isn't this
		else if(m_instance != this)
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);

		// Each string is a key that Localization must know, so Thai maps to the key "Thailand" as
		// written. Chinese with no variant and simplified Chinese both map to "ChineseSimplified".
		if (Application.systemLanguage == SystemLanguage.English) {
			Localization.language = "English";
		} else if (Application.systemLanguage == SystemLanguage.French) {
			Localization.language = "French";
		} else if (Application.systemLanguage == SystemLanguage.French) {
			Localization.language = "French";
		} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			Localization.language = "Portuguese";
		} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			Localization.language = "Portuguese";
		} else if (Application.systemLanguage == SystemLanguage.Spanish) {
			Localization.language = "Spanish";
		} else if (Application.systemLanguage == SystemLanguage.Spanish) {
			Localization.language = "Spanish";
		} else if (Application.systemLanguage == SystemLanguage.Russian) {
			Localization.language = "Russian";
		} else if (Application.systemLanguage == SystemLanguage.Chinese) {
			// Chinese with no variant, and simplified Chinese below, map to the simplified key.
			Localization.language = "ChineseSimplified";
		} else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			Localization.language = "ChineseSimplified";
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			Localization.language = "Korean";
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			Localization.language = "Japanese";
		} else if (Application.systemLanguage == SystemLanguage.German) {
			Localization.language = "German";
		} else if (Application.systemLanguage == SystemLanguage.Polish) {
			Localization.language = "Polish";
		} else if (Application.systemLanguage == SystemLanguage.Thai) {
			Localization.language = "Thailand";
		} else if (Application.systemLanguage == SystemLanguage.Vietnamese) {
			Localization.language = "Vietnamese ";
		}else
		{
			Localization.language = "English";
		}
		// Logs the device language and the chosen key side by side for checking the mapping.
		Debug.Log ("Current languagne is " + Application.systemLanguage.ToString());

		Debug.Log ("Current languagne of locationlize is is " + Localization.language);


	}
}
