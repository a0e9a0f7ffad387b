using UnityEngine;

/// <summary>
/// Avatar and name screen opened from the home screen's avatar button. Items "Avatar0".."AvatarN"
/// show playerScript's avatars by index (items without one are hidden); picking one makes it the
/// player's image. The name field is the InputTextManager on this screen.
/// </summary>
public class AvatarSelectionGUIItemsManager : GUIItemsManager
{
	public GUIItemButton[] avatarButtons;
	public GUIItemImage currentAvatar;

	void Start()
	{
		Texture[] avatars = playerScript.instance._tAvtarImage;
		for (int i = 0; i < avatarButtons.Length; i++)
		{
			if (i >= avatars.Length)
			{
				avatarButtons[i].gameObject.SetActive(false);
				continue;
			}
			avatarButtons[i].GetComponent<GUITexture>().texture = avatars[i];
			// The same image in every state of the button, as the home screen's avatar button does.
			avatarButtons[i]._texNormalState = avatars[i] as Texture2D;
			avatarButtons[i]._texSelectedState = avatars[i] as Texture2D;
			avatarButtons[i]._texHoverState = avatars[i] as Texture2D;
		}
		showCurrentAvatar();
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}

	void showCurrentAvatar()
	{
		currentAvatar.GetComponent<GUITexture>().texture = playerScript.instance._tPlayerImage;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			return;
		}
		int index;
		if (item.name == "BackButton")
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
		else if (item.name.StartsWith("Avatar") && int.TryParse(item.name.Substring("Avatar".Length), out index))
		{
			// Extra items do nothing; setPlayerImage saves the choice.
			if (index < playerScript.instance._tAvtarImage.Length)
			{
				playerScript.instance.setPlayerImage(index);
				showCurrentAvatar();
			}
		}
	}

	public override void checkUserButtonInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
	}
}
