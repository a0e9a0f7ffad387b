/*
 * Timed notice that blocks main-screen input from Awake, then closes itself _fDelayTime seconds
 * after its entry animation ends. Closing restores input, switches back to the main group, starts
 * ball generation and destroys its object. Pause and Resume disable and enable the component, so
 * the countdown stops while paused.
 */
using UnityEngine;

public class ServeChangeGUIItemsManager : GUIItemsManager 
{

	private GUIItemsManager _manager;
	public float _fDelayTime;
	private bool mbTimerRunning;
	private float elapsedTime;
	void Awake(){
		SoundManager1.instance._MainScreenManager.DisableInput();
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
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

	void Update(){
		if(mbTimerRunning)
		{
			elapsedTime+=Time.deltaTime;
			if(elapsedTime>=_fDelayTime)
			{
				mbTimerRunning=false;
				closeScreen();
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
		SoundManager1.instance._MainScreenManager.EnableInput();
		SoundManager1.instance._BDisable=true;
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
		_manager = GetComponent<ServeChangeGUIItemsManager>();
		// The callback is hooked before switching to Exiting so that the exit's completion can
		// reach managerExitCallBack.
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	private void managerExitCallBack()
	{
		string[] _loadGUIItemGroup = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);
		ScoreManager.instance.ballgenerationHandler();
		// These handlers are also removed in OnDestroy. Removing a handler that is no longer
		// attached leaves a C# event unchanged, so the second removal has no effect.
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		Destroy(gameObject);	
	}
}
