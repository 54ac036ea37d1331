using UnityEngine;

/// <summary>
/// The characters a player can unlock with coins: one per preview character, the first unlocked
/// from the start, saved in PlayerPrefs.
/// </summary>
public class Characters_cls : MonoBehaviour {

	//Index 2 is the price of a random unlock..
	public static int[] char_price = new int[] { 0, 50, 100 };

	static Characters_cls m_instance; //singleton
	public static Characters_cls instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("Characters_cls").AddComponent<Characters_cls>();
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
	}

	bool isUnlocked(int index)
	{
		return PlayerPrefs.GetInt("Character" + index, index == 0 ? 1 : 0) == 1;
	}

	public bool isUnlockAvailable()
	{
		if (GameData.coinCount < char_price[2])
			return false;

		for (int i = 0; i < NGUI_Manager._instance.previewCharacters.characters.Length; i++)
		{
			if (!isUnlocked(i))
				return true;
		}
		return false;
	}

	public void CheckForUnlock()
	{
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.notification.gameObject, isUnlockAvailable());
	}

	public int FindRandomCharacter()
	{
		System.Collections.Generic.List<int> locked = new System.Collections.Generic.List<int>();
		for (int i = 0; i < NGUI_Manager._instance.previewCharacters.characters.Length; i++)
		{
			if (!isUnlocked(i))
				locked.Add(i);
		}

		int index = locked[Random.Range(0, locked.Count)];
		PlayerPrefs.SetInt("Character" + index, 1);
		PlayerPrefs.Save();
		return index;
	}

	public void ForceExit()
	{
		NGUI_Manager._instance.previewCharacters.window.SetActive(false);
	}
}
