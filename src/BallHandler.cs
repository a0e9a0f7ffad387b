using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ball in play: follows its bounces, ends the point by the rules, curves spin shots, and after
/// each player shot sends the opponent to where it can meet the ball. The player's half is z &lt; 0.
/// </summary>
public class BallHandler : MonoBehaviour {

    public enum serveOnOff { serveOn, serveOff, playerservestart }
    public enum scoreEnum { scorePlayer, scoreAI }

    public serveOnOff serveOnOffCheck;
    public scoreEnum senderPlayer;          // who hit last

    public float directionCorrection;       // set by BatMovement just after the player's shot
    public bool playerdirectionCorrectStatus;
    public bool aiswing;                     // the opponent's spin shot, set by AIController
    public float AicurrntXpos;
    public float DropXpos;
    public bool reflectionflag;              // bounced on the table since the last hit

    public float _fBallRadius = 0.02f;
    public float _fTableHalfWidth = 0.7625f;
    public float _fTableHalfLength = 1.37f;
    public float _fSwingCurveFactor = 0.1f;  // sideways acceleration per unit of the player's swingValue
    public float _fCorrectionWait = 0.1f;    // longest wait for BatMovement's correction after a rally shot
    public float _fMaxFlightTime = 10f;      // a ball that has not ended the point by then counts as down

    public static BallHandler instance;

    Rigidbody mRigidbody;
    int miBounceCount;                       // table bounces since the last hit
    bool mbHitPending, mbPointOver;
    float mfFlightTime;                      // unpaused time since the last hit
    float mfPlayerCurve;                     // sideways acceleration of the player's shot
    float mfSwingX0, mfSwingTime, mfSwingFactor, mfSwingTimeTotal = 1f;
    Vector3 mVServePos;
    Vector3 mVPausedVelocity;
    bool mbPaused, mbPausedKinematic;

    public bool setreflectionflag {
        set { reflectionflag = value; }
        get { return reflectionflag; }
    }

    void Awake() {
        instance = this;
        mRigidbody = GetComponent<Rigidbody>();
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.GiveUp += Remove;
        EventManager.Rematch += Remove;
    }

    void OnDestroy() {
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.GiveUp -= Remove;
        EventManager.Rematch -= Remove;
    }

    /// <summary>The new ball waits at its serve position for BatMovement's toss or the opponent's serve.</summary>
    public void Init() {
        instance = this;
        mRigidbody = GetComponent<Rigidbody>();
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.isKinematic = true;
        mRigidbody.useGravity = false;
        serveOnOffCheck = serveOnOff.playerservestart;
        mVServePos = transform.position;
        miBounceCount = 0;
        mbHitPending = false;
        mbPointOver = false;
        reflectionflag = false;
        aiswing = false;
        playerdirectionCorrectStatus = false;
    }

    public void serveFind(serveOnOff s) {
        serveOnOffCheck = s;
    }

    /// <summary>Every hit (serve, return, rally shot of either side) names its hitter here.</summary>
    public void scoreFind(scoreEnum e) {
        senderPlayer = e;
        miBounceCount = 0;
        reflectionflag = false;
        mfFlightTime = 0;
        mfPlayerCurve = 0;
        mfSwingTime = -1;
        if (e == scoreEnum.scorePlayer) {
            aiswing = false;
        }
        // The hitter sets the new velocity after this call: the shot is read on the next step.
        mbHitPending = true;
    }

    void FixedUpdate() {
        if (mbPointOver || serveOnOffCheck == serveOnOff.playerservestart) {
            return;
        }
        float dt = Time.fixedDeltaTime;
        mfFlightTime += dt;
        if (mbHitPending) {
            if (senderPlayer == scoreEnum.scoreAI) {
                mbHitPending = false;
                if (aiswing) {
                    startAiSwing();
                }
            }
            else if (serveOnOffCheck == serveOnOff.serveOn) {
                mbHitPending = false;
                sendAiToBall(true);
            }
            else if (playerdirectionCorrectStatus || mfFlightTime >= _fCorrectionWait) {
                mbHitPending = false;
                if (playerdirectionCorrectStatus) {
                    Vector3 v = mRigidbody.velocity;
                    v.x += directionCorrection;
                    mRigidbody.velocity = v;
                }
                if (BatMovement.instance != null) {
                    mfPlayerCurve = float.IsNaN(BatMovement.instance.swingValue) ? 0f : BatMovement.instance.swingValue * _fSwingCurveFactor;
                }
                sendAiToBall(false);
            }
        }
        if (miBounceCount == 0) {
            Vector3 v = mRigidbody.velocity;
            if (mfSwingTime >= 0 && aiswing) {
                // Straight to DropXpos plus a sideways bulge (mfSwingFactor * sin² of the flight) that is
                // back to 0, and to the straight speed, on landing.
                mfSwingTime += dt;
                float tau = Mathf.Clamp01(mfSwingTime / mfSwingTimeTotal);
                v.x = (DropXpos - mfSwingX0) / mfSwingTimeTotal + mfSwingFactor * Mathf.PI / mfSwingTimeTotal * Mathf.Sin(2f * Mathf.PI * tau);
                mRigidbody.velocity = v;
            }
            else if (mfPlayerCurve != 0) {
                v.x += mfPlayerCurve * dt;
                mRigidbody.velocity = v;
            }
        }
        if (transform.position.y < -5f || mfFlightTime > _fMaxFlightTime) {
            ballDown();
        }
    }

    /// <summary>Picks the opponent's swing by getswingArray()'s weights and times the curve to the landing.</summary>
    void startAiSwing() {
        float[] factors = AIController.instance.getswingfact();
        float[] weights = AIController.instance.getswingArray();
        mfSwingFactor = 0;
        if (factors != null && factors.Length > 0) {
            float sum = 0;
            for (int i = 0; i < factors.Length; i++) {
                sum += (weights != null && i < weights.Length) ? weights[i] : 1f;
            }
            float r = Random.value * sum;
            int pick = factors.Length - 1;
            for (int i = 0; i < factors.Length; i++) {
                float w = (weights != null && i < weights.Length) ? weights[i] : 1f;
                if (r < w) { pick = i; break; }
                r -= w;
            }
            mfSwingFactor = factors[pick];
        }
        Vector3 v = mRigidbody.velocity;
        float g = -Physics.gravity.y;
        float h = transform.position.y - _fBallRadius;
        mfSwingTimeTotal = Mathf.Max(0.05f, (v.y + Mathf.Sqrt(Mathf.Max(0f, v.y * v.y + 2f * g * h))) / g);
        mfSwingX0 = transform.position.x;
        mfSwingTime = 0;
    }

    /// <summary>
    /// Steps the ball's flight ahead (gravity, the player's curve, the table's bounce) to where it lands on
    /// the opponent's half and the points of the arc after that bounce where the opponent can meet it.
    /// </summary>
    void sendAiToBall(bool serve) {
        AIController ai = AIController.instance;
        if (ai == null) {
            return;
        }
        ai.selectedhitPos.Clear();
        ai.selectedhitTime.Clear();
        float dt = Time.fixedDeltaTime;
        float bounciness = tableBounciness();
        float curve = mfPlayerCurve;
        Vector3 p = transform.position;
        Vector3 v = mRigidbody.velocity;
        Vector3 drop = Vector3.zero;
        bool landed = false;
        int ownBounces = serve ? 1 : 0;            // a serve first bounces on the server's own half
        List<Vector3> arcPos = new List<Vector3>();
        List<float> arcTime = new List<float>();
        for (float t = dt; t < 4f; t += dt) {
            v.x += curve * dt;
            v += Physics.gravity * dt;
            p += v * dt;
            bool overTable = Mathf.Abs(p.x) <= _fTableHalfWidth + _fBallRadius && Mathf.Abs(p.z) <= _fTableHalfLength + _fBallRadius;
            if (!landed) {
                if (p.y - _fBallRadius <= 0f) {
                    if (!overTable || (p.z <= 0f && ownBounces == 0)) {
                        return;                      // out, or on the hitter's own half: nothing to meet
                    }
                    p.y = _fBallRadius;
                    v.y = -v.y * bounciness;
                    if (p.z <= 0f) {
                        ownBounces--;
                        continue;
                    }
                    landed = true;
                    drop = new Vector3(p.x, 0f, p.z);
                    curve = 0;
                }
            }
            else {
                if (p.y - _fBallRadius <= 0f) {
                    break;
                }
                arcPos.Add(p);
                arcTime.Add(t);
            }
        }
        int count = ai.shotSelctionProbability == null ? 0 : ai.shotSelctionProbability.Length;
        if (!landed || arcPos.Count == 0 || count == 0) {
            return;
        }
        for (int k = 0; k < count; k++) {
            int idx = (k + 1) * arcPos.Count / (count + 1);
            ai.selectedhitPos.Add(arcPos[idx]);
            ai.selectedhitTime.Add(arcTime[idx]);
        }
        if (serve) {
            int mid = count / 2;
            ai.aiMovementServe(ai.selectedhitPos[mid], ai.selectedhitTime[mid], drop);
        }
        else {
            ai.aimovementBall(drop);
        }
    }

    /// <summary>The table's bounciness (the larger of the table's and the ball's, as the engine combines them).</summary>
    float tableBounciness() {
        GameObject table = GameObject.FindGameObjectWithTag("Table");
        Collider own = GetComponent<Collider>();
        float e = (own != null && own.material != null) ? own.material.bounciness : 0f;
        if (table != null && table.GetComponent<Collider>() != null && table.GetComponent<Collider>().material != null) {
            e = Mathf.Max(e, table.GetComponent<Collider>().material.bounciness);
        }
        return e;
    }

    void OnCollisionEnter(Collision collision) {
        if (mbPointOver) {
            return;
        }
        string tag = collision.gameObject.tag;
        if (tag == "Net") {
            if (SoundManager1.instance != null) SoundManager1.instance.BallHitNetEvent(transform.position, 1f);
            return;
        }
        bool tableTop = tag == "Table" && transform.position.y >= 0f;
        if (tableTop) {
            if (SoundManager1.instance != null) SoundManager1.instance.BallBounceEvent(transform.position, 1f);
        }
        else if (SoundManager1.instance != null) {
            SoundManager1.instance.BallHitEnvEvent(transform.position, 1f);
        }
        if (serveOnOffCheck == serveOnOff.playerservestart) {
            // The tossed ball came down unhit: back to the serve position for a new toss.
            if ((tableTop || tag != "Table") && BatMovement.instance != null) {
                transform.position = new Vector3(transform.position.x, mVServePos.y, mVServePos.z);
                Init();
                BatMovement.instance.AssignServeBall(gameObject);
                BatMovement.instance.setServePos(gameObject);
            }
            return;
        }
        if (tableTop) {
            tableBounce();
        }
        else if (tag != "Table") {
            ballDown();
        }
    }

    bool onPlayerHalf() {
        return transform.position.z < 0f;
    }

    /// <summary>
    /// A serve must bounce on the server's half, then on the receiver's; a rally ball on the receiver's.
    /// A wrong bounce gives the point to the receiver; a further bounce before the return, to the hitter.
    /// </summary>
    void tableBounce() {
        reflectionflag = true;
        miBounceCount++;
        bool serve = serveOnOffCheck == serveOnOff.serveOn;
        int required = serve ? 2 : 1;
        bool hitterHalf = onPlayerHalf() == (senderPlayer == scoreEnum.scorePlayer);
        if (miBounceCount > required) {
            endPoint(senderPlayer, false);
            return;
        }
        bool rightHalf = (serve && miBounceCount == 1) ? hitterHalf : !hitterHalf;
        if (!rightHalf) {
            endPoint(other(senderPlayer), serve);
            return;
        }
        if (miBounceCount == required && senderPlayer == scoreEnum.scoreAI && BatMovement.instance != null) {
            // The opponent's ball is on the player's half: the player's stroke begins.
            BatMovement.instance.collisionflag = false;
            BatMovement.instance.InputStateType = BatMovement.InputState.batInputStart;
            if (serve) {
                BatMovement.instance.setisAiServe = true;
            }
        }
    }

    /// <summary>The floor (or anything off the table): before the ball has landed right, the hitter loses.</summary>
    void ballDown() {
        bool serve = serveOnOffCheck == serveOnOff.serveOn;
        if (miBounceCount < (serve ? 2 : 1)) {
            endPoint(other(senderPlayer), serve);
        }
        else {
            endPoint(senderPlayer, false);
        }
    }

    scoreEnum other(scoreEnum e) {
        return e == scoreEnum.scorePlayer ? scoreEnum.scoreAI : scoreEnum.scorePlayer;
    }

    void endPoint(scoreEnum winner, bool fault) {
        mbPointOver = true;
        if (BatMovement.instance != null) {
            BatMovement.instance.InputStateType = BatMovement.InputState.none;
            BatMovement.instance.setisAiServe = false;
        }
        Destroy(gameObject);
        ScoreManager.instance.updateScore(winner, fault);
    }

    void Pause() {
        if (mbPaused) {
            return;
        }
        mbPaused = true;
        mbPausedKinematic = mRigidbody.isKinematic;
        mVPausedVelocity = mRigidbody.velocity;
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.isKinematic = true;
        enabled = false;
    }

    void Resume() {
        if (!mbPaused) {
            return;
        }
        mbPaused = false;
        mRigidbody.isKinematic = mbPausedKinematic;
        if (!mbPausedKinematic) {
            mRigidbody.velocity = mVPausedVelocity;
        }
        enabled = true;
    }

    void Remove() {
        Destroy(gameObject);
    }
}
