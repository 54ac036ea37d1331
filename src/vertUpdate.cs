/*
 * Runs in the editor as well as in play. Start overwrites four colours in GameData.shapeColors,
 * because the static field holds the same array reference. Update repaints every vertex with
 * newColor every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class vertUpdate : MonoBehaviour {
	
	public Color newColor = Color.white;
	public static Color[] shapeColors = GameData.shapeColors;
	
	// Use this for initialization
	void Start () {
		shapeColors[0] = new Color32(65, 148, 255, 255);
		shapeColors[1] = new Color32(246, 72, 147, 255);
		shapeColors[2] = new Color32(160, 95, 255, 255);
		shapeColors[3] = new Color32(83, 226, 104, 255);
	}
	
	// Update is called once per frame
	void Update () {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
	    Color[] colors = new Color[mesh.vertices.Length];
	
	    for (int i = 0; i< mesh.vertices.Length; i++) {
	        colors[i] = newColor;
	    }   
	    mesh.colors = colors;		
	}
}
