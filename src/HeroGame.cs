/*
 * Runs one round of the bridge game as a state machine driven from Update. Pressing starts growing
 * the active block's bridge, and releasing tweens it flat. BridgeLand then sets man_in_run, and
 * the player crosses. If the bridge tip lands on the next block, the score rises, the blocks
 * advance and the scene scrolls back to waiting. If it misses, physics is switched on, the player
 * falls and the game ends after one second. Block.ActiveBlock and Block.NextBlock are static state
 * shared with other classes, and RestartGame must run first to enter wait_for_finger.
 */
using UnityEngine;

public class HeroGame : MonoBehaviour {
	/// <summary>
	/// The transitions in this class are: wait_for_finger to grow_rope on press, grow_rope to none
	/// on release, none to man_in_run in BridgeLand, man_in_run to shift_to_cycle or man_in_fall,
	/// shift_to_cycle back to wait_for_finger, and man_in_fall to game_over.
	/// </summary>
	enum states {none, wait_for_finger, grow_rope, rope_goes_down, man_in_run, man_in_fall, shift_to_cycle, game_over}
	const float kGrowTime = 0.0078f;
	const float kPlayerSpeed = 8f;
	
	states _state;
	/// <summary>
	/// _time2 is the timer that repeats the growth sound while the bridge grows.
	/// </summary>
	float _time, _time2;
	
	GameObject _player, _next_block;
		
	Transform _endPositionRope;
	
	public static float minDistance = 4f;
	
	public static float maxDistance = 11f;
	
	public static float BlockLevelY = -2;
	
	GameObject game_layer;
	
	GameObject growRope_aNewObject;
	Transform growRope_ropeContainer;
	Transform bridgeSegment_Parent;
	Transform bridgeSegment;
	
	Rigidbody rb;
	Collider playerCol;
	
	/// <summary>
	/// endBound is captured in BridgeLand, and man_in_run compares the player's collider and the
	/// hotspot against it.
	/// </summary>
	Bounds endBound;
	
	public static int blockIndex = 0;
	/// <summary>
	/// isFront is read when the fall begins; when it is false, the bridge itself is rotated on down
	/// to -180.
	/// </summary>
	bool isFront = false;
	void Start() {
		_player = HoleManager._instance.player.gameObject;
		playerCol = _player.transform.GetComponent<Collider>();
		_state = states.none;

		rb = _player.GetComponent<Rigidbody>();
		game_layer = NGUI_Manager._instance._3d.gameBound.gameObject;
	}
	
	public void DoGameOver()
	{
		GameLogic._instance.GameOver();
	}
	public void RestartGame()
	{
		// Steps through the colour table on each restart and wraps, so with four colours the index
		// goes 3 to 4 and then back to 0.
		blockIndex ++;
		if (blockIndex == GameData.shapeColors.Length)
		{
			blockIndex = 0;
		}
		
		HoleManager._instance.blockMaterial.color = GameData.shapeColors[blockIndex];
		HoleManager._instance.bonusCube.SetActive(false);
		
		// The player is parked at the origin with physics off; only a miss in man_in_run turns
		// gravity back on.
		_player.transform.position = Vector3.zero;
		rb.isKinematic = true;
		rb.useGravity = false;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
		HoleManager._instance.player.ResetPlayer();
		
		HoleManager._instance.GenerateInitialBlock();
		
		// game setups
		_state = states.wait_for_finger;
	}
	
	public void BridgeLand()
	{		
		// When the target is -180, the tween that just ended is the fall-away rotation started in
		// man_in_fall, so the player must not start running.
		if (Block.ActiveBlock.ropTweenRotation.to.z == -180)
		{
			return;
		}
		
		endBound = Block.ActiveBlock.BridgeSegment.bounds;
		Vector3 maxBound = Block.ActiveBlock.BridgeSegment.bounds.max;

		// bounus cube drop calculation
		if (maxBound.x >= Block.NextBlock.colBound.bounds.min.x - 0.028f && maxBound.x <= Block.NextBlock.colBound.bounds.max.x + 0.028f)
		{
			// The int overload excludes 100, so chance is 0 to 99, and a frequency of 10 passes
			// for 11 of those values.
			int chance = Random.Range(0, 100);
			
			if (chance <= GameData.Set_InGameCubeFrequency)
			{
				HoleManager._instance.bonusCube.SetActive(true);
				
				Vector3 bonusCubePos = HoleManager._instance.bonusCube.transform.position;
				
				float dis = (Block.NextBlock.colBound.bounds.min.x - Block.ActiveBlock.colBound.bounds.max.x);
				
				// The cube lands in the far half of the gap: with the active block ending at x 2
				// and the next starting at 6, dis is 4 and x is drawn from 4 to 6.
				bonusCubePos.x = Random.Range(Block.ActiveBlock.colBound.bounds.max.x + dis * 0.5f, Block.NextBlock.colBound.bounds.min.x);
				
				HoleManager._instance.bonusCube.transform.position = bonusCubePos;
			}
		}
		
		AudioManager._instance.Play_Effect_BridgeLand();
		_state = states.man_in_run;
		// The state becomes man_in_run before the player is started, so Update's run checks apply
		// from the next frame.
		HoleManager._instance.player.initialTweenOVer();
		
	}
	
	public void ShowScoreEffect(int score)
	{
		// first score incdicator
		Vector3 pos3D = NGUI_Manager._instance.gameplay.Maincam.WorldToScreenPoint(HoleManager._instance.player.transform.position);
		Vector3 pos2D = NGUI_Manager._instance.gameplay.HUDCam.ScreenToWorldPoint(new Vector3(pos3D.x, pos3D.y, 0));
		
		NGUI_Manager._instance.gameplay.scoreIndicator_tp.gameObject.transform.position = pos2D;
		
		NGUI_Manager._instance.gameplay.scoreIndicator.text = "+" + score.ToString();
		
		Vector3 scoreEffectPos = NGUI_Manager._instance.gameplay.scoreIndicator_ta.gameObject.transform.localPosition;
		
		// The indicator rises from 50 to 150 units above the local position of the second
		// indicator.
		NGUI_Manager._instance.gameplay.scoreIndicator_tp.from.Set(scoreEffectPos.x, scoreEffectPos.y + 50f, scoreEffectPos.z);
		NGUI_Manager._instance.gameplay.scoreIndicator_tp.to.Set(scoreEffectPos.x, scoreEffectPos.y + 150, scoreEffectPos.z);
		
		NGUI_Manager._instance.gameplay.scoreIndicator_tp.ResetToBeginning();
		NGUI_Manager._instance.gameplay.scoreIndicator_tp.PlayForward();
		
		// second score indicator
		NGUI_Manager._instance.gameplay.scoreIndicator_ta.ResetToBeginning();
		NGUI_Manager._instance.gameplay.scoreIndicator_ta.PlayForward();
	}
	 
	void Update() {
    	// man_in_fall clears this flag, so from then on nothing below runs.
    	if (!GameData.isStarted ) return;
    	
		if (_state == states.wait_for_finger) {
			if (Input.GetMouseButtonDown(0)) {
				_time = 0;
				_time2 = 0;
				growRope_ropeContainer = Block.ActiveBlock.ropContainer;
				bridgeSegment_Parent = Block.ActiveBlock.BridgeSegment.transform.parent;
				bridgeSegment = Block.ActiveBlock.BridgeSegment.transform;
				_state = states.grow_rope;
			}
		} else if (_state == states.grow_rope) {
			_time += Time.smoothDeltaTime;
			_time2 += Time.smoothDeltaTime;
			
			// The growth sound repeats about every 0.117 seconds for as long as the press lasts.
			if (_time2 > 0.117f)
			{
				AudioManager._instance.Play_Effect_BridgeGrowth();
				_time2 = 0;
			}
						
			// Scale bridge
			Vector3 bridgeScale = bridgeSegment_Parent.localScale;
			// The bridge parent's y scale grows at 45 per second, for example about 0.75 per frame
			// at 60 frames per second.
			bridgeSegment_Parent.localScale = new Vector3(bridgeScale.x, bridgeScale.y + (Time.smoothDeltaTime * 45), 1);

			// On release, the bridge rotates from 0 to -90 to lie flat, and the state stays none
			// until BridgeLand.
			if (Input.GetMouseButtonUp(0) && _state == states.grow_rope) {
				NGUI_Manager._instance.GamePlay_HideInstruction();
				Block.ActiveBlock.ropTweenRotation.ResetToBeginning();
				Block.ActiveBlock.ropTweenRotation.from.Set(0, 0, 0);
				Block.ActiveBlock.ropTweenRotation.to.Set(0, 0, -90);
				Block.ActiveBlock.ropTweenRotation.PlayForward();
				
				_state = states.none;
				_time = 0;
			}
		} 
		else if (_state == states.man_in_run) {
			Transform manTf = _player.transform;
			// A fallback: once the player is 22 units past the active block, the fall starts even
			// without the end-of-bridge test.
			if (manTf.position.x > Block.ActiveBlock.transform.position.x + 22) {

				HoleManager._instance.player.StopRotation();
				_state = states.man_in_fall;
				AudioManager._instance.Play_Effect_Collision();
				isFront = true;
				_time = 1;
			}
			
			// the character reached the end of the bridge
			if (playerCol.bounds.max.x > endBound.max.x)
			{
				// stop the walking tween
				HoleManager._instance.player.StopRotation();
								
				// falling condition checking
				float nextMinX = Block.NextBlock.colBound.bounds.min.x;
				float nextMaxX = Block.NextBlock.colBound.bounds.max.x;
				
				float bridgeEnd = Block.ActiveBlock.BridgeSegment.bounds.max.x;
				
				// A miss is the same test as the bonus cube check, inverted; with the next block
				// starting at 6, a tip at 5.98 still counts as landed.
				if (bridgeEnd < nextMinX - 0.028f || bridgeEnd > nextMaxX + 0.028f)
				{					
					rb.isKinematic = false;
					rb.useGravity = true;
					
					if (bridgeEnd < nextMinX - 0.028f) // falling down front
					{
						// A tip within 1.63 of the active block's centre is too short, so the
						// player is thrown forward with a fast spin; otherwise the player tips
						// backwards.
						if (bridgeEnd - Block.ActiveBlock.transform.position.x < 1.63f)
						{
							rb.velocity = Vector3.zero;
							rb.angularVelocity = Vector3.zero;
							
							rb.AddForce(new Vector3(550, -400, 0));
							rb.angularVelocity = new Vector3(0, 0, 100);
						}
						else
						{
							rb.AddForce(new Vector3(-150, -400, 0));							
							rb.angularVelocity = new Vector3(0, 0, -20);
						}
						isFront = false;
					}
					else if (bridgeEnd > nextMaxX + 0.028f) // falling down back
					{
						rb.AddForce(new Vector3(400, -350, 0));						
						rb.angularVelocity = new Vector3(0, 0, -50);
						isFront = true;
					}
					
					HoleManager._instance.bonusCube.SetActive(false);
										
					_state = states.man_in_fall;
					AudioManager._instance.Play_Effect_Collision();
					_time = 1;
				}
				else
				{
					// stop the walking tween
					HoleManager._instance.player.StopRotation();
					
					Bounds hotspotBound = Block.NextBlock.hotspot.bounds;
					
					//bonus calculation
					if (endBound.max.x > hotspotBound.min.x && endBound.max.x < hotspotBound.max.x)
					{
						GameData.currentScore ++;
						
						AudioManager._instance.Play_Effect_Bonus();
						
						ShowScoreEffect(2);
						
						NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.Awesome.gameObject, true);
						NGUI_Manager._instance.gameplay.Awesome.GetComponent<TweenAlpha>().ResetToBeginning();
						NGUI_Manager._instance.gameplay.Awesome.GetComponent<TweenAlpha>().PlayForward();
					}
					else
					{
						ShowScoreEffect(1);
						AudioManager._instance.Play_Effect_Point();
					}
					
					// Place the character at the hotspot of the platform
					Vector3 playerNewPos = _player.transform.position;
					// The player is moved to a fixed offset left of the hotspot, ready for the
					// next round.
					playerNewPos.x = Block.NextBlock.hotspot.transform.position.x - 0.50317f;
					
					_player.transform.position = playerNewPos;
					
					// The next block becomes active before a pooled block is regenerated for the
					// following step.
					Block.ActiveBlock = Block.NextBlock;
					
					HoleManager._instance.GenerateNewBlock();
					
					_state = states.shift_to_cycle;
					
					// make score updates
					GameData.currentScore ++;
					NGUI_Manager._instance.ScoreUpdate(GameData.currentScore);
				}
			}
		}
		
		// camera move
		if (_state == states.shift_to_cycle) {
			// All layers and the game layer move left at 15 units per second until the player's x
			// drops below 0; the player is then snapped to the origin.
			float shiftAmount = Time.smoothDeltaTime * 15;
			NGUI_Manager._instance._3d.set1.PefromOffset(-shiftAmount);
			NGUI_Manager._instance._3d.set2.PefromOffset(-shiftAmount);
			
			NGUI_Manager._instance._3d.Par_set1.PefromOffset(-shiftAmount);
			NGUI_Manager._instance._3d.Par_set2.PefromOffset(-shiftAmount);
			
			game_layer.transform.Translate(Vector3.left * shiftAmount);
			if (_player.transform.position.x < 0) {
				_player.transform.position = Vector3.zero;
				_state = states.wait_for_finger;
			}
		}
		else if (_state == states.man_in_fall) {
			GameData.isStarted = false;
			
			_state = states.game_over;
			// The game_over state has no branch here, so Update idles until DoGameOver runs one
			// second later.
			Invoke("DoGameOver", 1);
			
			// change the rotation falling to the original rope 
    		if (!isFront)
			{
				Block.ActiveBlock.ropTweenRotation.ResetToBeginning();
				Block.ActiveBlock.ropTweenRotation.from.Set(0, 0, -90);
				Block.ActiveBlock.ropTweenRotation.to.Set(0, 0, -180);
				Block.ActiveBlock.ropTweenRotation.PlayForward();
			}
		}
	}
}
