// Stand-in for NGUI's widgets and helpers: labels hold text, sprites a fill amount, textures a
// texture, sliders a value; every widget a colour and alpha. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public static class NGUITools
{
	public static void SetActiveSelf (GameObject go, bool state) { go.SetActive (state); }
}

public static class Localization
{
	/// <summary>The key of the language the labels are shown in.</summary>
	public static string language;
}
