/*
 * Shows a match-point screen that blocks main-screen input, waits _fDelayTime seconds after its
 * entry animation, then plays its exit animation. When the exit finishes, input comes back, the
 * main manager group is made active again, ball generation runs and the object destroys itself.
 */
using UnityEngine;
using System;

public class MatchPointGUIItemsManager : GUIItemsManager {

	private GUIItemsManager _manager;
	public float _fDelayTime;
	
	private bool mbTimerRunning;
	private float elapsedTime;

	void Awake()
	{
		SoundManager1.instance._MainScreenManager.DisableInput();
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		SoundManager1.instance._BDisable = false;
	}
	void Start()
	{
		Init();
	}
	public override void OnSelectedEvent(GUIItem item) 
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
		{
		
		}
	}
	public override void OnEntryAnimationCompleted()
	{
		// The countdown starts only here, so the delay runs from the moment the screen is fully
		// shown.
		elapsedTime = 0f;
		mbTimerRunning = true;
	
	}
	public override void OnExitAnimationCompleted()
	{
		SoundManager1.instance._MainScreenManager.EnableInput();
		SoundManager1.instance._BDisable = true;
	}
	void Update()
	{
		if (mbTimerRunning)
		{		
			elapsedTime += Time.deltaTime;
			if (elapsedTime >=  _fDelayTime)
			{
				mbTimerRunning = false;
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
		// Disabling the component stops Update, so the elapsed time freezes while the game is
		// paused.
		this.enabled = false;
	}
	void Resume()
	{
		this.enabled = true;
	}
	void closeScreen()
	{
		_manager = this.GetComponent<MatchPointGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		
	}
	void managerExitCallBack()
	{
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new string[] {"mainManager"});
		ScoreManager.instance.ballgenerationHandler();
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		Destroy(gameObject);
	}
}
