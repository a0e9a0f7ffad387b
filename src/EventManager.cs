/*
 * Holds six parameterless game events in one static class. Each trigger raises its event only when
 * a handler is subscribed, so triggering with no listeners does nothing.
 */
using UnityEngine;

public static class EventManager {
	public delegate void GameEvent();

	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	public static event GameEvent Resume;
	public static event GameEvent Pause;
	public static event GameEvent Rematch;
	public static event GameEvent GiveUp;


	/// <summary>
	/// Handlers run in the order they subscribed. A handler that throws stops the ones after it.
	/// </summary>
	public static void GameStartTrigger() {    
		if (GameStart != null) {        
			GameStart();    
		}
	}

	public static void GameOverTrigger() {    
		if (GameOver != null) {
			GameOver();    
		}
	}    
	
	public static void GamePauseTrigger() {    
		if (Pause != null) {      
			Pause();    
		}
	}

	public static void GameResumeTrigger() {    
		if (Resume != null) {      
			Resume();    
		}  
	}    
	public static void GameRematchTrigger() {    
		if (Rematch != null) {      
			Rematch();    
		}  
	}    
	
	public static void GameGiveUpTrigger() {    
		if (GiveUp != null) {      
			GiveUp();
		}  
	}    
}
