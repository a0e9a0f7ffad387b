/*
 * Moves the player's paddle from mouse input on each physics step. A ray from the pointer hits
 * colliders on userControlLayer, and movePaddle turns the hit point into a paddle position, tilts
 * the paddle and, in the batInputStart state, records each position and time. When a ball enters
 * the paddle trigger, the recorded path gives a direction, a force and a sideways swing, and hit
 * launches the ball according to the serve state held by BallHandler. setServePos, AssignServeBall
 * or AssignBall must first hand over the ball to act on. setServePos arms serve mode, where
 * bringing the paddle close to the ball tosses it up before the strike, and Pause/Resume events
 * disable or re-enable the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BatMovement : MonoBehaviour {
	
	/// <summary>
	/// Only colliders in this mask are hit by the pointer ray, so the planes tagged InputHorzBat
	/// and InputVeticalBat must be on one of its layers.
	/// </summary>
	public LayerMask userControlLayer;
    public float speed;
    /// <summary>
    /// Serve toss height in world units: addForeceUp gives the ball an upward speed of
    /// sqrt(2·9.8·h), so 0.5 gives about 3.13 m/s, and index 1 uses twice the height.
    /// </summary>
    public float _fhighestHightReachedServe = 0;

    private float dx, dy;
	/// <summary>
	/// With none the paddle only follows the pointer; with batInputStart movePaddle also logs each
	/// paddle position and time for the swing computed on contact.
	/// </summary>
	public enum InputState{

		none,batInputStart
	}
	
	/// <summary>
	/// Squared length of the recorded path divided by its duration; addforceGame clamps it by
	/// PlayerPower before turning it into launch speed.
	/// </summary>
	float appliedForce;
	Vector3 appliedDir;
	Vector3 startPoint;
	Vector3 endPoint;
    Vector3 startPointScreen;
    Vector3 endPointScreen;
    /// <summary>
    /// Raw ray hit point, used as the paddle's x and z outside serve mode.
    /// </summary>
    Vector3 mVhitPointReference;


    bool iosDevice = false;
	bool activateControl = false;
	bool isAiServe;
	float mfrotationfactor;
	/// <summary>
	/// Seconds between the first and last recorded samples, used as the divisor for appliedForce
	/// and appliedSwing.
	/// </summary>
	float mftimeDiff;
    bool mbCollision = false;
    GameObject mgCurrentBall;
	/// <summary>
	/// inputPos and inputTime are appended in step and read together in OnTriggerEnter, where index
	/// 0 marks the swing start.
	/// </summary>
	List<Vector3> inputPos = new List<Vector3>();
	List<float> inputTime = new List<float>();

	BallHandler mBallHandler;

	public playerScript mplayerScript;
	public GameManager mGameManager;

	public InputState InputStateType;
	Vector3 mVdirfinalPos, mVdirintialPos;

	public static BatMovement instance;
    Transform bat;

    private float mffinalswingValue;
    private float mfpositionDiff=0;

    public int miPlayerPower = 0;
    public int miPlayerSwing = 0;
    private BatAnimationController batanim;

    /// <summary>
    /// _fbatfinalYPos is the fixed height used by every paddle placement in movePaddle.
    /// </summary>
    public float _fbatInitialYPos;
	public float _fbatfinalYPos;

    //servepaddle
    private bool mbservePaddle;
	/// <summary>
	/// Set when the serve toss fires, so the toss happens only once per serve; OnTriggerEnter also
	/// ignores the ball until it is true.
	/// </summary>
	private bool mbballMovement = false;
    /// <summary>
    /// mbpullBacktext means the serve hint was shown for this serve, and mbpullBackDone means the
    /// toss happened; setServePos clears both.
    /// </summary>
    bool mbpullBacktext = false, mbpullBackDone = false;
    /// <summary>
    /// Time.time at setServePos, used for the 2-second delay before the serve hint.
    /// </summary>
    float mfcurrentTime = 0;
    /// <summary>
    /// In serve mode the ball is tossed once the paddle z minus ball z drops to this value or
    /// below.
    /// </summary>
    public float _fPositionDiffBallPaddle;
    

    /// <summary>
    /// Input z at the moment the paddle snaps onto the serve line, used as the reference for scaled
    /// depth movement afterwards.
    /// </summary>
    float snapInputZ;

	/// <summary>
	/// Registers four event handlers that OnDestroy removes; GiveUp and Rematch both just re-enable
	/// the component.
	/// </summary>
	void Start () {
		
		instance = this;
		EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.GiveUp += Resume;
        EventManager.Rematch += Resume;
        bat = transform;
	}
	
	void FixedUpdate () {
		if(iosDevice==false){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
        if(Input.GetMouseButton(0)) {
                // Both screen points are set to the spot 2 units along the pointer ray each frame
                // the button is held.
                startPointScreen = ray.GetPoint(2f);
                endPointScreen = ray.GetPoint(2f);
                dx = 0;
                dy = 0;
                RaycastHit hit;
				if(Physics.Raycast ( ray, out hit, Mathf.Infinity,userControlLayer )){
					// Only runs when the pointer moved, so a still pointer leaves the paddle and
					// the swing samples unchanged.
					if(Input.GetAxis("Mouse X")!=0 || Input.GetAxis("Mouse Y")!=0)
					{
						switch(InputStateType){
						
						case InputState.none:
							
							if(hit.collider.tag=="InputHorzBat"){
								//This part is used to move horizontally
								startPoint = hit.point;
								mVhitPointReference = hit.point;
								movePaddle();
							}
							
							// Projects the hit down to height y = 1 along the ray: with the angle
							// between the ray and straight down, dist = |(y − 1)·tan(angle)|; a
							// hit at y 1.5 with a 45° ray gives dist 0.5, pushed forward by the
							// ray's rotation with its x component zeroed.
							if(hit.collider.tag=="InputVeticalBat"){
								Quaternion orientedVector = Quaternion.LookRotation(ray.direction);
								orientedVector.x = 0;
								float angle =    Vector3.Angle(-Vector3.up, ray.direction);
								float dist = Mathf.Abs((hit.point.y - 1f) * Mathf.Tan(Mathf.Deg2Rad * angle));
								Vector3 startPointSource = new Vector3(hit.point.x,1f,hit.point.z);                                                       
								startPoint = startPointSource + orientedVector * (Vector3.forward * dist);
								mVhitPointReference = hit.point;
								movePaddle();
							}
							
							
							break;
						case InputState.batInputStart:
							
							if(hit.collider.tag=="InputHorzBat"){
								//This part is used to move horizontally
								startPoint = hit.point;
								mVhitPointReference = hit.point;
								movePaddle();
							}
							
							if(hit.collider.tag=="InputVeticalBat"){
                               
                                // Pointer motion is scaled by 3, speed and deltaTime and added to
                                // dx and dy before the same projection as the none state.
                                dx += 3f * Input.GetAxis("Mouse X") * speed *Time.deltaTime;
								dy += 3f * Input.GetAxis("Mouse Y") * speed *Time.deltaTime;
								Quaternion orientedVector = Quaternion.LookRotation(ray.direction);
								orientedVector.x = 0;
								float angle =    Vector3.Angle(-Vector3.up, ray.direction);
								float dist = Mathf.Abs((hit.point.y - 1f) * Mathf.Tan(Mathf.Deg2Rad * angle));
								Vector3 startPointSource = new Vector3(hit.point.x,1f,hit.point.z);                                                       
								startPoint = startPointSource + orientedVector * (Vector3.forward * dist);
								mVhitPointReference = hit.point;
								movePaddle();
							}
							
							break;
						}
						
					}
				
				}
			


          }
		}
        // Shows the serve hint once per serve: straight away at 0-0, otherwise after 2 seconds
        // since setServePos.
        if (!mbpullBacktext && !mbpullBackDone)
        {
            if (ScoreManager.instance.ScorePlayer == 0 && ScoreManager.instance.ScoreAi == 0)
            {
                mbpullBacktext = true;
                // The hint flag is set even without a GUI manager, so the hint is not tried again
                // for this serve.
                if (GameAreaGUIItemManager.instance != null)
                {
                    GameAreaGUIItemManager.instance.setOnOffPullBackObj(1);
                    GameAreaGUIItemManager.instance.changeText("PULL RACKET BACK \n AND SWIPE UP");                    
                }
                

            }
            else if (Time.time - mfcurrentTime > 2)
            {
                if (ScoreManager.instance.ScorePlayer != 0 || ScoreManager.instance.ScoreAi != 0)
                {
                    mbpullBacktext = true;
                    // Resets the hint timer once the delayed hint has shown.
                    mfcurrentTime = 0;
                    if (GameAreaGUIItemManager.instance != null)
                    {
                        GameAreaGUIItemManager.instance.setOnOffPullBackObj(1);
                        GameAreaGUIItemManager.instance.changeText("PULL RACKET BACK \n AND SWIPE UP");
                        
                    }                    
                }
            }
        }
	}

	/// <summary>
	/// In serve mode, places the paddle by serve-line rules and tosses the ball once the paddle is
	/// close enough; otherwise the paddle follows the hit point. Both paths then tilt the paddle
	/// and, in batInputStart, record a sample.
	/// </summary>
	void movePaddle(){
		if (servePaddleflag) {
            bool snappedToServeLine = false;
            // Inside the central band (|x| < 0.75) the paddle snaps onto z = -1.6 and the
            // requested z is kept in snapInputZ for the scaled movement below.
            if (startPoint.z >= -1.6f)
            {

                // Tests the paddle's current x, not the new input x, so snapping depends on where
                // the paddle stood after the previous step.
                if (transform.position.x < 0.75f)
                {

                    if (transform.position.x > -0.75f)
                    {
                        snapInputZ = startPoint.z;
                        startPoint.z = -1.6f;
                        bat.position = new Vector3(startPoint.x, _fbatfinalYPos, startPoint.z);                        
                        snappedToServeLine = true;
                        }

                }

            }

            if (!snappedToServeLine)
            {
                if (startPoint.z > -1.6f && startPoint.z < 0.5f)
                {
                    // Depth past the serve line moves at two thirds of the input offset from
                    // snapInputZ; e.g. startPoint.z 0.1 with snapInputZ -0.2 gives
                    // -1.6 + 0.3 / 1.5 = -1.4.
                    startPoint.z = -1.6f + ((-1.6f + startPoint.z - snapInputZ) - (-1.6f)) / (1.5f);
                    bat.position = new Vector3(startPoint.x, _fbatfinalYPos, startPoint.z);
                    
                }
                else if (startPoint.z > -0.5f)
                {
                    // Only startPoint is clamped to 0.5 here; the paddle keeps its previous
                    // position this step.
                    startPoint.z = 0.5f;
                }
            }
            // At or behind the serve line the paddle follows input depth directly; after a snap
            // startPoint.z is exactly -1.6, so this sets the same position again.
            if (startPoint.z <= -1.6f)
            {
                bat.position = new Vector3(startPoint.x, _fbatfinalYPos, startPoint.z);
                
            }
            
            // Within |x| < 0.6 the ball slides sideways to the paddle's x, and mfpositionDiff is
            // refreshed only here, so outside this band it keeps its last value.
            if (transform.position.x < 0.6f)
            {
                if (transform.position.x > -0.6f)
                {
                    if (mgCurrentBall != null)
                    {
                        mgCurrentBall.transform.position = new Vector3(transform.position.x, mgCurrentBall.transform.position.y , mgCurrentBall.transform.position.z);
                        mfpositionDiff = bat.position.z - (mgCurrentBall.transform.position).z;
                    }
                }
            }
			// With the paddle at z -1.6 and the ball at -1.4 the difference is -0.2, which tosses
			// the ball if that is at or below _fPositionDiffBallPaddle; mbballMovement then blocks
			// repeats until setServePos.
			if(mfpositionDiff <= _fPositionDiffBallPaddle && !mbballMovement){
                changeBallColor();
                mbballMovement = true;
                addForeceUp(0);
            }
		}
		else{
			// Outside serve mode the paddle sits at the raw hit x and z with no scaling.
			bat.position  = new Vector3(mVhitPointReference.x,_fbatfinalYPos,mVhitPointReference.z);
			
		}
		
		PaddleRotation();
		
		switch (InputStateType) {
		
		case InputState.none:
			break;
		case InputState.batInputStart:
			inputPos.Add(bat.position);
			inputTime.Add(Time.time);
			break;

		}
	}
	
	
	/// <summary>
	/// Counts one ball contact per assignment (collisionflag) and only after the serve toss. It
	/// ends serve mode, appends a final sample, derives direction, force and swing from the
	/// samples, calls hit, then clears the samples.
	/// </summary>
	void OnTriggerEnter(Collider collision){

		if(collision.tag=="Ball"){
          if (!collisionflag && mbballMovement)
          {
                collisionflag =true;
                if (servePaddleflag)
                {
                    servePaddleflag = false;
                }
                // Appending the final sample first guarantees at least one entry, so index 0 and
                // the last index exist.
                inputTime.Add(Time.time);
                inputPos.Add(bat.position);
                int inputPosCount = inputPos.Count;
                int inputTimeCount = inputTime.Count;

                InputStateType= InputState.none; 

                mVdirintialPos = inputPos[0];
                mVdirfinalPos = bat.position;

                // Normalized start-to-contact direction; if the paddle did not move, normalized
                // yields the zero vector.
                appliedDir = (mVdirfinalPos - mVdirintialPos).normalized;

                if (inputTime.Count != 0)
                {
                    mftimeDiff = inputTime[inputTimeCount - 1] - inputTime[0];
                }

                if (mftimeDiff != 0)
                {
                    // A 0.6-unit path over 0.3 s gives 0.36 / 0.3 = 1.2; with zero duration the
                    // squared distance is used unchanged.
                    appliedForce = (inputPos[inputPosCount - 1] - inputPos[0]).sqrMagnitude / mftimeDiff;
                }
                else if (mftimeDiff == 0)
                {
                    appliedForce = (inputPos[inputPosCount - 1] - inputPos[0]).sqrMagnitude;
                }

                // A ball at |x| ≥ 0.6 has its x direction forced to 2.5 toward the centre,
                // opposite the ball's side.
                if (collision.transform.position.x >= 0.6f)
                {
                    appliedDir = new Vector3(-2.5f, appliedDir.y, appliedDir.z);
                }
                else if (collision.transform.position.x <= -0.6f)
                {
                    appliedDir = new Vector3(2.5f, appliedDir.y, appliedDir.z);
                }
                // Raw sideways displacement of the swing; appliedSwing later turns it into a
                // per-second value.
                swingValue = mVdirfinalPos.x - mVdirintialPos.x;
                hit();
                inputPos.Clear();
                inputTime.Clear();
            }
		}
	}

	/// <summary>
	/// After the delay, adds the paddle's x movement since swing start to the ball's x velocity,
	/// scales it by PlayerSwing·20/100 and clamps it to ±1.5; 0.3 plus 0.6 at swing 3 gives 0.54,
	/// which BallHandler receives as its direction correction.
	/// </summary>
	IEnumerator DirCorrectionStarted(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		if (mgCurrentBall!=null)
			{
				mVdirfinalPos = bat.position;
				float currentDiectionCorrect = (mVdirfinalPos.x - mVdirintialPos.x)+ mgCurrentBall.GetComponent<Rigidbody>().velocity.x;

				currentDiectionCorrect = currentDiectionCorrect*PlayerSwing*20/100;
				if(currentDiectionCorrect > 1.5f)
				{
					currentDiectionCorrect = 1.5f;
				}
				else if(currentDiectionCorrect < -1.5f)
				{
					currentDiectionCorrect = -1.5f;
				}   
            
				mBallHandler.directionCorrection = currentDiectionCorrect;
				mBallHandler.playerdirectionCorrectStatus = true;
			}
	}

    /// <summary>
    /// Converts the swing displacement to units per second and clamps it by PlayerSwing: 0 cancels
    /// it, levels 1 to 5 cap at ±2, 4, 6, 10 and 15, and other levels leave it unclamped; 0.4 units
    /// over 0.1 s gives 4, capped to 2 at level 1.
    /// </summary>
    void appliedSwing()
    {
        float swingValuetemp = (swingValue) / (mftimeDiff);
        switch (PlayerSwing)
        {
            case 0:
                swingValuetemp = 0;
                break;
            case 1:
                if (swingValuetemp >= 2f)
                {
                    swingValuetemp = 2f;
                }
                else if (swingValuetemp <= -2f)
                {
                    swingValuetemp = -2;
                }
                break;
            case 2:
                if (swingValuetemp >= 4f)
                {
                    swingValuetemp = 4f;
                }
                else if (swingValuetemp <= -4f)
                {
                    swingValuetemp = -4;
                }
                break;
            case 3:
                if (swingValuetemp >= 6f)
                {
                    swingValuetemp = 6f;
                }
                else if (swingValuetemp <= -6f)
                {
                    swingValuetemp = -6;
                }
                break;
            case 4:
                if (swingValuetemp >= 10f)
                {
                    swingValuetemp = 10f;
                }
                else if (swingValuetemp <= -10f)
                {
                    swingValuetemp = -10;
                }
                break;
            case 5:
                if (swingValuetemp >= 15f)
                {
                    swingValuetemp = 15f;
                }
                else if (swingValuetemp <= -15f)
                {
                    swingValuetemp = -15;
                }
                break;
        }

        swingValue = swingValuetemp;
    }
	
	/// <summary>
	/// In single mode, a ball sent by the AI during a serve counts only when setisAiServe is true
	/// and gets a fixed return that ends the serve; otherwise the serve state picks a player serve,
	/// nothing, or a power-based rally shot. Casual mode always plays the rally shot.
	/// </summary>
	void hit(){
        if (mgCurrentBall == null){
            return;
        }
    	if(mGameManager.playModeType == GameManager.playMode.single ){
            if (BallHandler.instance.senderPlayer == BallHandler.scoreEnum.scoreAI && BallHandler.instance.serveOnOffCheck == BallHandler.serveOnOff.serveOn)
            {
                if (setisAiServe == true)
                {
                    addforceGame(0);
                    setisAiServe = false;
                    BallHandler.instance.serveFind(BallHandler.serveOnOff.serveOff);
                }
            }
            else // player's hit
            {
                switch (BallHandler.instance.serveOnOffCheck)
                {
                    case BallHandler.serveOnOff.playerservestart:
                        // The serve state and scorer are set before addForceServe, which sets the
                        // same values again.
                        mBallHandler.serveFind(BallHandler.serveOnOff.serveOn);
                        mBallHandler.scoreFind(BallHandler.scoreEnum.scorePlayer);
                        addForceServe();
                        SoundManager.Instance.PlaySFX("player hit normal shot ");
                        GameAreaGUIItemManager.instance.setOnOffPullBackObj(0);
                        break;
                    case BallHandler.serveOnOff.serveOn:
                        break;
                    case BallHandler.serveOnOff.serveOff:
                        addforceGame(1);
                        SoundManager.Instance.PlaySFX("smashShot");
                        break;
                }
            }
		}
		else if(mGameManager.playModeType == GameManager.playMode.casualGame){
			addforceGame(1);
		}
	}

	/// <summary>
	/// Clears the swing samples and re-arms contact for a new ball without changing serve mode.
	/// </summary>
	public void AssignServeBall(GameObject playingBall){
		resetInput();
		mgCurrentBall = playingBall;
		collisionflag = false;
		InputStateType = InputState.none;
		mBallHandler = mgCurrentBall.GetComponent<BallHandler>();
		mBallHandler.playerdirectionCorrectStatus = false;
	}
	/// <summary>
	/// Leaves serve mode; in single mode any serve state other than serveOn becomes serveOff.
	/// collisionflag is not reset here.
	/// </summary>
	public void AssignBall(GameObject playingBall){
		resetInput();
		servePaddleflag = false;
		mgCurrentBall = playingBall;
		mBallHandler = playingBall.GetComponent<BallHandler>();
        if (mGameManager.playModeType == GameManager.playMode.single){
			if(mBallHandler.serveOnOffCheck != BallHandler.serveOnOff.serveOn)
            {
				mBallHandler.serveFind(BallHandler.serveOnOff.serveOff);
            }
        }
		else if(mGameManager.playModeType == GameManager.playMode.casualGame){
		
		}
	}

	/// <summary>
	/// Enters serve mode and greys the ball at half alpha; the change goes to the shared material,
	/// so every renderer using it changes too. Also restarts the hint timer and flags.
	/// </summary>
	public void setServePos(GameObject playingBall){
		servePaddleflag = true;
        mbballMovement = false;

		mgCurrentBall = playingBall;
        Color originalColor = mgCurrentBall.GetComponent<Renderer>().sharedMaterial.color;
        originalColor.r = 0.5f;
        originalColor.g = 0.5f;
        originalColor.b = 0.5f;
        originalColor.a = 0.5f;
        mgCurrentBall.GetComponent<Renderer>().sharedMaterial.color = originalColor;
        mfcurrentTime = Time.time;

        mbpullBacktext = false;
        mbpullBackDone = false;
	}

    /// <summary>
    /// Restores opaque white on the shared material when the toss fires, swaps the hint text only
    /// if the hint was shown, and marks the serve hint as done.
    /// </summary>
    void changeBallColor()
    {
        if (mgCurrentBall == null)
            return;
        
        Color originalColor = mgCurrentBall.GetComponent<Renderer>().sharedMaterial.color;
        originalColor.r = 1f;
        originalColor.g = 1;
        originalColor.b = 1f;
        originalColor.a = 1f;
        mgCurrentBall.GetComponent<Renderer>().sharedMaterial.color = originalColor;
        if (mbpullBacktext)
        {
            GameAreaGUIItemManager.instance.changeText("SWIPE FRONT TO SERVE");
        }
        mbpullBackDone = true;
    }

    /// <summary>
    /// True from setServePos until the first counted ball contact or AssignBall.
    /// </summary>
    public bool servePaddleflag{
		set { mbservePaddle = value; }
		get { return mbservePaddle; }
	}

	/// <summary>
	/// Makes the ball physical and launches it straight up; any index other than 0 or 1 leaves its
	/// velocity unchanged.
	/// </summary>
	public void addForeceUp(int micallingIndex)
	{
        if (mgCurrentBall == null)
        {
            return;
        }
		mgCurrentBall.GetComponent<Rigidbody>().isKinematic=false;
		mgCurrentBall.GetComponent<Rigidbody>().useGravity = true;
		mBallHandler = mgCurrentBall.GetComponent<BallHandler>();

        switch (micallingIndex)
        {
            case 0:
                mgCurrentBall.GetComponent<Rigidbody>().velocity = Vector3.up * Mathf.Sqrt(2 * 9.8f * _fhighestHightReachedServe);
                break;
            case 1:
                mgCurrentBall.GetComponent<Rigidbody>().velocity = Vector3.up * Mathf.Sqrt(2 * 9.8f * (2 * _fhighestHightReachedServe));
                break;
        }
            
		mBallHandler.reflectionflag = false;
    }

	/// <summary>
	/// Launches the serve at 2.5·(0.1, 0, 1) = (0.25, 0, 2.5) from a ball at or above y 0.5, or
	/// (0.25, 1.25, 2.5) from lower down.
	/// </summary>
	void addForceServe(){
        if (mgCurrentBall == null)
        {
            return;
        }
		mgCurrentBall.GetComponent<Rigidbody>().useGravity = true;
		mgCurrentBall.GetComponent<Rigidbody>().isKinematic = false;

		if(mgCurrentBall.transform.position.y >= 0.5f){
			mgCurrentBall.GetComponent<Rigidbody>().velocity = new Vector3(0.1f,0,1) * 2.5f;
		}
		else{
			mgCurrentBall.GetComponent<Rigidbody>().velocity = new Vector3(0.1f,0.5f,1) * 2.5f;
		}
		mBallHandler.serveFind(BallHandler.serveOnOff.serveOn);
		mBallHandler.scoreFind(BallHandler.scoreEnum.scorePlayer);
	}
    /// <summary>
    /// Index 0 is a fixed return of (dir.x, 2, 4.5). Index 1 clamps appliedForce by PlayerPower,
    /// with levels 3 to 5 also forcing a minimum of 1, then uses z = (4f + 8)/3 and y = (10 − z)/3;
    /// force 2 gives z ≈ 5.33 and y ≈ 1.56.
    /// </summary>
    void addforceGame(int i){
   
        if (mgCurrentBall == null){
            return;
        }

        float _fForceY = 0;
        float _fForceZ = 0;
        switch (i)
        {
            case 0:
                _fForceY = 2f;
                _fForceZ = 4.5f;
                break;
            case 1:
                switch(PlayerPower)
                {
                    case 0:
                        if (appliedForce >= 2f){
		    				appliedForce = 2f;
		    			}
                        break;
                    case 1:
                        if (appliedForce >= 2.5f)
                        {
                            appliedForce = 2.5f;
                        }
                        break;
                    case 2:
                        if (appliedForce >= 3f)
                        {
                            appliedForce = 3f;
                        }
                        break;
                    case 3:
                        if (appliedForce <= 1f)
                        {
                            appliedForce = 1f;
                        }
                        else if (appliedForce >= 4f)
                        {
                            appliedForce = 4f;
                        }
                        break;
                    case 4:
                        if (appliedForce <= 1f)
                        {
                            appliedForce = 1f;
                        }
                        else if (appliedForce >= 4.5f)
                        {
                            appliedForce = 4.5f;
                        }
                        break;
                    case 5:
                        if (appliedForce <= 1f)
                        {
                            appliedForce = 1f;
                        }
                        else if (appliedForce >= 4.5f)
                        {
                            appliedForce = 4.5f;
                        }
                        break;
                }
                _fForceZ = (4 * appliedForce + 8) / 3;
                _fForceY = (10 - _fForceZ) / 3;
                // Direction correction is applied 0.022 s after launch, from the paddle's position
                // at that time.
                StartCoroutine(DirCorrectionStarted(0.022f));
                break;
       
        }
      
        mBallHandler.reflectionflag = false;
        // A near-sideways direction (|x| ≥ 0.8) eases to ±0.6 only when the ball is already off
        // centre on that same side, so the ±2.5 set for balls at |x| ≥ 0.6 stays unchanged.
        if (appliedDir.x <= -0.8f)
        {
            if (mgCurrentBall.transform.position.x <= -0.10f)
            {
                appliedDir.x = -0.6f;                       
            }
        }
        else if (appliedDir.x >= 0.8f)
        {
            if (mgCurrentBall.transform.position.x >= 0.10f)
            {
                appliedDir.x = 0.6f;                        
            }
        }
        // Velocity is set directly, so the ball's mass plays no part in the launch.
        mgCurrentBall.GetComponent<Rigidbody>().velocity = new Vector3(appliedDir.x, _fForceY, _fForceZ);
		mBallHandler.scoreFind(BallHandler.scoreEnum.scorePlayer);
        // Runs after the launch, so swingValue only becomes a per-second value at this point.
        appliedSwing();
    }
    
	void resetInput(){
		if(inputPos.Count!=0){
		inputPos.Clear();
		}
		inputTime.Clear();
		appliedDir = Vector3.zero;
		appliedForce=0;
		mVdirintialPos = Vector3.zero;
		mVdirfinalPos = Vector3.zero;
        swingValue = 0;
    }
	
	public GameObject getPaddle(){
		
		return gameObject;
		
	}
	/// <summary>
	/// Must be true for an AI-serve contact to launch the ball; hit clears it afterwards.
	/// </summary>
	public bool setisAiServe{
		set { isAiServe = value; }
		get { return isAiServe; }
		
	}

	public bool collisionflag{
        set{ mbCollision = value;}
        get{ return mbCollision;}
    }

    public float swingValue{
        set{ mffinalswingValue = value;}
        get{ return mffinalswingValue;}
    } 

    /// <summary>
    /// PlayerPower and PlayerSwing are set from the active paddle by playerScript.activatePaddle.
    /// </summary>
    public int PlayerPower{
        set{miPlayerPower =value;}
        get{return miPlayerPower;}
    }

    public int PlayerSwing{
        set{miPlayerSwing =value;}
        get{return miPlayerSwing;}
    }

	void OnDestroy(){
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.GiveUp -= Resume;
		EventManager.Rematch -= Resume;
	}

	/// <summary>
	/// Disabling stops FixedUpdate, but Unity still sends trigger messages to disabled scripts.
	/// </summary>
	void Pause(){
		enabled = false;
	}
	
	void Resume(){
		
		enabled = true;
	}
	
	/// <summary>
	/// Tilts by 900/7 ≈ 128.6° per unit of x; x 0.35 gives 45°. Beyond |x| 0.8 the last in-range
	/// rotation is kept.
	/// </summary>
	void PaddleRotation(){
        if (bat.position.x >= 0)
        {
            if (bat.position.x <= 0.8f)
            {
                mfrotationfactor = 900 * bat.position.x / 7f;
                transform.rotation = Quaternion.AngleAxis(mfrotationfactor, -Vector3.forward);
            }
        }
        if (bat.position.x < 0)
        {
            if (bat.position.x >= -0.8 )
            {
                mfrotationfactor = -900 * bat.position.x / 7f;
                transform.rotation = Quaternion.AngleAxis(mfrotationfactor, Vector3.forward);
            }
        }
        
		if(batanim!=null)	{
			Destroy(batanim);
		}

	}

	public GameObject getCurrentBall(){
		return mgCurrentBall;
	}

  

} //class BatMoveMent
