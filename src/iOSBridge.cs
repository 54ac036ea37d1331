/*
 * Forwards a pause message to the menu manager's pauseGame; the static queries return empty
 * strings or false.
 */
using UnityEngine;

public class iOSBridge : MonoBehaviour {
	
	void Start () {
	
	}


	public void PauseGame(string message)
	{
		NGUI_Manager._instance.pauseGame();

	}
	
	
	public static string GetLanguage()
	{
		return string.Empty;
	}
	
	
	public static bool CheckBundle(string bundleID)
	{
		return false;
	}
	
	public static string HelloWorldString()
	{
		
		return string.Empty;
	}
	
}
