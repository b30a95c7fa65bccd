/*
 * Holds one achievement's state. The counter and the target live in properties whose setters
 * recompute difValue, percentComplete and countLeft.
 */
using UnityEngine;

public class cAchievement
{
	public string identifier;
	public string title;
	public string description;
	public bool active;
    public bool allowCompletionIfNotActive;
	public bool completed;
    public bool resetOnStart;
	
	public string imageId;
	
	public Texture2D image;
	
	public int difValue;
	public string countLeft;
	public float percentComplete;
    public bool modified;
    
	private int _curValue;
    /// <summary>
    /// Clamps to endValue and sets modified on every write. For example, with endValue 5, setting 7
    /// stores 5, giving difValue 0, percentComplete 100 and countLeft "5 / 5".
    /// </summary>
    public int curValue
    {
        get {return _curValue; }
        set 
        {
            _curValue = value;
            
            if(_curValue > _endValue)
            {
                _curValue = _endValue;
            }
            
            modified = true;
            
            updateValues();
        }
    }
    /// <summary>
    /// Setting the target neither clamps an existing counter nor sets modified.
    /// </summary>
    private int _endValue;
    public int endValue
    {
        get { return _endValue; }
        set 
        {
            _endValue = value;
            
            updateValues();
        }
    }
    
    void updateValues()
    {
        difValue = _endValue - _curValue;
		percentComplete = (float)_curValue / (float)_endValue * 100.0f;
        
        if(Mathf.Approximately(percentComplete, 100.0f))
        {
            percentComplete = 100.0f;
        }
		
		countLeft = _curValue.ToString() + " / " + _endValue.ToString();
    }
    
    public bool checkOnLevelEnd;
    public bool condition;
	
	public bool visualized;
	
	public AwardManager.Award award;
	public bool allowed = true;
    public bool save = true;
    public bool doSound = true;
    public int levelIndex = -1;
}
