using UnityEngine;

/// <summary>
/// Holds the game's shared state: the main and pop-up screen managers, the match state, the shop's
/// stadium values and the settings slider. It raises the match's pause, resume, rematch and give-up
/// events and buys coin packs.
/// </summary>
public class GameManager : MonoBehaviour {

	public enum playMode {
		single,
		casualGame
	}

	public enum gameState {
		None,
		Pause,
		Resume,
		Reamatch,
		GiveUp
	}

	public static GameManager instance;

	public ScreenManager _mainScreenManager;
	public ScreenManager _popUpScreenManager;
	public GameObject _gPlayerPaddle;
	public GameObject scrollCam;

	public int checksceneloaded2;
	public int stadiumActiveValue;
	public int shopStadium2CoinReq;

	public float _sliderSpeedvalue;
	public float SliderValue;
	public float mfSliderPos;

	public string _sCallingPopUpScreen = string.Empty;
	public playMode playModeType = playMode.single;
	public gameState gameStateType = gameState.None;

	// Coins of each pack, by the index InAppCalling gets.
	int[] miCoinPacks = { 0, 2000, 5000, 12000, 25000, 75000, 60000 };

	void Awake()
	{
		instance = this;
	}

	public void setGameState(gameState state)
	{
		gameStateType = state;
	}

	public void gameModeState(gameState state)
	{
		gameStateType = state;
		switch (state)
		{
			case gameState.Pause:
				EventManager.GamePauseTrigger();
				break;
			case gameState.Resume:
				EventManager.GameResumeTrigger();
				break;
			case gameState.Reamatch:
				EventManager.GameRematchTrigger();
				break;
			case gameState.GiveUp:
				EventManager.GameGiveUpTrigger();
				break;
		}
	}

	/// <summary>
	/// The main manager takes input again (a result pop-up may have taken it), gets userdata and
	/// loads screen.
	/// </summary>
	public void loadScreenMainScreenManager(string screen, string userdata)
	{
		_mainScreenManager.EnableInput();
		_mainScreenManager.userdata = userdata;
		_mainScreenManager.LoadScreen(screen);
	}

	public void loadScreenPopUpScreenManager()
	{
		_popUpScreenManager.LoadScreen(_sCallingPopUpScreen);
	}

	/// <summary>
	/// Asks the phone services to buy coin pack index (1 to 6).
	/// </summary>
	public void InAppCalling(int index)
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, index.ToString(), InAppCallBack);
	}

	/// <summary>
	/// A paid pack adds its coins, saves them and removes the ads; any other answer changes nothing.
	/// </summary>
	void InAppCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		int index;
		if (result != "true" || !int.TryParse(requestedID, out index) || index < 1 || index >= miCoinPacks.Length)
		{
			return;
		}
		playerScript.instance.TotalCoin += miCoinPacks[index];
		playerScript.instance.savingCoinValue();
		DataSaveDevice.instance.saveIntDataInDevice("isADSRemoved", 1);
		if (BuyMoreCoinScreenGUIItemManager.instance != null)
		{
			BuyMoreCoinScreenGUIItemManager.instance.disableRemoveAdsText();
		}
	}
}
