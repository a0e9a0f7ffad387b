using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loading and tap-to-start screen. userdata tells it where it was opened from.
/// </summary>
public class LoadingOblazoGUIItemsManager : GUIItemsManager {
	
	public GameObject taptoPlay;
	public GameObject loadingPage;
	
	public Texture loadingTexture;
    public Texture LoadingWebTexture;
	public Texture ClickToStartTexture;
	GameObject mainCam;
	public AudioClip guisound;
	
	void Start()
    {
		Init();
		
		// When opened from the home button it shows the loading texture, and taps and Space are
		// ignored.
		if(_screenManager.userdata=="HomeScreenButton"){
			 taptoPlay.GetComponent<GUITexture>().texture = loadingTexture;
		}
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	
	public override void OnSelectedEvent(GUIItem item){
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled){			
			if(item.name=="TapToContinue")
			{
				if(_screenManager.userdata!="HomeScreenButton"){
				
					gameStartFunction();
				}
			}
		}
	}
	
    public override void OnEntryAnimationCompleted()
    {
        // From "EvlatecScreen" it waits for a tap. From "HomeScreenButton" it gives up the current
        // game and goes home after one second.
        if (_screenManager.userdata == "EvlatecScreen")
        {
        }
        else if (_screenManager.userdata == "HomeScreenButton")
        {
			GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
            StartCoroutine(DelayfunctionHomeScreen(1.0f));
        }
	}

	
	IEnumerator DelayfunctionHomeScreen(float delayTime){
		yield return new WaitForSeconds(delayTime);	
		// userdata is checked again after the wait, in case it changed meanwhile.
		if (this._screenManager.userdata == "HomeScreenButton")
		    {
			   _screenManager.LoadScreen(this._screenManager.userdata);	
		    }
	}

    //this function is use to start the game when settled state by Update on space key.
	public override void checkUserButtonInput ()
	{
		if(Input.GetKeyDown(KeyCode.Space) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
			{	if(_screenManager.userdata!="HomeScreenButton"){
				 gameStartFunction();
				}
			}
	}
	void gameStartFunction()
	{
		
        // Any source other than "EvlatecScreen" starts a match against the AI.
        if (_screenManager.userdata == "EvlatecScreen")
        {
            _screenManager.LoadScreen(_screenManager.userdata);
        }
        else
        {
			_screenManager.LoadScreen("PlayerVsAIScreen");
        }
	}
	
	
}
