using UnityEngine;

/// <summary>
/// Shows the player's coin total in coinText where the screen has one and saves it, and on the
/// match screen (isExhibitionText) the player's and the opponent's names.
/// </summary>
public class TextManager : MonoBehaviour {

	public static TextManager instance;

	public GUIText coinText;
	public GUIText playerNameText;
	public GUIText aiNameText;
	public bool isExhibitionText;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (playerScript.instance != null)
		{
			scoreUpdation();
		}
	}

	public void scoreUpdation()
	{
		if (coinText != null)
		{
			coinText.text = playerScript.instance.TotalCoin.ToString();
		}
		playerScript.instance.savingCoinValue();
		if (isExhibitionText)
		{
			if (playerNameText != null)
			{
				playerNameText.text = playerScript.instance._sPlayerName;
			}
			if (aiNameText != null)
			{
				aiNameText.text = AIManager.instance.currentAiName;
			}
		}
	}
}
