/*
 * Fills a loading bar by adding 0.01679 each frame, so about 60 frames pass before it exceeds 1.
 * It then hides the progress window, starts the menu and audio, and destroys itself.
 */
using UnityEngine;

public class SmartLoading : MonoBehaviour {
	private float sliderProgress=0;
	private bool isdone;
	public UILabel percentageLabel;
	void Awake() {
		NGUITools.SetActiveSelf(NGUI_Manager._instance.windows.progress_Window,true);
	}
	// Use this for initialization
	void Start () {
		sliderProgress = 0f;
	}
	
	// Update is called once per frame
	void Update () {


		if(isdone)
			return;


		sliderProgress += 0.01679f;
		NGUI_Manager._instance.mainMenu.progresslider.value = sliderProgress;
		percentageLabel.text = ((int)(sliderProgress *100)).ToString() + " %";
		if(sliderProgress > 1f){
			NGUITools.SetActiveSelf(NGUI_Manager._instance.windows.progress_Window,false);




			// isdone stops Update from repeating the finish before the object is destroyed.
			isdone = true;
			NGUI_Manager._instance.initialMenuITween();
			AudioManager._instance.DealyStart();
			Destroy(gameObject);
		}

	}
}
