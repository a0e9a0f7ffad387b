/*
 * Timed fault notice that subscribes to Pause and Resume in Start. It counts down _fDelayTime
 * seconds once the entry animation ends, then exits, switches back to the main group, starts ball
 * generation and destroys itself. It does not block or restore main-screen input.
 */
using UnityEngine;


public class faultScreenGUIItemsManager : GUIItemsManager 
{

	private GUIItemsManager _manager;
	public float _fDelayTime;
	private bool mbTimerRunning;
	private float elapsedTime;
	
	void Start () 
	{
		Init ();
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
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
				// The flag is cleared before closeScreen so later frames cannot start the exit a
				// second time.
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
			_manager = GetComponent<faultScreenGUIItemsManager>();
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
