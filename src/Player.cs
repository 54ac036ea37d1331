/*
 * Moves the player cube by rolling it over its edges. initialTweenOVer and PivtoTweenRotationOver
 * move a pivot to the cube's lower-right edge, parent the cube under it and schedule
 * DelayPlayRotationTween, which plays the pivot's rotation tween. When that tween ends,
 * PivtoTweenRotationOver repeats the setup, forming a chain that StopRotation or isFalling breaks.
 * Other methods collect bonus cubes, lower the floor setup and drop the parent. Static fields
 * share speed, floor and fall state with the rest of the game.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public bool isGodMode;
	public static int currentCubeIndex = 8;
	public static float InitialSpeed = 1.1f;
	public static float Speed = 1.1f;

	int currentLane = 3;
	[HideInInspector]
	public TweenScale ts;
	float flipTime = 0.15f;
	float rotSpeed = 7;
	public static float tweenDuration = 0.074f;

	public GameObject parentObject;
	public static float floorDistance = 40f;

	public static bool isPlayerTweenAvaialbe = false;
	public static bool isHoleTouched = false;

	float speedFactor = 1f;
	public static bool isoutBound = false;
	public static bool isDownEffect = false;

	public static bool isInitialFallEffect = false;
	

	public static bool isFalling = false;

	bool isFrontGameover;

	Vector3 initialPos;
	Transform locelTransfeorm;
	public TweenPosition parentTweenpos;

	public static int CurrentFloor;
	Vector3 lastknownRotation;
	void Awake(){
		ts = GetComponent<TweenScale>();
		initialPos = transform.localPosition;
		locelTransfeorm = transform;

	}


    public TweenRotation pivotTweenRotation;

	/// <summary>
	/// Pickups count only during play; the cube is matched by object name and then deactivated so
	/// it stops triggering.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(!GameData.isStarted)
			return;
		if(col.gameObject.name == "bonusCube"){
			col.gameObject.SetActive(false);
			GameData.coinCount++;

			NGUI_Manager._instance.CoinUpdate();
			AudioManager._instance.Play_Effect_CoinEffect();
			NGUI_Manager._instance._3d.coinParticle.transform.position = col.transform.position;
			NGUI_Manager._instance._3d.coinParticle.Play();
		}


	}
	public void PlayDownEffect(){
		// Keeps x and z and tweens the parent's local y from 0 down to -35 over 1.4 seconds with
		// ease-in-out; the start is set to 0, not the current height.
		Vector3 pos  = parentTweenpos.transform.localPosition;
		parentTweenpos.ResetToBeginning();
		parentTweenpos.delay = 0;
		parentTweenpos.method = UITweener.Method.EaseInOut;
		parentTweenpos.duration = 1.4f;
		
		
		parentTweenpos.from.Set(pos.x,0,pos.z);
		parentTweenpos.to.Set(pos.x, -35,pos.z);
		parentTweenpos.PlayForward();

	}
	public void SlidingTweenOver(){
	}

	bool isPressed;
#region FlooringFalling
	public static float levelTimer;
	float restTime;
	public void DelayPlayRotationTween(){
		// A higher Speed shortens the flip; at the initial 1.1, the 0.15 second flip takes about
		// 0.136 seconds.
		pivotTweenRotation.duration = flipTime /  Speed;
		pivotTweenRotation.ResetToBeginning();
		pivotTweenRotation.PlayForward();
	}
#endregion
	void disasbleScoreFlash(){
		NGUI_Manager._instance.gameplay.scoreTweenAlpha.enabled = false;
		NGUI_Manager._instance.gameover.score.color = Color.white;

	}


	void AllowPlayerTween(){
		isPlayerTweenAvaialbe = true;
	}
	void DealyGameover(){
		disasbleScoreFlash();
		GameLogic._instance.GameOver();
	}
	public void ResetPlayer(){
		transform.parent = parentObject.transform;
		pivotTweenRotation.transform.localRotation = Quaternion.identity;
		transform.localRotation = Quaternion.identity;
		transform.localPosition = Vector3.zero ;
	
	}
	
	public void initialTweenOVer(){
		if(!GameData.isStarted)
			return;
		if(isHoleTouched)
			return;


		locelTransfeorm.parent = parentObject.transform;   

		// The pivot sits half a unit right and down from the cube, and the cube is placed at
		// (-0.5,0.5) under the unrotated, unit-scale pivot, so it keeps its place but turns about
		// its lower-right edge; e.g. a cube at (3,0,0) gets a pivot at (3.5,-0.5,0).
		Vector3 mypos = transform.localPosition;
		mypos.y -= 0.5f;
		mypos.x += 0.5f;
		pivotTweenRotation.transform.localPosition = mypos;


		pivotTweenRotation.transform.rotation = Quaternion.identity;
		locelTransfeorm.parent = pivotTweenRotation.transform;


		pivotTweenRotation.transform.localScale = Vector3.one;
		locelTransfeorm.localScale = Vector3.one;
		locelTransfeorm.localPosition = new Vector3(-0.5f,0.5f,0f);
		// The next flip waits restTime / Speed seconds, so the pause shrinks as Speed grows.
		Invoke("DelayPlayRotationTween",restTime / Speed);
		
		
		
	}

	public void initialStart(){
	}
	public void StopRotation(){
		// Cancelling the pending flip and disabling the tween stop the roll. The cube is then
		// taken off the pivot, its rotation is cleared and its height is set to 0.
		CancelInvoke("DelayPlayRotationTween");
		pivotTweenRotation.enabled = false;
		locelTransfeorm.parent = parentObject.transform;
		locelTransfeorm.localRotation = Quaternion.identity;
		pivotTweenRotation.transform.localRotation = Quaternion.identity;
		Vector3 pos = locelTransfeorm.localPosition;
		pos.y = 0;
		locelTransfeorm.localPosition = pos;
	}
	public void PivtoTweenRotationOver(){
		if(!GameData.isStarted)
			return;
		locelTransfeorm.parent = parentObject.transform;

		Vector3 pos = locelTransfeorm.localPosition;
		pos.y -= 0.5f;
		pos.x += 0.5f;
		// Records the finished roll's rotation before the cube is reparented and reset.
		lastknownRotation = locelTransfeorm.localRotation.eulerAngles;
		pivotTweenRotation.transform.localPosition = pos;
		pivotTweenRotation.transform.rotation = Quaternion.identity;
		locelTransfeorm.parent = pivotTweenRotation.transform;
		pivotTweenRotation.transform.localScale = Vector3.one;

		locelTransfeorm.localScale = Vector3.one;
		locelTransfeorm.localPosition = new Vector3(-0.5f,0.5f,0f);

		// A falling cube schedules no further flip, which ends the roll chain.
		if(!isFalling)		
			Invoke("DelayPlayRotationTween",restTime / Speed);
	}


	public static bool isBonusSpwaned = false;
#region Play Floor Down
	public static bool isNextBonus;
	public void DowntheFloor(){
		isBonusSpwaned = false;
		GameData.flooringCubeIndex = -10;


		isPlayerTweenAvaialbe = false;
		NGUI_Manager._instance.gameplay.grandSetupTween.duration = 0.75f;
		// The setup moves down one floorDistance per floor; e.g. CurrentFloor 2 tweens it from -40
		// to -80 over 0.75 seconds.
		NGUI_Manager._instance.gameplay.grandSetupTween.from.Set(0f,(CurrentFloor-1)* -floorDistance,0f);
		NGUI_Manager._instance.gameplay.grandSetupTween.to.Set(0f, CurrentFloor * -floorDistance,0f);
		NGUI_Manager._instance.gameplay.grandSetupTween.ResetToBeginning();
		NGUI_Manager._instance.gameplay.grandSetupTween.PlayForward();
	}
#endregion
	public void DownFloorTweenOver(){
	}
	public static int levelEnemyCount;
	public static int bonusSequenceCount;


}
