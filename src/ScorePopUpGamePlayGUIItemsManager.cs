/*
 * Shows the player and AI scores in a timed pop-up. Awake blocks input on the main screen and
 * fills the two texts, and the end of the entry animation starts a timer. When the timer reaches
 * _fDelayTime the manager exits, restores input, reactivates the main group, starts ball
 * generation and destroys itself. Pausing disables the component, which stops Update and so
 * freezes the timer.
 */
using UnityEngine;

public class ScorePopUpGamePlayGUIItemsManager : GUIItemsManager 
{

	public GUIItemText scoreServer;
	public GUIItemText scoreReciver;
	private GUIItemsManager _manager;
	public float _fDelayTime;
	private bool mbTimerRunning;
	private float elapsedTime;
	void Awake(){
		SoundManager1.instance._MainScreenManager.DisableInput();
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		scoreServer.GetComponent<GUIText>().text=ScoreManager.instance.ScorePlayer.ToString();
		scoreReciver.GetComponent<GUIText>().text=ScoreManager.instance.ScoreAi.ToString();
		SoundManager1.instance._BDisable=false;
	}
	void Start () 
	{
		Init ();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		elapsedTime=0.0f;
		mbTimerRunning=true;
	}
	public override void OnExitAnimationCompleted()
	{
		SoundManager1.instance._MainScreenManager.EnableInput();
		SoundManager1.instance._BDisable=true;
	}
	void Update(){
		if(mbTimerRunning)
		{
			// Time counts only while the component is enabled. With a 2 s delay paused at 1.5 s,
			// 0.5 s still remain after Resume.
			elapsedTime+=Time.deltaTime;
			if(elapsedTime>=_fDelayTime)
			{
				mbTimerRunning=false;
				closeScreen();
			}
		}
	}

	void OnDestroy()
	{
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
	}

	void Pause()
	{
		this.enabled = false;
	}
	
	void Resume()
	{
		this.enabled = true;
	}

	private void closeScreen()
	{
		_manager = GetComponent<ScorePopUpGamePlayGUIItemsManager>();
		// The callback is set before the state changes to Exiting, so it is in place when the exit
		// finishes.
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	private void managerExitCallBack()
	{
		string[] _loadGUIItemGroup = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);
		ScoreManager.instance.ballgenerationHandler();
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		Destroy(gameObject);	
	}
}
