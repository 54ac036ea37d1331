/*
 * Charges the coin price at index 2 of char_price, saves and refreshes the coin count, flashes the
 * camera white and grants a random unlock, unless a game has started or ts is enabled.
 */
using UnityEngine;

public class Climax : MonoBehaviour {
	public static bool doClimax = false;
	Transform localtrasnferm;
	public bool isClimax;
	public TweenScale ts;
	private float timer;

	void Start () {
		localtrasnferm = transform;
	}

	public void MakeClimax(){

		if (GameData.isStarted)
			return;

		if (ts.enabled)
			return;

		localtrasnferm.localScale = Vector3.one;
		timer = 0;
		NGUI_Manager._instance.DoCameraFade(0.28f, Color.white, 0f, 0.75f);
		GameData.coinCount-=Characters_cls.char_price[2];
		GameData.Write_Achievement_Data();
		NGUI_Manager._instance.CoinUpdate();
		DealySend();
	}


	void DealySend(){
		localtrasnferm.localScale = Vector3.one;
		GameLogic._instance.GiveUnlockRandom();
		ts.enabled = false;

	}

}
