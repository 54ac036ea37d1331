/*
 * Chooses and shows one cross-promotion image, using settings held as semicolon- or
 * space-separated strings in the static fields. Awake loads the saved rotation state and the time
 * since the last launch. initCrossPromo parses the lists and keeps only promos whose Android
 * package is not installed. It then picks one by its Index value and starts starLoadingImage,
 * which shows the panel once the image has downloaded. NoClick and YesClick close the panel and
 * release the texture.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CustomCrossPromo : MonoBehaviour 
{
	public TweenAlpha croospromoTweenAlpha;
	public UITexture promoTexture;

	public static string imagelinkString = string.Empty;
	public static string reDirectString = string.Empty;
	public static string frequencyString = string.Empty;
	public static string BundleidString = string.Empty;
	public static string IndexString = string.Empty;

	public static int SelectedIndex;
	public static string[] imagelinks;
	public static string[] reDirects;
	public static string[] frequencys;
	public static string[] Bundleids;
	public static string[] Indexs;

	public static int LastIndex=-1 ;
	public static int currentFrequency=1;

	static CustomCrossPromo m_instance; //singleton
	DateTime currentDate;
	DateTime oldDate;
	TimeSpan difference;
	bool istoShow;
	WWW www ;

	public static CustomCrossPromo instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("CustomCrossPromo").AddComponent<CustomCrossPromo>();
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


		// LastIndex is the Index value of the last promo that used up its shows, and -1 means
		// start again from the top; currentFrequency counts the shows of the current promo.
		LastIndex = PlayerPrefs.GetInt ("LastIndex",-1);
		currentFrequency = PlayerPrefs.GetInt ("currentFrequency",1);

		currentDate = System.DateTime.Now;
		// On the first launch the default is the current time, so difference is about zero.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysLastLogin",System.DateTime.Now.ToBinary().ToString()));
		DateTime old = DateTime.FromBinary(temp);
		difference = currentDate.Subtract(old);
		PlayerPrefs.SetString ("sysLastLogin", System.DateTime.Now.ToBinary().ToString());
	}

	bool checkPackageAppIsPresent(string package) {
		
		// Walks the installed-package list through the Android Java bridge and compares names
		// exactly; this works only on an Android device.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject list = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int count = list.Call<int> ("size");
		for (int i = 0; i < count; i++) {
			AndroidJavaObject ai = list.Call<AndroidJavaObject>("get", i);
			string pack = ai.Get<string>("packageName");
			ai.Dispose();
			if(pack.CompareTo(package) == 0)
				return true;
		}
		return false;
	}


	public void initCrossPromo()
	{

		if (GameData.Ach_Premium == 1)
			return;

		istoShow = false;

		// The five lists are parallel: entry i of each describes the same promo, so each list
		// needs at least as many entries as imagelinks.
		imagelinks = imagelinkString.Split (new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		reDirects = reDirectString.Split (new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		frequencys = frequencyString.Split (new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		Bundleids = BundleidString.Split (new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		Indexs = IndexString.Split (new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);

		Dictionary<int, int> keyValuesPair = new Dictionary<int, int> ();
		for (int i=0; i<imagelinks.Length; i++) {
			if (!checkPackageAppIsPresent (Bundleids [i])) {
				int value = int.Parse(Indexs [i]);
				// Keyed by the promo's Index value, so Index values must be unique, or Add throws.
				keyValuesPair.Add (value, i);
			}
				
		}
		Debug.Log (keyValuesPair.Count);
			
		List<int> sorted = keyValuesPair.Keys.ToList ();
		sorted.Sort ();
		// Descending order: the highest Index value is offered first.
		sorted.Reverse ();


		Debug.Log ("list coundt is " + sorted.Count);
		if (sorted.Count == 0)
			return;
		
		// After more than 9 hours away, the rotation starts over from the highest Index.
		if (difference.TotalHours > 9) {
			currentFrequency = 1;
			LastIndex = -1;
			PlayerPrefs.SetInt("currentFrequency",1);
		}

		
		if ( sorted.Count ==1 )
		{
		

			currentFrequency= 1;
			istoShow = true;
			SelectedIndex = keyValuesPair[sorted[0]];
			PlayerPrefs.SetInt ("LastIndex",sorted[0]);
			PlayerPrefs.SetInt("currentFrequency",1);



		}else{

			for (int i=0; i<sorted.Count; i++) {
				Debug.Log ("Lastindex vs " + LastIndex + "  "+  sorted [i]+ i);
				// With LastIndex -1 the first pass breaks at once on the highest key. Example:
				// keys 5, 3, 1, frequency 2 for key 5, count 1. The count becomes 2 and key 5
				// shows. Next launch it becomes 3 > 2, so the count resets and LastIndex becomes
				// 5.
				if(LastIndex==-1)
				{
					istoShow = true;
					SelectedIndex = keyValuesPair[sorted[0]];
					currentFrequency ++;
					Debug.Log(currentFrequency + "current  vs " +int.Parse(frequencys[SelectedIndex]));
					// Saved before the reset below, so a promo that has had its shows starts the
					// next one from 1.
					PlayerPrefs.SetInt("currentFrequency",currentFrequency);
					if( currentFrequency > int.Parse(frequencys[SelectedIndex]) )
					{
						PlayerPrefs.SetInt("currentFrequency",1);
						PlayerPrefs.SetInt ("LastIndex",sorted[0]);
					}
					break;

				}
				else if( sorted[i] < LastIndex)
				{
					istoShow = true;
					SelectedIndex = keyValuesPair[sorted[i]];
					currentFrequency ++;
					Debug.Log("Inside here " +int.Parse(frequencys[SelectedIndex]));
					PlayerPrefs.SetInt("currentFrequency",currentFrequency);
					if( currentFrequency > int.Parse(frequencys[SelectedIndex]) )
					{
						PlayerPrefs.SetInt("currentFrequency",1);
						PlayerPrefs.SetInt ("LastIndex",sorted[i]);
					}
					break;
				}
			}
			// No key lies below LastIndex, so the highest promo shows and the rotation restarts.
			if (!istoShow) {
				Debug.Log ("none select");
				istoShow = true;
				SelectedIndex = keyValuesPair[sorted[0]];
				PlayerPrefs.SetInt ("LastIndex",-1);
				PlayerPrefs.SetInt("currentFrequency",1);
			}



		}

		Debug.Log (reDirects.Length + "Lenght is" + SelectedIndex);
		Debug.Log (("path") + reDirects [SelectedIndex]);
		StartCoroutine("starLoadingImage");

	}

	IEnumerator starLoadingImage()
	{
		string path = imagelinks [SelectedIndex];
		www = new WWW (path);
		// The texture is a target that LoadImageIntoTexture fills with the downloaded image.
		Texture2D tex_PelvoVan = new Texture2D (590, 960, TextureFormat.RGB24, false);
		yield return www;
		// On a download error nothing is shown and the game is not paused.
		if (www.error == null) {
			www.LoadImageIntoTexture (tex_PelvoVan);
			promoTexture.mainTexture =  tex_PelvoVan; 
			NGUITools.SetActiveSelf (croospromoTweenAlpha.gameObject, true);
			croospromoTweenAlpha.PlayForward ();
			NGUI_Manager._instance.CrossPromoPause();
		}
	}

	public void NoClick()
	{
		NGUITools.SetActiveSelf (croospromoTweenAlpha.gameObject, false);
		promoTexture.mainTexture = null;
		Resources.UnloadUnusedAssets ();
	}

	public void YesClick()
	{
		Application.OpenURL (reDirects [SelectedIndex]);
		NGUITools.SetActiveSelf (croospromoTweenAlpha.gameObject, false);
		promoTexture.mainTexture = null;
		Resources.UnloadUnusedAssets ();
	}

}
