/*
 * Timed popup that turns off input on the main screen manager while it is up and closes itself
 * _fDelayTime seconds after its entry animation ends. On close it switches the shared group back
 * to mainManager, asks ScoreManager to generate the next ball and destroys itself. Pause and
 * Resume events disable and re-enable the component, which stops and restarts the timer in Update.
 */
using UnityEngine;

public class DeuceScreenGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public float _fDelayTime;
	private bool mbTimerRunning;
	private float elapsedTime;
	
	void Awake() 
	{
		SoundManager1.instance._MainScreenManager.DisableInput();
		// Unsubscribed in managerExitCallBack before this object is destroyed, and in OnDestroy.
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		SoundManager1.instance._BDisable = false ;
	}
	void Start () 
	{
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		}
	}

	public override void OnEntryAnimationCompleted()
	{
	   elapsedTime = 0;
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
			// The >= test means a delay of zero closes on the first update after entry; the flag
			// is cleared first so closeScreen is requested only once.
			if (elapsedTime >= _fDelayTime)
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
		this.enabled = false ;
	}
	
	void Resume()
	{
	   this.enabled = true ;
	}
	void closeScreen()
	{
		_manager = gameObject.GetComponent<DeuceScreenGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;

	}

	void managerExitCallBack()
	{
		string[] scrnLoadArry = new string[1];
		scrnLoadArry[0] = "mainManager";
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(scrnLoadArry);
		ScoreManager.instance.ballgenerationHandler();
		
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;

		Destroy(this.gameObject);
		
	}
}
