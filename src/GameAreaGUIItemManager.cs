/*
 * In-match HUD manager. On Awake it shows the top banner, copies set and point counts from
 * ScoreManager into the four labels, shows the player image and the portrait of the AI whose name
 * matches currentAiName, and starts the crowd music. When the entry animation ends it acts on
 * GameManager's gameStateType, which earlier screens set, and positions the paddle. The pause
 * button or Escape open the pause screen, and Space reloads the match through the loading screen.
 */
using UnityEngine;

public class GameAreaGUIItemManager : GUIItemsManager {

    public GameObject staminacameraPrefab;
    public GUIText playerSet;
    public GUIText aiSet;
    public GUIText playerScore;
    public GUIText aiScore;
    public GUIItemImage PlayerImage, AiImage;
    public GameObject PullBackTextObj;
	public GameObject swingForwardTextObj;
    public static GameAreaGUIItemManager instance;
    /// <summary>
    /// The constructor sets the static instance, so it points at the most recently constructed
    /// object of this class.
    /// </summary>
    private GameAreaGUIItemManager() { instance = this; }

    // Use this for initialization
    void Awake()
    {

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);

		playerSet.text = ScoreManager.instance.PlayerWinCount.ToString ();
		playerScore.text = ScoreManager.instance.ScorePlayer.ToString ();
		aiSet.text = ScoreManager.instance.AiWinCount.ToString ();
		aiScore.text = ScoreManager.instance.ScoreAi.ToString ();

        PlayerImage.GetComponent<GUITexture>().texture = playerScript.instance._tPlayerImage;
        // Every AI entry is checked: if several share currentAiName the last match's picture wins,
        // and if none match the image keeps its current texture.
        for (int i = 0; i < AIManager.instance.AI.Length; i++)
        {
            if (AIManager.instance.currentAiName.Equals(AIManager.instance.AI[i].AIname))
            {
                AiImage.GetComponent<GUITexture>().texture = AIManager.instance.AI[i].AIpic;
            }
        }
        SoundManager.Instance.PlayBGMusic("gameplay bg crowd");
    }
    
    void Start()
    {	
        Init();
    }

    public override void OnSelectedEvent(GUIItem item)
    {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if (item.name == "PauseButtonGame" ) {		
				_screenManager.LoadScreen ("PauseScreenGamePlay");
				GameManager.instance.gameModeState (GameManager.gameState.Pause);
			} 
		}
    }

    /// <summary>
    /// Only 0 hides and 1 shows the pull-back text; any other value, or a missing object, leaves it
    /// unchanged.
    /// </summary>
    public void setOnOffPullBackObj(int i)
    {
        if (i == 0 && PullBackTextObj != null)
        {
            PullBackTextObj.SetActive(false);

        }
        else if (i == 1 && PullBackTextObj != null)
        {
            PullBackTextObj.SetActive(true);
        }
    }

    public void changeText(string textContent)
    {
        if (PullBackTextObj != null)
        {
            PullBackTextObj.GetComponent<GUIText>().text = textContent;            
        }

    }


    public override void OnEntryAnimationCompleted()
    {
        actOnGameState();
        playerScript.instance.setPaddlePos(1);
    }

    void actOnGameState()
    {
        TextManager textManager = gameObject.GetComponent("TextManager") as TextManager;
        // None starts player ball generation, Pause reopens the pause screen, Reamatch shows the
        // lose screen and starts ball generation, Resume resumes play, and GiveUp does nothing;
        // every case then refreshes the score text.
        switch (GameManager.instance.gameStateType)
		{
			case GameManager.gameState.None :
			BallGeneration.instance.playerBallGeneration();
			textManager.isExhibitionText = true;
			break;
			case GameManager.gameState.Pause :
				_screenManager.LoadScreen ("PauseScreenGamePlay"); 
				GameManager.instance.gameModeState (GameManager.gameState.Pause);
				break;
			case GameManager.gameState.Reamatch :
				_screenManager.LoadScreen ("LoseScreen");
				BallGeneration.instance.playerBallGeneration();
				textManager.isExhibitionText = true;
				break;
			case GameManager.gameState.Resume :
				GameManager.instance.gameModeState (GameManager.gameState.Resume); 
				textManager.isExhibitionText = true;
				break;
			case GameManager.gameState.GiveUp :

				break;
		}
		TextManager.instance.scoreUpdation ();
    }

    public override void OnExitAnimationCompleted()
    {
    }

    public override void checkUserButtonInput()
    {
		if (Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            _screenManager.LoadScreen("PauseScreenGamePlay");
		    GameManager.instance.gameModeState(GameManager.gameState.Pause);
        }
		else if (Input.GetKeyDown(KeyCode.Space) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            _screenManager.userdata = "GameAreaScreen";
			GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
            _screenManager.LoadScreen("LoadingEvlatecScreen");
            _screenManager.RemoveAllPersistantGameObjects();
        }
    }
	/// <summary>
	/// Refreshes only the point labels from ScoreManager; the set counts stay as Awake wrote them.
	/// </summary>
	public void resetPreviousScoreUpdation()
	{
		playerScore.text = ScoreManager.instance.ScorePlayer.ToString ();
		aiScore.text = ScoreManager.instance.ScoreAi.ToString ();
	}
}
