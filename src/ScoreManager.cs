using UnityEngine;

/// <summary>
/// Keeps the points and sets of the match, opens the pop-up that follows each point and starts the
/// next serve. A set goes to the first to 11 with 2 ahead; the match to the first to win more than
/// half of the challenger's sets.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public int ScorePlayer;
    public int ScoreAi;
    public int PlayerWinCount;
    public int AiWinCount;
    public int _SetWinnerID;                // 0 the player, 1 the opponent
    public float _fAdvantageDelay = 2f;     // the advantage pop-up has no close: the next serve comes after this

    public static ScoreManager instance;

    bool mbAdvantageWait;
    float mfAdvantageTime;

    void Awake() {
        instance = this;
        EventManager.Rematch += resetScore;
        EventManager.GiveUp += resetScore;
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
    }

    void OnDestroy() {
        EventManager.Rematch -= resetScore;
        EventManager.GiveUp -= resetScore;
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
    }

    /// <summary>BallHandler's word at the end of each point: who won it and whether it was a fault.</summary>
    public void updateScore(BallHandler.scoreEnum winner, bool fault) {
        if (winner == BallHandler.scoreEnum.scorePlayer) {
            ScorePlayer++;
        }
        else {
            ScoreAi++;
        }
        if (GameAreaGUIItemManager.instance != null) {
            GameAreaGUIItemManager.instance.resetPreviousScoreUpdation();
        }
        if (AIController.instance != null) {
            AIController.instance.calculateRemainingPointStamina();
            AIController.instance.resetaiPosition();
        }

        int lead = ScorePlayer - ScoreAi;
        int high = Mathf.Max(ScorePlayer, ScoreAi);
        bool playerLeads = lead > 0;
        if (high >= 11 && Mathf.Abs(lead) >= 2) {
            if (playerLeads) {
                PlayerWinCount++;
                _SetWinnerID = 0;
            }
            else {
                AiWinCount++;
                _SetWinnerID = 1;
            }
            if (AIController.instance != null) {
                AIController.instance.calculateRemainingSetStamina();
            }
            loadPopUp("SetScreen");
        }
        else if (fault) {
            playSound(0);
            loadPopUp("FaultScreen");
        }
        else if (lead == 0 && high >= 10) {
            playSound(1);
            loadPopUp("DeuceScreen");
        }
        else if (ScorePlayer >= 10 && ScoreAi >= 10 && Mathf.Abs(lead) == 1) {
            loadPopUp("AdvantageScreen");
            AdvantagepopUpGUIItemsManager advantage = GameManager.instance._popUpScreenManager.mcurGUIItemsManager as AdvantagepopUpGUIItemsManager;
            if (advantage != null) {
                advantage.Name = playerLeads ? playerScript.instance._sPlayerName : AIManager.instance.currentAiName;
            }
            mfAdvantageTime = 0;
            mbAdvantageWait = true;
        }
        else if (high >= 10 && lead != 0) {
            int leaderSets = playerLeads ? PlayerWinCount : AiWinCount;
            if (leaderSets + 1 >= setsToWin()) {
                playSound(3);
                loadPopUp("MatchPointScreen");
            }
            else {
                playSound(2);
                loadPopUp("SetPointScreen");
            }
        }
        else if (nextServeIsPlayer() != lastServeWasPlayer()) {
            playSound(4);
            loadPopUp("ServeChangeScreen");
        }
        else {
            loadPopUp("ScorePopUpScreen");
        }
    }

    void Update() {
        if (mbAdvantageWait) {
            mfAdvantageTime += Time.deltaTime;
            if (mfAdvantageTime >= _fAdvantageDelay) {
                mbAdvantageWait = false;
                ballgenerationHandler();
            }
        }
    }

    void loadPopUp(string screenName) {
        GameManager.instance._popUpScreenManager.LoadScreen(screenName);
    }

    void playSound(int i) {
        if (SoundManager1.instance == null) {
            return;
        }
        switch (i) {
            case 0: SoundManager1.instance.faultEvent(); break;
            case 1: SoundManager1.instance.DeuceEvent(); break;
            case 2: SoundManager1.instance.setPointSoundEvent(); break;
            case 3: SoundManager1.instance.matchPointSoundEvent(); break;
            case 4: SoundManager1.instance.serveChangeSoundEvent(); break;
        }
    }

    /// <summary>More than half of the selected challenger's sets.</summary>
    int setsToWin() {
        int sets = 1;
        if (ChallengerStatus.instance != null && ChallengerStatus.instance.challengerData != null
            && ChallengerStatus.instance._iselectedChallengerIndex < ChallengerStatus.instance.challengerData.Length) {
            sets = ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex]._iSetValue;
        }
        return Mathf.Max(1, sets) / 2 + 1;
    }

    /// <summary>Who BallGeneration.playerBallGeneration will serve for next, read from its counters.</summary>
    bool nextServeIsPlayer() {
        if (ScorePlayer < 11 && ScoreAi < 11) {
            return BallGeneration._iplayerServeCount < 2;
        }
        return BallGeneration._iplayerServeCount < 1;
    }

    /// <summary>Who served the point just played: the player's serve leaves its count at 1, or at 2 with the opponent's cleared.</summary>
    bool lastServeWasPlayer() {
        return BallGeneration._iplayerServeCount == 1 || (BallGeneration._iplayerServeCount == 2 && BallGeneration._iaiServeCount == 0);
    }

    /// <summary>The next serve; the pop-ups call it as they close. Before the player's serve the opponent moves to receive.</summary>
    public void ballgenerationHandler() {
        mbAdvantageWait = false;
        if (nextServeIsPlayer() && AIController.instance != null) {
            AIController.instance.setaiPositionplayerServe();
        }
        BallGeneration.instance.playerBallGeneration();
    }

    /// <summary>After the set screen: points back to 0 for the next set, the texts refreshed.</summary>
    public void resetScoreSetCompleted() {
        ScorePlayer = 0;
        ScoreAi = 0;
        refreshTexts();
    }

    /// <summary>After the set screen: the win or lose screen when the match is decided, else the next set's first serve.</summary>
    public void getWinner() {
        int need = setsToWin();
        if (PlayerWinCount >= need || AiWinCount >= need) {
            bool playerWon = PlayerWinCount >= need;
            if (SoundManager1.instance != null) {
                if (playerWon) SoundManager1.instance.gameWinSoundEvent();
                else SoundManager1.instance.gameLostSoundEvent();
            }
            loadPopUp(playerWon ? "WinScreen" : "LoseScreen");
            EventManager.GameOverTrigger();
        }
        else {
            resetScoreSetCompleted();
            ballgenerationHandler();
        }
    }

    void refreshTexts() {
        if (GameAreaGUIItemManager.instance != null) {
            GameAreaGUIItemManager.instance.resetPreviousScoreUpdation();
            GameAreaGUIItemManager.instance.playerSet.text = PlayerWinCount.ToString();
            GameAreaGUIItemManager.instance.aiSet.text = AiWinCount.ToString();
        }
    }

    void resetScore() {
        ScorePlayer = 0;
        ScoreAi = 0;
        PlayerWinCount = 0;
        AiWinCount = 0;
        mbAdvantageWait = false;
        refreshTexts();
    }

    void Pause() {
        enabled = false;
    }

    void Resume() {
        enabled = true;
    }
}
