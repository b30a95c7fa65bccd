/*
 * Reveals up to three score coins. Start shrinks each coin's parent to zero scale, and setCoins
 * stores how many coins were earned. After startAnim, Update scales one parent back to full size
 * with an ease-in-out tween every pauseDuration seconds until coinCount coins have appeared. Each
 * reveal plays a coin sound and fires that coin's emitter.
 */
using UnityEngine;

public class scoreFadeInCoins : MonoBehaviour {
	
	public GameObject coinsRoot;
	public GameObject[] coins;
	public GameObject[] pEmitter;
	public GameObject levelCompleted;
    public bool ready;

	private UIWidget[] widgets;
	private GameObject[] mScales;
	private Vector3 scaleTo1 = new Vector3(1,1,1);
	
	private int coinCount;
	
	private GameObject[] taggedObjs;
	private GameObject dataMaster;
	
	void Start() {
		widgets = new UIWidget[3];
		widgets[0] = coins[0].GetComponent<UIWidget>();
		widgets[1] = coins[1].GetComponent<UIWidget>();
		widgets[2] = coins[2].GetComponent<UIWidget>();
		
		mScales = new GameObject[3];
		// Needs at least three coins, each with a parent; the parent, not the coin, is the object
		// scaled.
		mScales[0] = coins[0].transform.parent.gameObject;
		mScales[1] = coins[1].transform.parent.gameObject;
		mScales[2] = coins[2].transform.parent.gameObject;
		
		foreach(GameObject mScale in mScales) {
				mScale.transform.localScale = Vector3.zero;	
		}
	}
	
	public void setCoins(int coinCount) {
		this.coinCount = coinCount;
	}
	
	private void Init() {
		ready = false;
		
		i = 0;
		duration = 0.125f;
		pauseDuration = 0.35f;
		
		// For counts 0 to 2 this shows exactly that many coins; any count above 3 or below 0 hides
		// all three.
		switch(coinCount) {
        case 3:
            coinsRoot.SetActive(true);
			break;
		case 2:
			coins[0].SetActive(true);
			coins[1].SetActive(true);
			coins[2].SetActive(false);
			break;
		case 1:
			coins[0].SetActive(true);
			coins[1].SetActive(false);
			coins[2].SetActive(false);
			break;
		case 0:
			coins[0].SetActive(false);
			coins[1].SetActive(false);
			coins[2].SetActive(false);
			break;
		default:
			coins[0].SetActive(false);
			coins[1].SetActive(false);
			coins[2].SetActive(false);
			break;
		}
		
	}

	public void startAnim() {
		animate = true;
	}
	
	private void Update() {
		// The timer is checked before deltaTime is added, so the first coin waits a full pause
		// too; e.g. with 0.35 s, coins appear at about 0.35, 0.7 and 1.05 s.
		if(animate && i < coinCount) {
			if(timer > pauseDuration) {
				scaleCoin(i);
				i++;
				timer = 0f;
			}
			timer += Time.deltaTime;
		}
	}
	
	// ANIMATE----------------
	private int i;
	private bool animate;
	private float pauseDuration;
	private float timer;
	private float duration;
	private Color finalColor;
	
	private void scaleCoin(int coinNum) {
		TweenScale tweenObj = TweenScale.Begin(mScales[coinNum], duration, scaleTo1);
		tweenObj.method = UITweener.Method.EaseInOut;	
		
		// Plain SendMessage needs a receiver, playSound on this object and emitOn on the emitter,
		// or Unity logs an error.
		gameObject.SendMessage("playSound", "coin");
		pEmitter[coinNum].SendMessage("emitOn");
		
	}
	
	private void setEndState() {
		int k = 0;
		foreach(GameObject mScale in mScales) {
				mScale.transform.localScale = scaleTo1;	
				k++;
		}
	}
	
}
