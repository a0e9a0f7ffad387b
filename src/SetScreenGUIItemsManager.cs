/*
 * End-of-set screen. Start shows the winner's picture and plays the win or loss sound, and the end
 * of the entry animation hands control to the score pop-up group. Once the screen has settled, a
 * tap on TapButton runs the exit. After that, input returns, set scores reset, the main group
 * comes back, the winner is checked and the object is destroyed.
 */
using UnityEngine;

public class SetScreenGUIItemsManager : GUIItemsManager 
{	
	public GUIItemImage winnerImage;
	private GUIItemsManager _manager;
	void Awake(){
		SoundManager1.instance._MainScreenManager.DisableInput();
		SoundManager1.instance._BDisable=false;
	}
	void Start () 
	{
		Init ();
		// Winner id 0 is the player and 1 is the AI. Any other id keeps the prefab's texture and
		// plays no sound.
		if (ScoreManager.instance._SetWinnerID == 0) {
			winnerImage.GetComponent<GUITexture> ().texture = playerScript.instance._tPlayerImage;
			SoundManager.Instance.PlaySFX ("set win");
		} 
		else if (ScoreManager.instance._SetWinnerID == 1) {
			winnerImage.GetComponent<GUITexture> ().texture = AIController.instance.AIphoto;
			SoundManager.Instance.PlaySFX("Set loss");
		}
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "TapButton")
			{
				_manager = GetComponent<SetScreenGUIItemsManager>();
				_manager.onExitCompleteCallBack = managerExitCallBack;
				_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
			}
		}
	}
	private void managerExitCallBack()
	{
		ScoreManager.instance.getWinner ();
		Destroy(gameObject);	
	}
	public override void OnExitAnimationCompleted()
	{
		SoundManager1.instance._MainScreenManager.EnableInput();
		ScoreManager.instance.resetScoreSetCompleted();
		string[] _loadGUIItemGroup = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);
		SoundManager1.instance._BDisable=true;

	}
	public override void OnEntryAnimationCompleted()
	{
		string[] _loadGUIItemGroup = {"ScorePopManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);
	}
}
