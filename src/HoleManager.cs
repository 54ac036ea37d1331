/*
 * Keeps a fixed pool of Block objects and reuses them in turn. GenerateInitialBlock resets them
 * all, makes block 0 active and randomizes block 1. Each GenerateNewBlock then randomizes the
 * block that BlockIndex points at and advances the index.
 */
using UnityEngine;

public class HoleManager : MonoBehaviour {
	
	public Player player;
	
	#region Instance
	private static HoleManager m_instance = null;
	
    /// <summary>
    /// If no instance has registered, the getter creates one on a new GameObject; Awake keeps the
    /// first instance and destroys any later duplicates.
    /// </summary>
    public static HoleManager _instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("HoleManager").AddComponent<HoleManager>();
            }
            return m_instance;
        }
    }
	
	void Awake()
	{
		if(m_instance == null) 
		m_instance = this;
		else if(m_instance != this) Destroy(gameObject);
		
		DontDestroyOnLoad(gameObject);
	}
	#endregion
	public Block[] blockSet;
	
	public Transform ActiveSetParent;
	public Transform BlockSetParent;
	
	public static int BlockIndex;
	
	public GameObject bonusCube;
	public Material blockMaterial;
	
	/// <summary>
	/// Some worked cases: (0, 2) gives 2, and (4, 1) gives 5 % 5 = 0. A sum of 0 stays 0, and a
	/// negative sum returns 5 + Number.
	/// </summary>
	public static int CalculateBlockIndex(int blockIndexLocal, int Number)
	{
		blockIndexLocal += Number;
		
		if (blockIndexLocal < 0)
				blockIndexLocal = 5 + Number;
		
		else if (blockIndexLocal > 0)
			blockIndexLocal %= 5;
		
		
		return blockIndexLocal;
	}

	// Use this for initialization
	void Start () {
	}
	
	
	public void GenerateInitialBlock()
	{
		ResetBlocks();
		NGUI_Manager._instance._3d.gameBound.transform.localPosition = Vector3.zero;
		
		BlockIndex = 0;
		
		blockSet[0].transform.localPosition = new Vector3(0, HeroGame.BlockLevelY, 0);
		blockSet[0].MakeInitialBlock();
		
		Block.ActiveBlock = blockSet[0];
		blockSet[1].RandomizeBlock();
		BlockIndex = CalculateBlockIndex(BlockIndex, 2);
	}
	
	public void ResetBlocks()
	{
		for (int i = 0; i < blockSet.Length; i++)
		{
			blockSet[i].ResetBlock();
		}
	}
	
	public void GenerateNewBlock()
	{
		blockSet[BlockIndex].RandomizeBlock();
		BlockIndex = CalculateBlockIndex(BlockIndex, 1);
	}
}
