/*
 * Drives the computer opponent. For each incoming ball or serve it picks where to run, moves there
 * over a fixed time window in FixedUpdate, and on touching the ball launches it along a computed
 * arc to a chosen target before heading back to aiDefaultPosition. aiMovementServe and
 * aimovementBall set hitPositionAI, appliedAISpeed, followTime, timeAI and aiTranslate, which
 * FixedUpdate reads. OnTriggerEnter then uses the selectedShot and xtargetPosAI left by those
 * calls to pick the depth, angle and side of the return. A per-rally stamina value slows runs once
 * it falls below the speed cut-off, and the static instance lets other scripts call in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour {
    float camPositionAI;
    float xtargetPosAI;
    float timeTaken, followTime, distance, aiSpeed, timeAI;
    float mfrotationfactorZ, mfrotationfactorY;
    public Vector3 aiDefaultPosition;
    public Vector3 aiDefaultVelocity;

    public string AIName;
    Vector3 hitPositionAI;
    Vector3 dropPositionAi;
    public float[] shotSelctionProbability;
    public float[] shotVariationProbability;
    public float[] throwAngle;
    public float[] zPositiontarget;
    public float[] swingfactor;
    public float[] swingArray;
    /// <summary>
    /// Set by setaiPositionplayerServe; while true, FixedUpdate glides the opponent sideways toward
    /// aiPosition.
    /// </summary>
    private bool aimoveServeFlag;
    /// <summary>
    /// Cleared when a new run is planned and set on the first ball contact, so one planned run
    /// returns the ball at most once.
    /// </summary>
    bool triggerflag;
    public float dropPositionBallMin;
    public float dropPositionBallMax;
    public float _fAiInitialStamina;
    public float _fAiInitialStaminaPoint;
    /// <summary>
    /// Stamina for the current rally. Each run whose drop is in range subtracts distance ×
    /// staminaReducingFact / 100, and a value at or below zero is reset to 5.
    /// </summary>
    public float pointStamina;
    public float speedCutOff;
    public float serveSpeedCutOff;
    public float resetSpeed;
    public float staminaReducingFact;
    public float appliedAISpeed;
    public float _fSpeedToRotateY;
    public float _fSpeedToRotateZ;
    public float _fSpeedToRotateInnitial;
    int i, selectedVariation, k, selectedShot, miswingCalculation;
    public int swingProbabilty;
    public int _iswing;
    float maxXpos, minXpos, maxXpos1, maxXpos2, minXpos1, minXpos2;
    float wrongXmax, wrongXmin, wrongX;
    /// <summary>
    /// Four candidate x targets for the return, rebuilt on each aiMovementServe call: a wide one,
    /// one near centre, the camera's x and a far one.
    /// </summary>
    List<float> selectedShotVariation = new List<float>();
    public Texture AIphoto;
    public List<Vector3> selectedhitPos = new List<Vector3>();
    public List<Vector3> selectedhitPosUserInput = new List<Vector3>();
    public List<float> selectedhitTime = new List<float>();
    public List<float> selectedhitTimeUserInput = new List<float>();
    /// <summary>
    /// Movement mode read by FixedUpdate. inside and outside move at a steady applied speed,
    /// missinside slows every step, and backatinitialposition heads to aiDefaultPosition.
    /// </summary>
    private enum Translate { outside, inside, missinside, backatinitialposition }
    Translate aiTranslate;

    Vector3 targetPositionAI;
    Vector3 horzPositionAI;
    Vector3 tiltDir;
    Vector3 horzDir;
    Vector3 velocityDir;
    float dirAngleAI, disAItoTargetPosition;
    float NumeratorSpeedAI, DenominatorSpeedAI, speedValueAI;
    float xRotation;
    float disCurnttoInitialPosition;
    float alphaAngle, zPosition;
    public Vector3 dropBallPositionServePos1, dropBallPositionServePos2;
    public float rotationAngleServe, aimoveSpeedServe;
    Vector3 aiPosition;
    public static AIController instance;

    void Start() {
        instance = this;
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.GiveUp += GiveUp;
        EventManager.Rematch += Rematch;
        // AIManager.generateAI assigns _fAiInitialStamina right after Instantiate, before Start
        // runs, so this copy picks up the configured total.
        _fAiInitialStaminaPoint = _fAiInitialStamina;
    }

    void FixedUpdate()
    {

        // The serve glide starts at speed 2 and drops by one fixed step each tick; with a 0.02 s
        // step it reaches zero after 100 ticks. When aiPosition.x is ±0.5, MoveTowards lands
        // exactly on it, the x test passes and the glide ends.
        if (aimoveServeFlag)
        {
            if (aimoveSpeedServe > 0f)
            {
                transform.position = Vector3.MoveTowards(transform.position, aiPosition, aimoveSpeedServe * Time.fixedDeltaTime);
            }

            aimoveSpeedServe -= Time.fixedDeltaTime;
            if (transform.position.x >= 0.5f || transform.position.x <= -0.5f)
            {
                aimoveServeFlag = false;
            }

        }

        // Movement only runs for followTime seconds after timeAI; after that the opponent stands
        // still until a new run is planned. Time.deltaTime read inside FixedUpdate equals the
        // fixed step, so all four cases advance alike.
        if (Time.time - timeAI < followTime) {
            switch (aiTranslate) {
                case Translate.outside:
                    if (appliedAISpeed > 0) {
                        transform.position = Vector3.MoveTowards(transform.position, hitPositionAI, appliedAISpeed * Time.fixedDeltaTime);
                    }
                    break;
                case Translate.missinside:
                    if (appliedAISpeed > 0) {
                        transform.position = Vector3.MoveTowards(transform.position, hitPositionAI, appliedAISpeed * Time.fixedDeltaTime);
                        // Losing speed each step keeps this run short of the ball. appliedAISpeed
                        // stays lowered until the next plan or the return sets it again.
                        appliedAISpeed -= Time.fixedDeltaTime;
                    }
                    break;
                case Translate.inside:
                    if (appliedAISpeed > 0) {
                        transform.position = Vector3.MoveTowards(transform.position, hitPositionAI, appliedAISpeed * Time.fixedDeltaTime);
                    }
                    break;
                case Translate.backatinitialposition:
                    if (appliedAISpeed > 0) {
                        transform.position = Vector3.MoveTowards(transform.position, aiDefaultPosition, appliedAISpeed * Time.deltaTime);
                    }
                    break;
            }
        }
    }

    public void aiServe(GameObject ballInSceneServe) {
        // Marks the ball as a serve scored for the AI side before it is launched.
        BallHandler mBallHandler = (BallHandler)ballInSceneServe.GetComponent("BallHandler");
        mBallHandler.serveFind(BallHandler.serveOnOff.serveOn);
        mBallHandler.scoreFind(BallHandler.scoreEnum.scoreAI);
        
        // BallGeneration increments _iaiServeCount before calling here, so the first AI serve
        // (count 1) aims at dropBallPositionServePos2 and the second (count 2) at
        // dropBallPositionServePos1.
        targetPositionAI = (BallGeneration._iaiServeCount % 2 == 0) ? dropBallPositionServePos1 : dropBallPositionServePos2;
        tiltDir = (targetPositionAI - ballInSceneServe.transform.position).normalized;
        horzPositionAI = new Vector3(ballInSceneServe.transform.position.x, 0f, ballInSceneServe.transform.position.z);
        horzDir = (targetPositionAI - horzPositionAI).normalized;
        // dirAngleAI is the unsigned angle between the straight line to the target and its level
        // projection.
        dirAngleAI = Vector3.Angle(horzDir, tiltDir);
        disAItoTargetPosition = Vector3.Distance(targetPositionAI, ballInSceneServe.transform.position);
        // Launch speed for a fixed elevation α toward a target at straight distance d and slope θ:
        // v = sqrt(d·g·cos²θ / (sin(2α+θ) + sin θ)). With θ = 0 this reduces to v = sqrt(d·g / sin
        // 2α); d = 2, g = 9.81 and α = 45° give v ≈ 4.43.
        NumeratorSpeedAI = disAItoTargetPosition * Mathf.Abs(Physics.gravity.y) * Mathf.Cos(Mathf.Deg2Rad * dirAngleAI) * Mathf.Cos(Mathf.Deg2Rad * dirAngleAI);
        DenominatorSpeedAI = (Mathf.Sin(Mathf.Deg2Rad * (2 * rotationAngleServe + dirAngleAI)) + Mathf.Sin(Mathf.Deg2Rad * dirAngleAI));
        speedValueAI = Mathf.Sqrt(NumeratorSpeedAI / DenominatorSpeedAI);

        // Yaw toward the target. The cross product's y equals tiltDir.x, so targets with positive
        // x turn positive and the rest turn negative.
        xRotation = Vector3.Angle(Vector3.forward, tiltDir);
        xRotation = Vector3.Cross(Vector3.forward, tiltDir).y > 0 ? xRotation : -xRotation;

        // Pitched by -rotationAngleServe, as in OnTriggerEnter, so the serve rises at the angle
        // its speed was worked out for.
        velocityDir = Quaternion.Euler(-rotationAngleServe, 0, 0) * Vector3.forward;
        velocityDir = Quaternion.Euler(0, xRotation, 0) * velocityDir;

        // The ball must be non-kinematic with gravity on for the velocity set below to carry it
        // along the arc.
        ballInSceneServe.GetComponent<Rigidbody>().useGravity = true;
        ballInSceneServe.GetComponent<Rigidbody>().isKinematic = false;

        // Caps the sideways part of the unit direction at ±0.1 without renormalising, so the
        // upward and forward parts, and the speed along them, stay as computed.
        if (velocityDir.x >= 0.1f)
        {
            velocityDir.x = 0.1f;
        }
        else if (velocityDir.x <= -0.1f)
        {
            velocityDir.x = -0.1f;
        }

        ballInSceneServe.GetComponent<Rigidbody>().velocity = velocityDir * speedValueAI;
        BatMovement.instance.AssignBall(ballInSceneServe);

        SoundManager.Instance.PlaySFX("player hit normal shot ");
    }

    /// <summary>
    /// Plans the run for a serve. The caller gives the hit point and time. The speed rule uses
    /// serveSpeedCutOff and keeps full speed above it, and this call also draws xtargetPosAI for
    /// the return.
    /// </summary>
    public void aiMovementServe(Vector3 hitPosition, float time, Vector3 dropPosition) {
        if (hitPosition.magnitude >= Vector3.zero.magnitude) {
            if (dropPosition.magnitude >= Vector3.zero.magnitude) {
                // When x equals dropPosition.x both tests pass and the -90° turn wins.
                if (transform.position.x >= dropPosition.x) {
                    transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
                }
                if (transform.position.x <= dropPosition.x) {
                    transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
                }
                // A new BatAnimationController is added on every call.
                BatAnimationController mAnim = gameObject.AddComponent<BatAnimationController>();
                mAnim.init(-1);  

                // Re-arms OnTriggerEnter for this serve and starts the follow window.
                triggerflag = false;
                timeAI = Time.time;
                selectedShotVariation.Clear();
                camPositionAI = Camera.main.transform.position.x;
                maxXpos1 = Random.Range(0.2f, 0.5f);
                maxXpos2 = Random.Range(-0.15f, -0.5f);
                // maxXpos1 and maxXpos2 lie on opposite sides of zero, so maxXpos lands anywhere
                // from about -0.5 to 0.5. minXpos stays within ±0.15 and wrongX within ±2.
                maxXpos = Random.Range(maxXpos1, maxXpos2);
                minXpos1 = Random.Range(0.1f, 0.15f);
                minXpos2 = Random.Range(-0.1f, -0.15f);
                minXpos = Random.Range(minXpos2, minXpos1);
                wrongXmax = Random.Range(1f, 2f);
                wrongXmin = Random.Range(-1f, -2f);
                wrongX = Random.Range(wrongXmin, wrongXmax);
                selectedShotVariation.Add(maxXpos);
                selectedShotVariation.Add(minXpos);
                selectedShotVariation.Add(camPositionAI);
                selectedShotVariation.Add(wrongX);
                hitPositionAI = hitPosition;
                dropPositionAi = dropPosition;
                timeTaken = time;
                distance = Vector3.Distance(hitPositionAI, transform.position);
                aiSpeed = 0f;

                // With a zero time, aiSpeed stays 0 and followTime keeps its previous value.
                if (Mathf.Abs(timeTaken) > 0f) {
                    followTime = timeTaken;
                    aiSpeed = distance / timeTaken;
                }
                // When stamina is below the cut-off, slow runs are scaled by pointStamina / 10.
                // For example, aiSpeed 3, pointStamina 5 and serveSpeedCutOff 8 give 3 × 5 / 10 =
                // 1.5.
                if (aiSpeed <= serveSpeedCutOff) {

                    appliedAISpeed = pointStamina >= serveSpeedCutOff ? aiSpeed : aiSpeed * pointStamina / 10;

                }
                else {
                        appliedAISpeed = aiSpeed;                 
                }

                // Turns to face the hit point, replacing the turn toward the drop position made
                // above.
                if (transform.position.x >= hitPositionAI.x) {
                    transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
                }
                if (transform.position.x <= hitPositionAI.x) {
                    transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
                }

                // The weights in shotVariationProbability map in order onto the four entries of
                // selectedShotVariation.
                selectedVariation = Choose(shotVariationProbability);
                xtargetPosAI = selectedShotVariation[selectedVariation];

                // Only drops with x inside [dropPositionBallMin, dropPositionBallMax] cost
                // stamina. Any stamina-reduced speed makes the run missinside.
                if (dropPositionAi.x >= dropPositionBallMin && dropPositionAi.x <= dropPositionBallMax) {
                    pointStamina -= distance * staminaReducingFact / 100;
                    if (pointStamina <= 0) pointStamina = 5f;
                    if (appliedAISpeed >= aiSpeed) {
                        aiTranslate = Translate.inside;
                    }
                    else if (appliedAISpeed < aiSpeed) {
                        aiTranslate = Translate.missinside;
                    }
                }
                else {
                    // Out-of-range drops are chased at half speed.
                    appliedAISpeed = appliedAISpeed / 2f;
                    aiTranslate = Translate.outside;
                }
            }
        }
        else {
            hitPosition = Vector3.zero;
            dropPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// Weighted random pick. It draws r in [0, sum] and walks the weights, subtracting each one
    /// until r falls below a weight. For {1, 3} and r = 2.5: 2.5 is not below 1, which leaves 1.5;
    /// that is below 3, so index 1 is returned. The weights need not sum to 1. If r is below no
    /// weight, as when r equals sum, the last index is returned; an empty array gives -1.
    /// </summary>
    int Choose(float[] probArray) {
        float sum = 0;

        foreach (float elem in probArray) {
            sum += elem;
        }

        float randomNumber = Random.value * sum;

        for (int i = 0; i < probArray.Length; i++) {
            if (randomNumber < probArray[i])
                return i;
            else
                randomNumber -= probArray[i];
        }
        return probArray.Length - 1;
    }

    /// <summary>
    /// Plans the run for a rally ball. It picks one of the preset hit points by weight, sets speed
    /// and mode for FixedUpdate, and leaves selectedShot for OnTriggerEnter.
    /// </summary>
    public void aimovementBall(Vector3 dropPosition) {
        if (dropPosition.magnitude >= Vector3.zero.magnitude) {
            triggerflag = false;
            if (transform.position.x >= dropPosition.x) {
                transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
            }
            if (transform.position.x <= dropPosition.x) {
                transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
            }
            BatAnimationController mAnim = gameObject.AddComponent<BatAnimationController>();
            mAnim.init(-1);

            // Only the first selectedhitPos.Count weights are used, and they are normalised so
            // they sum to 1. shotSelctionProbability must be at least that long. The chosen
            // selectedShot also indexes selectedhitTime, and later zPositiontarget and throwAngle,
            // so these arrays must line up.
            int selectedhitposcount = selectedhitPos.Count;

            float[] weights = new float[selectedhitposcount];
            float weightSum = 0;

            for (i = 0;i< weights.Length; i++) {
                weightSum += shotSelctionProbability[i];
            }
            for (i = 0;i< weights.Length; i++) {
                weights[i] = shotSelctionProbability[i] / weightSum;
            }

            // An empty selectedhitPos leaves weights empty, so Choose returns -1 and the lookups
            // below throw.
            selectedShot = Choose(weights);
            
            dropPositionAi = dropPosition;
            hitPositionAI = selectedhitPos[selectedShot];
            timeTaken = selectedhitTime[selectedShot];
            distance = Vector3.Distance(hitPositionAI, transform.position);
            aiSpeed = 0f;
       
            if (Mathf.Abs(timeTaken) > 0f) {
                aiSpeed = distance / timeTaken;
                followTime = timeTaken;
            }


            // Above speedCutOff the run is halved, so any positive aiSpeed over the cut-off
            // becomes missinside when the drop is in range.
            if (aiSpeed <= speedCutOff)
            {

                // Below the cut-off, full speed is kept unless stamina is under speedCutOff, in
                // which case speed is scaled by pointStamina / 10.
                appliedAISpeed =  pointStamina >= speedCutOff ? aiSpeed : aiSpeed * pointStamina/10f;

            }
            else
            {
                appliedAISpeed = aiSpeed / 2f;

            }

            if (dropPositionAi.x >= dropPositionBallMin && dropPositionAi.x <= dropPositionBallMax) {
                pointStamina -= distance * staminaReducingFact / 100f;
                if (appliedAISpeed >= aiSpeed) {
                    aiTranslate = Translate.inside;
                    timeAI = Time.time;
                }
                else if (appliedAISpeed < aiSpeed) {
                    aiTranslate = Translate.missinside;
                    timeAI = Time.time;
                }
            }
            else {
                // Out-of-range drops keep the applied speed here, whereas the serve path halves
                // it.
                aiTranslate = Translate.outside;
                timeAI = Time.time;
            }

            // The floor of 5 is applied after the mode is chosen, so it only affects later runs.
            if (pointStamina <= 0)
            pointStamina = 5f;
                  }
        else {
            dropPosition = Vector3.zero;
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Ball" && !triggerflag) {
            triggerflag = true;
            miswingCalculation++;
            // A spin swing happens when the hit count times swingProbabilty is a multiple of 100.
            // A value of 25 swings on every 4th contact, 50 on every 2nd, and 0 on each one.
            _iswing=(miswingCalculation*swingProbabilty % 100 == 0) ?1:0;

            
            // Passes the current x and the chosen target x to BallHandler for the spin shot.
            if (_iswing == 1) {
                BallHandler.instance.aiswing=true;
                BallHandler.instance.AicurrntXpos = transform.position.x;
                BallHandler.instance.DropXpos = xtargetPosAI;
                SoundManager.Instance.PlaySFX("player hit spin sound");  
            }
            else if(_iswing==0) {
                SoundManager.Instance.PlaySFX("smashShot");
            
            }

            BallHandler.instance.playerdirectionCorrectStatus = false;

            // selectedShot comes from the last aimovementBall call, so it picks this shot's depth
            // and launch angle.
            zPosition = zPositiontarget[selectedShot];
            alphaAngle = throwAngle[selectedShot];

            // xtargetPosAI is drawn only in aiMovementServe, so returns planned by aimovementBall
            // reuse the last drawn x.
            targetPositionAI = new Vector3(xtargetPosAI, 0f, zPosition);
            horzPositionAI = new Vector3(other.GetComponent<Rigidbody>().position.x, 0f, other.GetComponent<Rigidbody>().position.z);
            tiltDir = (targetPositionAI - other.GetComponent<Rigidbody>().position).normalized;
            horzDir = (targetPositionAI - horzPositionAI).normalized;
            dirAngleAI = Vector3.Angle(horzDir, tiltDir);
            disAItoTargetPosition = Vector3.Distance(targetPositionAI, other.GetComponent<Rigidbody>().position);
            // Same launch-speed formula as aiServe, with the shot's throwAngle instead of
            // rotationAngleServe; the sideways part is not capped here.
            NumeratorSpeedAI = disAItoTargetPosition * Mathf.Abs(Physics.gravity.y) * Mathf.Cos(Mathf.Deg2Rad * dirAngleAI) * Mathf.Cos(Mathf.Deg2Rad * dirAngleAI);
            DenominatorSpeedAI = (Mathf.Sin(Mathf.Deg2Rad * (2 * alphaAngle + dirAngleAI)) + Mathf.Sin(Mathf.Deg2Rad * dirAngleAI));
            speedValueAI = Mathf.Sqrt(NumeratorSpeedAI / DenominatorSpeedAI);

            xRotation = Vector3.Angle(Vector3.forward, tiltDir);
            xRotation = Vector3.Cross(Vector3.forward, tiltDir).y > 0 ? xRotation : -xRotation;

            velocityDir = Quaternion.Euler(-alphaAngle, 0, 0) * Vector3.forward;
            velocityDir = Quaternion.Euler(0, xRotation, 0) * velocityDir;

            other.GetComponent<Rigidbody>().velocity = velocityDir * speedValueAI;
            // followTime is set so that moving at resetSpeed just covers the way home. For
            // example, 3 units at resetSpeed 1.5 gives 2 s.
            disCurnttoInitialPosition = Vector3.Distance(aiDefaultPosition, transform.position);
            followTime = disCurnttoInitialPosition / resetSpeed;
            appliedAISpeed = resetSpeed;
            timeAI = Time.time;
            aiTranslate = Translate.backatinitialposition;
            // Clears the serve state and credits the AI side on the ball before BatMovement takes
            // it.
            BallHandler.instance.setreflectionflag = false;
            BallHandler.instance.serveFind(BallHandler.serveOnOff.serveOff);
            BallHandler.instance.scoreFind(BallHandler.scoreEnum.scoreAI);
            BatMovement.instance.AssignBall(other.gameObject);
            

        }

    }

    /// <summary>
    /// Snaps back to aiDefaultPosition and zeroes the Rigidbody's rotation and velocity.
    /// aiTranslate and the follow window are left as they are.
    /// </summary>
    public void resetaiPosition() {
        transform.position = aiDefaultPosition;
        gameObject.GetComponent<Rigidbody>().rotation = Quaternion.AngleAxis(0, Vector3.forward);
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

    public void setaiPositionplayerServe() {
        // Keeps the current z and the default height, and sets x to 0.5 on even AI serve counts
        // and -0.5 on odd ones; FixedUpdate then glides there.
        aiPosition = new Vector3(transform.position.x, aiDefaultPosition.y, transform.position.z);
        aiPosition.x = BallGeneration._iaiServeCount % 2 == 0 ? 0.5f : -0.5f;
        aimoveServeFlag = true;
        aimoveSpeedServe = 2f;
    }

    public void setaiservePosition(Vector3 aiposServe) {
        // Places the opponent one unit further along z than the given point.
        aiPosition = new Vector3(aiposServe.x, aiposServe.y, aiposServe.z + 1);
        transform.position = aiPosition;
    }

    /// <summary>
    /// Coroutine, so callers start it with StartCoroutine. After lagTime it zeroes rotation and
    /// appliedAISpeed, which stops FixedUpdate's movement, then snaps to aiDefaultPosition,
    /// replacing the y = 0 placement.
    /// </summary>
    public IEnumerator resetAIafterHit(float lagTime) {
        yield return new WaitForSeconds(lagTime);
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

        gameObject.GetComponent<Rigidbody>().rotation = Quaternion.AngleAxis(0, Vector3.forward);
        appliedAISpeed = 0;
        transform.position = aiDefaultPosition;
    }

    /// <summary>
    /// Disabling the component stops FixedUpdate, which freezes any run in progress.
    /// </summary>
    void Pause() {
        if (transform != null) {
            this.enabled = false;
        }
    }

    void Resume() {
        if (transform != null) {
            this.enabled = true;
        }
    }

    /// <summary>
    /// Leaves all four events before destroying its own object.
    /// </summary>
    void GiveUp() {
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.GiveUp -= GiveUp;
        EventManager.Rematch -= Rematch;
        Destroy(gameObject);
    }

    void OnDestroy() {
        // Destroyed without GiveUp (a restart removes the opponent), it leaves the events too.
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.GiveUp -= GiveUp;
        EventManager.Rematch -= Rematch;
    }

    /// <summary>
    /// Resets only position and facing; stamina, serve and swing fields keep their values.
    /// </summary>
    void Rematch() {
        transform.position = aiDefaultPosition;
        transform.rotation = Quaternion.identity;

        if (transform != null) {
            this.enabled = true;
        }
    }
        /// <summary>
        /// Returns the configured array itself, not a copy.
        /// </summary>
        public float[] getswingfact() {
        return swingfactor;
    }

    public float[] getswingArray() {
        return swingArray;
    }
    /// <summary>
    /// Between points, a non-positive pointStamina is first raised to 10. Then the set reserve
    /// loses pointStamina / 100 and becomes the new pointStamina; a reserve of 100 with
    /// pointStamina 40 gives 99.6 for both.
    /// </summary>
    public void calculateRemainingPointStamina()
    {
        if (pointStamina <= 0)
            pointStamina = 10f;

        _fAiInitialStaminaPoint = _fAiInitialStaminaPoint - pointStamina/100f;
        pointStamina=_fAiInitialStaminaPoint;
    }
    /// <summary>
    /// Refills the reserve to the configured total. pointStamina is unchanged until the next
    /// calculateRemainingPointStamina.
    /// </summary>
    public void calculateRemainingSetStamina()
    {
        _fAiInitialStaminaPoint = _fAiInitialStamina;
    }
}
