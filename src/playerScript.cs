/*
 * Holds the player profile and paddle inventory and keeps them in step with DataSaveDevice
 * storage. When firstTime is 0, Start writes the inspector defaults, including each paddle's
 * status under "Paddle.batStatusType" plus its index; when it is 1, Start reads them back. It then
 * applies the saved avatar and paddle. activatePaddle makes one paddle active, passes its power,
 * swing and texture to BatMovement, and demotes the other owned paddles to purchased. It also
 * sends an achievement once, when six or more paddles are owned.
 */
using UnityEngine;
using System;

public class playerScript : MonoBehaviour {

    /// <summary>
    /// Serializable so the Paddle array can be filled in the inspector; _fPower and _fSwing are
    /// ints that become BatMovement's clamp levels.
    /// </summary>
    [Serializable]
    public class PaddleProperties
    {
        public string _sName;
        public int _Cost;                                                       //cost of the paddle to buy
        public int _fPower;
        public int _fSwing;
        public Texture _tPaddleTexture;

        public batStatus batStatusType;

        /// <summary>
        /// Stored as ints through the enum's default values: locked 0, purchased 1, active 2.
        /// </summary>
        public enum batStatus {
            locked,
            purchased,
            active
        }
    }

	public GameManager mgameManager;

	public BatMovement mBatMovement;

	public Texture _tPlayerImage;

	public int totalChallengePlayed;
	public int totalGamePlayed;
	public int totalGameWin;
	public int PlayerProfilePicIndex = 0;
	public int rewardCoin;
	public int TotalCoin;
	public int _selectedPaddleIndex;
    public Texture[] _tAvtarImage;

    public string _sPlayerName;

    int mifirstpurchase = 0, miallPurchase = 0;

    public DataSaveDevice _dataSaveDevice;

    /// <summary>
    /// Reset by each activatePaddle call and counts owned paddles while the all-purchase flag is
    /// still 0.
    /// </summary>
    int paddleCount = 0;

    public GameObject _gPaddleObj;
    public Vector3 _vDefaultPaddlePos;

    public PaddleProperties[] Paddle;


    public static playerScript instance;
	// Use this for initialization
	void Start () {
        instance = this;
        // A firstTime value other than 0 or 1 skips both branches and keeps the inspector values.
        if (_dataSaveDevice.firstTime == 0)
        {
            _dataSaveDevice.saveIntDataInDevice("TotalCoin", TotalCoin);
            _dataSaveDevice.saveDataInDevice("PlayerName", _sPlayerName);
            _dataSaveDevice.saveIntDataInDevice("PlayerImageIndex", PlayerProfilePicIndex);
            _dataSaveDevice.saveIntDataInDevice("selectedPaddleIndex", _selectedPaddleIndex);
            _dataSaveDevice.saveIntDataInDevice("mifirstpurchase", 0);
            _dataSaveDevice.saveIntDataInDevice("miallPurchase", 0);
            _dataSaveDevice.saveIntDataInDevice("isADSRemoved", 0);
            for (int i = 0; i < Paddle.Length; i++)
            {
                if (Paddle[i].batStatusType == PaddleProperties.batStatus.purchased) {
                    DataSaveDevice.instance.saveIntDataInDevice("Paddle.batStatusType" + i, (int)PaddleProperties.batStatus.purchased);

                }
                else if(Paddle[i].batStatusType == PaddleProperties.batStatus.active){

                    DataSaveDevice.instance.saveIntDataInDevice("Paddle.batStatusType" + i, (int)PaddleProperties.batStatus.active);

                }
                else if (Paddle[i].batStatusType == PaddleProperties.batStatus.locked) {

                    DataSaveDevice.instance.saveIntDataInDevice("Paddle.batStatusType" + i, (int)PaddleProperties.batStatus.locked);
                }
            }
		}else if(_dataSaveDevice.firstTime == 1){
			TotalCoin = _dataSaveDevice.getIntDataFromDevice("TotalCoin");
			_sPlayerName = _dataSaveDevice.getStringDataFromDevice("PlayerName");
			PlayerProfilePicIndex = _dataSaveDevice.getIntDataFromDevice ("PlayerImageIndex");
            _selectedPaddleIndex = _dataSaveDevice.getIntDataFromDevice("selectedPaddleIndex");

            for (int i = 0; i < Paddle.Length; i++)
            {
                
                // A stored value matching none of the three statuses leaves that paddle's
                // inspector status.
                if (DataSaveDevice.instance.getIntDataFromDevice("Paddle.batStatusType" + i) == (int)PaddleProperties.batStatus.purchased)
                {                    
                    Paddle[i].batStatusType = PaddleProperties.batStatus.purchased;
                }
                else if (DataSaveDevice.instance.getIntDataFromDevice("Paddle.batStatusType" + i) == (int)PaddleProperties.batStatus.active)
                {
                    Paddle[i].batStatusType = PaddleProperties.batStatus.active;
                }
                else if (DataSaveDevice.instance.getIntDataFromDevice("Paddle.batStatusType" + i) == (int)PaddleProperties.batStatus.locked)
                {
                    Paddle[i].batStatusType = PaddleProperties.batStatus.locked;
                }
            }
           
        }
        // Both calls save again, and their indices must be valid for _tAvtarImage and Paddle.
        setPlayerImage(PlayerProfilePicIndex);
        activatePaddle(_selectedPaddleIndex);
    }

	public void savingCoinValue()
	{
		_dataSaveDevice.saveIntDataInDevice("TotalCoin", TotalCoin);
	}

    #region cosmeticChanges

	public void setPlayerImage(int currentImageIndex){
		// An index outside _tAvtarImage throws before anything is saved.
		_tPlayerImage = _tAvtarImage [currentImageIndex];
		_dataSaveDevice.saveIntDataInDevice("PlayerImageIndex", currentImageIndex);

	}
    #endregion


    /// <summary>
    /// Only sends the first-purchase achievement once, guarded by the stored flag; it does not
    /// change any paddle's status.
    /// </summary>
    public void savedPurchasedPaddle(int purchasedPaddleIndex)
    {
        if (_dataSaveDevice.getIntDataFromDevice("mifirstpurchase") == 0)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "3", null);
            _dataSaveDevice.saveIntDataInDevice("mifirstpurchase", 1);
        }
    }

    /// <summary>
    /// 0 hides the paddle object, 1 shows it at the default position, and other values do nothing.
    /// </summary>
    public void setPaddlePos(int i)
    {
        switch (i)
        {
            case 0:
                _gPaddleObj.SetActive(false);
                break;
            case 1:
                _gPaddleObj.SetActive(true);
                _gPaddleObj.transform.position = _vDefaultPaddlePos;
                break;
        }
    }
    

    /// <summary>
    /// Saves the selection, then walks every paddle: the selected one becomes active and drives
    /// BatMovement, and every other unlocked one is saved as purchased.
    /// </summary>
    public void activatePaddle(int selectedPaddleIndex)
    {              
        _selectedPaddleIndex = selectedPaddleIndex;
        _dataSaveDevice.saveIntDataInDevice("selectedPaddleIndex", _selectedPaddleIndex);
        paddleCount = 0;
        for (int i = 0; i < Paddle.Length; i++)
        {
            if (i == selectedPaddleIndex)
            {
                
                Paddle[i].batStatusType = PaddleProperties.batStatus.active;
                mBatMovement.PlayerPower = Paddle[i]._fPower;
                mBatMovement.PlayerSwing = Paddle[i]._fSwing;
                GameObject bat = mBatMovement.getPaddle();
                // Renderer.material gives this renderer its own copy of the material, so the
                // texture change affects only this bat.
                bat.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = Paddle[i]._tPaddleTexture;                
            }
            else if (Paddle[i].batStatusType != PaddleProperties.batStatus.locked)
            {
                Paddle[i].batStatusType = PaddleProperties.batStatus.purchased;
                DataSaveDevice.instance.saveIntDataInDevice("Paddle.batStatusType" + i, (int)PaddleProperties.batStatus.purchased);
            }

            // The count includes the active paddle; the achievement fires when the sixth owned
            // paddle is reached, and the stored flag stops any further counting.
            if (Paddle[i].batStatusType == PaddleProperties.batStatus.purchased || Paddle[i].batStatusType == PaddleProperties.batStatus.active)
            {
                if (_dataSaveDevice.getIntDataFromDevice("miallPurchase") == 0)
                {
                    paddleCount++;
                    if (paddleCount == 6)
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "4", null);
                        _dataSaveDevice.saveIntDataInDevice("miallPurchase", 1);
                    }
                }
            }

        }
    }
    
} // player Script
