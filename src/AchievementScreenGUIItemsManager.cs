using UnityEngine;

/// <summary>
/// Achievement screen with no behaviour of its own beyond the base manager's Init.
/// </summary>
public class AchievementScreenGUIItemsManager : GUIItemsManager
{

	// Use this for initialization
	void Start () 
	{	
		Init();
	}
	
}
