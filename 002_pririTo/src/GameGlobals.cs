/*
 * Holds game-wide state: the current GameStatus and three separate pause flags. gamePause raises
 * pauseOnEvent or pauseOffEvent, masterPause is set while the quit alert is open, and movePause is
 * a plain flag. The static actions let any code subscribe to start, end and pause without a
 * reference to the singleton.
 */
using UnityEngine;
using System;
using pririTo;
using Prime31;

public class GameGlobals : Singleton<GameGlobals>
{
	public enum GameStatus{ NONE , MAINMENU , RUNNING , OPTIONS , ACHIEVEMENTS , SHOP , COMPETITION , SCORESCREEN };
	
	private bool gamePause = false;
	
	private bool movePause = false;
	
	private int progressLevel = 0;
	
	// public event delegates
	public static Action gameStartEvent;
	public static Action gameEndEvent;
	public static Action gameEndByUserEvent;
	public static Action pauseOnEvent;
	public static Action pauseOffEvent;
	
	
	/// <summary>
	/// Set when the Escape key opens the quit alert, and cleared by either alert callback.
	/// </summary>
	private bool masterPause = false;
	
	private GameStatus gameStatus = GameStatus.NONE;
	
	void OnEnable()
	{
		// Listen to all system events so we can handle popups easily
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
		// Subscribed only while enabled, so a disabled object gets no alert callbacks.
		EtceteraAndroidManager.alertCancelledEvent += alertCancelled;
	}
	
	void OnDisable()
	{
		// Remove all the event handlers
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelled;
	}
	
	void Awake()
	{
		Init();
	}
	
	public override void Init()
	{
		DiagnosticManager.AwakeBegin(this) ;
		// Awake and an outside caller may both reach Init; the flag makes the body run only once.
		if ( initialized )
			return ;
		initialized = true ;
		DiagnosticManager.AwakeEnd(this) ;
	}
	
	public void fireGameStartEvent()
	{
		// The null check skips the call when nothing has subscribed.
		if( gameStartEvent != null ) 
		{
			gameStartEvent();	
		}
	}
	
	public void fireGameEndEvent()
	{
		if( gameEndEvent != null ) 
		{
			gameEndEvent();	
		}
	}
	
	public void fireGameEndByUserEvent()
	{
		if( gameEndByUserEvent != null ) 
		{
			gameEndByUserEvent();	
		}
	}
	
	void Update()
	{
		// On Android the back button is reported as Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			masterGamePauseOn();
			EtceteraAndroid.showAlert( 	langManager.instance.getText("button","quitAlart","title"),
										langManager.instance.getText("button","quitAlart","msg"),
										langManager.instance.getText("button","quitAlart","button1"),
										langManager.instance.getText("button","quitAlart","button2"));
		}
	}
	
	// Event Handling System Alerts
	private void alertButtonClicked( string Action )
	{
		masterGamePauseOff();
		
		// The clicked button is recognized by its localized text, so the comparison uses the same
		// lookup that built the alert.
		if( Action == langManager.instance.getText("button","quitAlart","button1") ) 
		{
			Application.Quit();
		}
	}
	
	private void alertCancelled()
	{
		masterGamePauseOff();
	}
	
	
	public GameStatus getGameStatus()
	{
		return gameStatus;	
	}
	
	public void setGameStatus( GameStatus gStatus )
	{
		gameStatus = gStatus;
	}
	
	public bool isGamePause()
	{
		return gamePause;
	}
	
	public bool isMasterGamePause()
	{
		return masterPause;
	}
	
	public void gamePauseOn()
	{
		gamePause = true;
		
		if( pauseOnEvent != null ) 
		{
			pauseOnEvent();	
		}
	}
	
	public void gamePauseOff()
	{
		gamePause = false;
		
		if( pauseOffEvent != null ) 
		{
			pauseOffEvent();	
		}
	}
	
	public void masterGamePauseOn()
	{
	   	masterPause = true;	
	}
	
	public void masterGamePauseOff()
	{
	   	masterPause = false;	
	}
	
	public bool isMovePause()
	{
		return movePause;
	}
	
	public void movePauseOn()
	{
		movePause = true;	
	}
	
	public void movePauseOff()
	{
		movePause = false;	
	}

	public void endPause(){
		
		gamePauseOff();
	}
}
