using UnityEngine;

[ExecuteInEditMode]
public class RingEditor : MonoBehaviour {
	
	public bool isDo;
	public GameObject updatedRing;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Editor tool: ticking isDo swaps this object for a copy of updatedRing with the same
		// parent, local position and name, then removes itself.
		if (isDo)
		{
			GameObject newRing = (GameObject) Instantiate(updatedRing);
			newRing.transform.parent = transform.parent;
			newRing.transform.localPosition = transform.localPosition;
			newRing.name = gameObject.name;
			DestroyImmediate(gameObject);
			isDo = false;
		}
	}
}
