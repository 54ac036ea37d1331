/*
 * Drives one NGUI background particle according to particleType. Big and Small particles get a
 * random alpha pulse, size and position once in Start. Cloud particles hide all their child
 * sprites. FireStar particles repeat a shooting-star flight every 8 to 10 seconds. The alpha tween
 * fetched in Awake is shared by every type, and Start must run before fireStar because it sets
 * parTransform and tp.
 */
using UnityEngine;
public class ParticleForce : MonoBehaviour {
	float timer;
	Vector3 currentDir;
	Transform parTransform;
	public static int cloundInAciveCount = 0;
	TweenAlpha ta;
	TweenPosition tp;

	UISprite spr;
	UITexture tex;
	public ParticleType particleType;
	UISprite[] childCloudSprite;


	public enum ParticleType{
		Big,
		Small,
		FireStar,
		Cloud,
	}

	public int index;
	BG_Shapes paretnBGShapes;
	void Awake(){
		ta = GetComponent<TweenAlpha>();
		paretnBGShapes = transform.parent.GetComponent<BG_Shapes>();
	}
	void DisableTween(){
		ta.enabled = false;
	}
	void EnableTween(){
		ta.enabled = true;
	}
	float NextDesireTimer = 2;
	void Start () {
		parTransform = transform;
		spr = GetComponent<UISprite>();
		if(particleType == ParticleType.Cloud){
			tex = GetComponent<UITexture>();
			childCloudSprite = GetComponentsInChildren<UISprite>();

			Randomize();
		}else if(particleType  == ParticleType.Big || particleType == ParticleType.Small){
			float scaleFactor = 1f;
			if(particleType == ParticleType.Big){
				ta.from = 0.55f;
				ta.to = 1f;
				scaleFactor = Random.Range(0.6f,0.7f);
			}else if(particleType == ParticleType.Small){
				ta.from = 0.3f;
				ta.to = 0.75f;
				scaleFactor = Random.Range(0.5f,0.6f);
			}
			// The integer overload excludes its upper bound, so the delay is 1, 2 or 3 seconds,
			// while the float ranges for scale and duration include both ends.
			ta.delay = Random.Range(1,4);
			ta.duration = Random.Range(0.6f,1.5f);
			ta.Play();

			// Example: a Big particle drawing 0.65 is scaled to 0.65 × 0.88 = 0.572 on every axis.
			parTransform.localScale = new Vector3(scaleFactor,scaleFactor,scaleFactor) * 0.88f;



			parTransform.localPosition = new Vector3(Random.Range(-300f,300f),Random.Range(-333f,333f),0);
		}
		if(particleType == ParticleType.FireStar){
			tp = GetComponent<TweenPosition>();
			// The first flight starts after 0 or 1 second, since the integer range excludes 2, and
			// then repeats at one interval drawn here between 8 and 10 seconds.
			InvokeRepeating("fireStar",Random.Range(0,2),Random.Range(8f,10f));
		}
	}
	void fireStar(){
		int rand = Random.Range(2,5);
		
		
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;
		if(rand == 0){
			startPos = new Vector3(Random.Range(-600,-400),Random.Range(200,300),0);  // I : top left quad
			endPos = new Vector3(Random.Range(-200,150),0,0);
		}else if(rand == 1){
			startPos = new Vector3(Random.Range(600,400),Random.Range(450,500),0);  // II : top right quad
			endPos = new Vector3(Random.Range(-200,100),0,0);
		}else if(rand == 2){
			startPos = new Vector3(Random.Range(-50,50),Random.Range(400,500),0);  // III center to top
			endPos = new Vector3(Random.Range(40,80),Random.Range(-104,-60),0);
		}else  if(rand == 3){
			startPos = new Vector3(Random.Range(-400,-351),Random.Range(166,350),0);  // IV left 
			endPos = new Vector3(Random.Range(40,80),Random.Range(-104,-60),0);
		}else  if(rand == 4){
			startPos = new Vector3(Random.Range(-192,-200),Random.Range(351,400),0);  // V top center leftside
			endPos =  new Vector3(Random.Range(40,80),Random.Range(-104,-60),0);
		}
		
		// Vector3.Angle gives an unsigned 0 to 180 degree angle from +x to the end-to-start
		// vector; e.g. start (0,450) and end (60,-80) give (-60,530), about 96.5 degrees.
		float angel = Vector3.Angle(new Vector3(1,0,0),(startPos) - endPos);

		parTransform.localRotation = Quaternion.Euler(0,0,angel);


		tp.from.Set(startPos.x,startPos.y,startPos.z);
		tp.to.Set(endPos.x,endPos.y,endPos.z);
		tp.ResetToBeginning();
		tp.PlayForward();

		// The shared alpha tween becomes a single fade from opaque to clear, so the star vanishes
		// as it lands.
		ta.style = UITweener.Style.Once;
		ta.from = 1;
		ta.to = 0;
		ta.ResetToBeginning();
		ta.PlayForward();

		tp.delay = 0f;
		ta.delay = 0f;

		tp.duration = 0.35f;
		ta.duration = 0.35f;

	}
	/// <summary>
	/// For clouds every child sprite is deactivated; other types get a fresh alpha range, scale and
	/// a position in a narrower x band than Start uses.
	/// </summary>
	void Randomize(){
		if(particleType == ParticleType.Cloud){
			int randomIndex = Random.Range(0, childCloudSprite.Length);


			for(int i = 0; i< childCloudSprite.Length;i++)
			NGUITools.SetActiveSelf(childCloudSprite[i].gameObject, false);
			

		}else{
			float scaleFactor = 1f;
			if(particleType == ParticleType.Big){
			ta.from = 0.45f;
			ta.to = 0.75f;
				scaleFactor = Random.Range(0.6f,0.7f);
			}else if(particleType == ParticleType.Small){
			ta.from = 0.3f;
			ta.to = 0.55f;
				scaleFactor = Random.Range(0.5f,0.6f);
			}
			parTransform.localScale = new Vector3(scaleFactor,scaleFactor,scaleFactor) * 0.88f;

			parTransform.localPosition = new Vector3(Random.Range(-199f,199f),Random.Range(-356f,356f),0);
			}
	}
	
	
}
