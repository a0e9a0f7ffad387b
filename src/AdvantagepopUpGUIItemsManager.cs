/*
 * Popup screen whose Start initialises the manager and writes the inspector-set Name string into
 * NameText; selections do nothing.
 */
using UnityEngine;

public class AdvantagepopUpGUIItemsManager : GUIItemsManager
{
    public GameObject NameText;
    public string Name;
	// Use this for initialization
	void Start () 
	{		
		Init();
        NameText.GetComponent<GUIText>().text = Name;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		
		}
	}
}
