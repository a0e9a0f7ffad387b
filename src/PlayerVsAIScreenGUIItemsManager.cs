/*
 * Versus screen that shows the player image and the matching AI portrait. Half a second after its
 * entry animation ends, it loads whichever screen name an earlier screen left in userdata.
 */
using UnityEngine;
using System.Collections;

public class PlayerVsAIScreenGUIItemsManager : GUIItemsManager
{

    public GameObject aiPic, playerPic;
    public GUIItemImage PlayerImage,AiImage;

	// Use this for initialization
	void Start () 
	{
        Init();

        PlayerImage.GetComponent<GUITexture>().texture = playerScript.instance._tPlayerImage;
        for (int i = 0; i < AIManager.instance.AI.Length; i++)
        {
            if (AIManager.instance.currentAiName.Equals(AIManager.instance.AI[i].AIname))
            {
                AiImage.GetComponent<GUITexture>().texture = AIManager.instance.AI[i].AIpic;
            }
        }

    }

    public override void OnEntryAnimationCompleted()
    {
		StartCoroutine (PlayerVsAIfunction(0.5f)); 


    }

    /// <summary>
    /// The wait is yieldtime seconds of scaled game time, since WaitForSeconds follows
    /// Time.timeScale.
    /// </summary>
    IEnumerator PlayerVsAIfunction(float yieldtime)
    {
        yield return new WaitForSeconds(yieldtime);
        _screenManager.LoadScreen(_screenManager.userdata);	
	}

}
