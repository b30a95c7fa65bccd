/*
 * Shows and animates one of two images on the score screen, the high score image when score beats
 * hiScore. setScore and setHighScore must be called before Init, which picks the image, makes it
 * transparent and then allows the animation. If startHighscoreAnim runs before Init, it only sets
 * a flag, and Init starts the animation itself.
 */
using UnityEngine;
using System.Collections;

public class scoreChooseHiScoreImg : MonoBehaviour {

	private int score;
	private int hiScore;
	
	public UITexture highScoreHedgy;
	public UITexture hedgy;
	
	public UILabel newHighScoreLabel;
	
	private GameObject currentAnimObject;
	private UIWidget currentAnimWidget;
	
	private float duration;
	private Vector3 scaleTo1;
	
	private bool animAllowed;
	private bool animTriggered;
	
	private void Awake()
	{
	    highScoreHedgy.enabled = false;
	    hedgy.enabled = false;
	
	    animAllowed = false;
	    animTriggered = false;
	}
	
	public void setScore(int score)
	{
	    this.score = score;
	}
	
	public void setHighScore(int hiScore)
	{
	    this.hiScore = hiScore;
	}
	
	public IEnumerator startHighscoreAnim()
	{
	    if (animAllowed)
	    {
	        if (enabled)
	            TweenScale.Begin(currentAnimObject, duration, scaleTo1).method = UITweener.Method.EaseInOut;
	        // Alpha jumps to 1 at once; only the scale is tweened, and only while this component
	        // is enabled.
	        currentAnimWidget.color = new Color(currentAnimWidget.color.r,currentAnimWidget.color.g,currentAnimWidget.color.b,1f);
	        
	        yield return new WaitForSeconds(0.25f);
	        gameObject.SendMessage("playSound", "yeah");
	        
	        yield return new WaitForSeconds(0.2f);
	        // A score equal to the high score does not count as a new one.
	        if ( score > hiScore )
	            newHighScoreLabel.enabled = true;
	    }
	    else
	    {
	        animTriggered = true;
	    }
	}
	
	public void Init()
	{
	    if ( score > hiScore ) {
	        highScoreHedgy.enabled = true;
	        currentAnimObject = highScoreHedgy.gameObject;
	    } else {
	        hedgy.enabled = true;
	        currentAnimObject = hedgy.gameObject;
	    }
	    
	    scaleTo1 = new Vector3(70,94,1);
	    
	    currentAnimWidget = currentAnimObject.GetComponent<UIWidget>();
	    currentAnimWidget.color = new Color(currentAnimWidget.color.r,currentAnimWidget.color.g,currentAnimWidget.color.b,0);
	    
	    duration = 0.3f;
	    
	    animAllowed = true;
	    if (animTriggered)
	    {
	        StartCoroutine(startHighscoreAnim());
	    }
	}
}
