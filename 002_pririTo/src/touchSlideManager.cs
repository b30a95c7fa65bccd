/*
 * Detects swipe gestures from touch or mouse movement. Each frame's delta is added to a running
 * sum. When that sum's length exceeds Screen.width / slideThreshold, its direction is compared
 * with horVec and verVec by dot product. The matching named message goes to messageTarget, and
 * "disableAll" goes to disableGuiTarget. Detection then pauses for pauseDuration seconds and the
 * sum is cleared.
 */
using UnityEngine;

public class touchSlideManager : MonoBehaviour
{
	public bool active = true;
	
	public GameObject disableGuiTarget;
	public GameObject messageTarget;
	
	public float slideThreshold = 12;
	
	public Vector2 horVec = new Vector2(1,0);
	public float horThreshold = 0.5f;
	
	public Vector2 verVec = new Vector2(0,1);
	public float verThreshold = 0.5f;
	
	public float pauseDuration = 0.5f;
	
	public string leftSlideFunction;
	public string rightSlideFunction;
	public string upSlideFunction;
	public string downSlideFunction;
	
	/// <summary>
	/// Holds the squared trigger distance; for example, a width of 960 with slideThreshold 12 gives
	/// 80 px, stored as 6400.
	/// </summary>
	private float sThrSq;
	
	private bool touch;
	private bool touchReleased;
	private Vector2 touchDeltaPos;
	private Vector2 touchPos;
	private Vector3 lastTouchPos; 
	private Vector2 deltaPosAdd;
	
	private bool slidePause;
	private float slidePauseTimer;
	
	// Use this for initialization
	void Start () {

		DiagnosticManager.StartBegin( this );
		
		// square it for speed
        sThrSq = Screen.width / slideThreshold;
		sThrSq *= sThrSq;
		
		if (messageTarget == null) 
			messageTarget = this.gameObject;
	
		slidePauseTimer = 0.0f;
		slidePause = false;
		
		if(disableGuiTarget == null) 
			disableGuiTarget = this.gameObject;
			
		DiagnosticManager.StartEnd( this );
	}
	
	public void ActivateSlider() {
		active = true;
	}
	
	public void DeactivateSlider() {
		active = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!active) return;
		
		if(!slidePause) {	
			getScreenTouches();
			determineSlide();
		} else {
			// While paused, input is ignored; once the pause ends, the accumulated delta is
			// cleared.
			slidePauseTimer += Time.deltaTime;
			if(slidePauseTimer > pauseDuration) {
				slidePauseTimer = 0.0f;
				slidePause = false;
				deltaPosAdd = Vector2.zero;
			}
		}
		
	}
	
	private void resetLastMousePosition() {
	}
	
	private void getScreenTouches() {
		touch = false;
		touchDeltaPos = Vector2.zero;
		// In the macOS editor, the mouse acts as the touch, with its delta taken from the position
		// saved last frame.
		if(Application.platform == RuntimePlatform.OSXEditor) {
			if(Input.GetMouseButton(0)) {
				touch = true;
				touchPos.x = Input.mousePosition.x;
				touchPos.y = Input.mousePosition.y;
			}
			touchDeltaPos = Input.mousePosition - lastTouchPos;
		} else if(Input.touchCount > 0) {
			touch = true;
			touchDeltaPos = Input.touches[0].deltaPosition;
			if(cGlobals.isPlatformAndroidPlayer()) {
				// Android touch deltas are scaled by four before being accumulated.
				touchDeltaPos *= 4f;
			}
			touchPos = Input.touches[0].position;
		}
	}
	
	private void determineSlide() {
		if(touch) {
			deltaPosAdd += touchDeltaPos;
			if(deltaPosAdd.sqrMagnitude > sThrSq) {
				// Horizontal and vertical are tested independently. With both thresholds at 0.5, a
				// 45-degree swipe gives dots of about 0.707 each, so both a horizontal and a
				// vertical message are sent.
				float horDot = Vector2.Dot(deltaPosAdd.normalized, horVec);
				if(Mathf.Abs(horDot) > horThreshold) {
					if(horDot > 0) {
						// The pause starts even when no function name is set for that direction.
						slidePause = true;
						slidePauseTimer = 0.0f;
						if(rightSlideFunction != string.Empty) {
							messageTarget.SendMessage(rightSlideFunction);
							disableGuiTarget.SendMessage("disableAll", 0.0f);
						}
					} else {
						slidePause = true;
						slidePauseTimer = 0.0f;
						if(leftSlideFunction != string.Empty) {
							messageTarget.SendMessage(leftSlideFunction);	
							disableGuiTarget.SendMessage("disableAll", 0.0f);
						}
					}
				}
				float verDot = Vector2.Dot(deltaPosAdd.normalized, verVec);
				if(Mathf.Abs(verDot) > verThreshold) {
					if(verDot > 0) {
						slidePause = true;
						slidePauseTimer = 0.0f;
						if(upSlideFunction != string.Empty) {
							messageTarget.SendMessage(upSlideFunction);
							disableGuiTarget.SendMessage("disableAll", 0.0f);
						}
					} else {
						slidePause = true;
						slidePauseTimer = 0.0f;
						if(downSlideFunction != string.Empty) {
							messageTarget.SendMessage(downSlideFunction);
							disableGuiTarget.SendMessage("disableAll", 0.0f);
						}
					}
				}
			}
			lastTouchPos = touchPos;
			touchReleased = false;
		} else {
			if(touchReleased) {
				deltaPosAdd = Vector2.zero;
			}
		}
		// This is set true at the end of every call, so the first frame without a touch always
		// clears the accumulated delta.
		touchReleased = true;
		
		// On players other than iPhone, the mouse position replaces the stored touch position
		// every frame.
		if(Application.platform != RuntimePlatform.IPhonePlayer) {
			lastTouchPos = Input.mousePosition; 
		}
	}
}
