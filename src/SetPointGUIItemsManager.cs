/*
 * Timed pop-up with the same flow as the other delay screens. Input on the main screen stays
 * blocked from Awake until the exit animation completes, and a countdown that starts when the
 * entry animation ends closes the pop-up after _fDelayTime seconds.
 */
using UnityEngine;

public class SetPointGUIItemsManager : GUIItemsManager 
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
	public override void OnExitAnimationCompleted()
	{
		SoundManager1.instance._MainScreenManager.EnableInput();
		SoundManager1.instance._BDisable=true;
	}
	void Update(){
		if(mbTimerRunning)
		{
			// Time.deltaTime adds up only while the component is enabled, because Unity skips
			// Update on a disabled component and Pause sets enabled to false.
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
		_manager = GetComponent<SetPointGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	private void managerExitCallBack()
	{
		// Returning to the main group and starting ball generation happen before Destroy, which
		// only takes effect at the end of the frame.
		string[] _loadGUIItemGroup = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);
		ScoreManager.instance.ballgenerationHandler();
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		Destroy(gameObject);	
	}
}
