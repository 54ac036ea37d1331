/*
 * Places and sizes the platform blocks. The static ActiveBlock is the block in play. NextBlock is
 * the block RandomizeBlock has just placed to its right, with a random gap and a random pillar
 * width. Both setup methods stretch the pillar along x, then move ropContainer to the right edge
 * of colBound with its rotation cleared.
 */
using UnityEngine;

public class Block : MonoBehaviour {
 public GameObject pillar;
 public Collider colBound;
 public Collider hotspot;
 public Transform ropContainer;
 public Collider BridgeSegment; 
 public GameObject BonusCube; 
 public TweenRotation ropTweenRotation; 
 public static Block NextBlock;
 public static Block ActiveBlock;    
 [HideInInspector]
 public int index;
 /// <summary>
 /// Pillar x-scales, picked by index; index 3 (2.0) is the fixed width of the first block.
 /// </summary>
 public static float[] lengths = new float[] { 0.8f, 1.0f, 1.5f, 2.0f, 2.3f };
 
 void Awake () {
		ropTweenRotation = ropContainer.GetComponent< TweenRotation>();
 }
 
 public void MakeInitialBlock()
 {
  Vector3 scale = pillar.transform.localScale;
  scale.x = Block.lengths[3];
  pillar.transform.localScale = scale;
  Vector3 position = ropContainer.transform.position;
  position.x = colBound.bounds.max.x;
  ropContainer.transform.localRotation = Quaternion.identity;
  ropContainer.transform.position = position;
 }
 
 public void RandomizeBlock ()
 {
		ResetBlock();
  NextBlock = this;
  // Needs ActiveBlock set beforehand; the gap is drawn between HeroGame.minDistance and
  // HeroGame.maxDistance.
  transform.position = Block.ActiveBlock.transform.position + new Vector3(Random.Range(HeroGame.minDistance, HeroGame.maxDistance),0,0);
  Vector3 scale = pillar.transform.localScale;
  // Int Random.Range excludes its upper bound, so below 5 points only indices 2 to 4 (1.5 to 2.3)
  // occur, below 10 indices 1 to 4, and from 10 on all five widths.
  int randomIndex = Random.Range(0, Block.lengths.Length);
  if(  GameData.currentScore <5){
   randomIndex = Random.Range(2, Block.lengths.Length);
  }else if( GameData.currentScore <10){
   randomIndex = Random.Range(1, Block.lengths.Length);
  }
  scale.x = Block.lengths[randomIndex];
  pillar.transform.localScale = scale;

		Vector3 position = ropContainer.transform.position;
		position.x = colBound.bounds.max.x;
		ropContainer.transform.localRotation = Quaternion.identity;
		ropContainer.transform.position = position;
 }
 
 public void ResetBlock ()
 {
		ropContainer.transform.localRotation = Quaternion.identity;
		// Parks the block at x -200 on the block row and collapses the bridge to zero height.
		transform.localPosition = new Vector3(-200,HeroGame.BlockLevelY,0);
		BridgeSegment.transform.parent.localScale = new Vector3(1f,0f, 0.001f);
 }

	public void RopeTweenOver () {
		NGUI_Manager._instance._3d.hero.BridgeLand();
	}
}
