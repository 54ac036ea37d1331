using UnityEngine;

/// <summary>
/// One of two background sets side by side, each width wide; a set that scrolls a whole width off
/// to the left wraps round behind the other.
/// </summary>
public class BG_Shapes : MonoBehaviour {

	public float width = 40f;

	public void PefromOffset(float offset)
	{
		Vector3 pos = transform.localPosition;
		pos.x += offset;
		if (pos.x <= -width)
			pos.x += width * 2;
		transform.localPosition = pos;
	}
}
