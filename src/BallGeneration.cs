/*
 * Spawns the ball for each serve and decides who serves. Static counters track the serves: before
 * either score reaches 11 the player and the AI serve twice each in turn, and afterwards they
 * alternate single serves. A player ball goes to BatMovement and an AI ball to
 * AIController.aiServe. GiveUp and Rematch zero the counters.
 */
using UnityEngine;

public class BallGeneration : MonoBehaviour
{
    public Vector3 _vplayergenerationPos;
    public Vector3 _vaigenerationPos;
    Vector3 mVGenerationPos;
    public static int _iaiServeCount;
    public static int _iplayerServeCount;
    public static int _iserveChange;
    public GameObject ballPrefab;
    public static BallGeneration instance;
    public InputManager mInputManager;
    public BatMovement mBatMovement;
    public GameManager mGameManager;
    GameObject ball;
    GameObject ai;
    AIController mAIController;
    
    void Awake ()
    {
        instance = this;
        // The component starts disabled; its public methods can still be called.
        instance.enabled = false;
        EventManager.GiveUp += resetValue;
        EventManager.Rematch += resetValue;
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
    }

    public void playerBallGeneration ()
    {
        SoundManager.Instance.PlaySFX("BallGeneration");

        // Trace from zero: player (count 1), player (count 2, AI count reset), AI (1), AI (2,
        // player count reset), then the player again.
        if (ScoreManager.instance.ScorePlayer < 11 && ScoreManager.instance.ScoreAi < 11)
        {

        if (_iplayerServeCount < 2)
        {
            mVGenerationPos = _vplayergenerationPos;
            _iplayerServeCount++;
            ball = GenerateBall(ballPrefab);
            mBatMovement.AssignServeBall (ball);
            mBatMovement.setServePos(ball);
            if (_iplayerServeCount == 2)
            {
                _iaiServeCount = 0;
            }
        }
        else
        {
            mVGenerationPos = _vaigenerationPos;
            // Incremented before aiServe, so its parity picks this serve's drop target.
            _iaiServeCount++;
            ball = GenerateBall(ballPrefab);
            AIController.instance.aiServe(ball);
            AIController.instance.setaiservePosition(mVGenerationPos);
              
            if (_iaiServeCount == 2)
            {
                _iplayerServeCount = 0;
            }
        }

        }
        else
        {
            // Here the player serves only when the player count is 0. Arriving with a count of 2
            // from the paired phase goes straight to an AI serve, which resets it.
            if (_iplayerServeCount < 1)
            {
                mVGenerationPos = _vplayergenerationPos;
                _iplayerServeCount++;
                ball = GenerateBall(ballPrefab);
                mBatMovement.AssignServeBall (ball);
                mBatMovement.setServePos(ball);
                if (_iplayerServeCount == 1)
                {
                    _iaiServeCount = 0;
                }
            }
            else
            {
                mVGenerationPos = _vaigenerationPos;
                _iaiServeCount++;
                ball = GenerateBall(ballPrefab);
                AIController.instance.aiServe(ball);
                // _iaiServeCount is at least 1 after the increment, so every AI serve here resets
                // the player count.
                if (_iaiServeCount >= 1)
                {
                    _iplayerServeCount = 0;
                }
            }
        }

    }

    /// <summary>
    /// Spawns the ballPrefab field at mVGenerationPos, so callers set mVGenerationPos first. Init
    /// runs before the ball is handed out.
    /// </summary>
    GameObject GenerateBall (GameObject pGO)
    {
        GameObject lGO = Instantiate(ballPrefab, mVGenerationPos, Quaternion.identity);
        lGO.GetComponent<BallHandler> ().Init ();
        return lGO;
    }

    void OnDestroy() {
        EventManager.GiveUp -= resetValue;
        EventManager.Rematch -= resetValue;
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
    }

    void Pause() {
        this.enabled = false;
    }
    public void Resume() {
        this.enabled = true;
    }
    public GameObject getBall()
    {
        return ball;
    }

    /// <summary>
    /// The counters are static and outlive the match, so they are zeroed here for the next one.
    /// </summary>
    void resetValue () {
        _iplayerServeCount = 0;
        _iaiServeCount = 0;
        _iserveChange = 0;
    }
}
