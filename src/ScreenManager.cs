using UnityEngine;

/// <summary>
/// Shows one screen of its group at a time: LoadScreen puts up a clone of the named screen prefab,
/// and the screen it replaces exits and is destroyed. Its group name decides, through
/// SharedScreenManagerHandler, whether its screen takes input.
/// </summary>
public class ScreenManager : MonoBehaviour {

	public string _groupName;
	public GameObject[] _screenPrefabs;
	public string defaultScreen;
	public string userdata = string.Empty;
	public GUIItemsManager mcurGUIItemsManager;

	public delegate void SubScreenDelegate(GUIItem item);
	public SubScreenDelegate subScreenDelegate;

	bool mbInputEnabled = true;

	void Awake()
	{
		SharedScreenManagerHandler.Register(this);
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(defaultScreen))
		{
			LoadScreen(defaultScreen);
		}
	}

	void OnDestroy()
	{
		SharedScreenManagerHandler.Unregister(this);
	}

	/// <summary>
	/// A name that none of the prefabs has, or null, is logged and changes nothing.
	/// </summary>
	public void LoadScreen(string screenName)
	{
		GameObject prefab = null;
		for (int i = 0; screenName != null && _screenPrefabs != null && i < _screenPrefabs.Length && prefab == null; i++)
		{
			if (_screenPrefabs[i] != null && _screenPrefabs[i].name == screenName)
			{
				prefab = _screenPrefabs[i];
			}
		}
		if (prefab == null)
		{
			Debug.Log(name + ": no screen " + (screenName ?? "null"));
			return;
		}
		GUIItemsManager previous = mcurGUIItemsManager;
		GameObject screen = Instantiate(prefab);
		mcurGUIItemsManager = screen.GetComponent<GUIItemsManager>();
		if (mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager._screenManager = this;
			mcurGUIItemsManager.itemManagerInteractionDisabled = !mbInputEnabled;
		}
		RemoveScreen(previous, null);
	}

	/// <summary>
	/// The screen exits, then this manager's object is destroyed.
	/// </summary>
	public void closeScreenManager()
	{
		GUIItemsManager current = mcurGUIItemsManager;
		mcurGUIItemsManager = null;
		RemoveScreen(current, delegate {
			if (this != null)
			{
				Destroy(gameObject);
			}
		});
	}

	/// <summary>
	/// Runs the screen's exit, then destroys it and calls then. A screen already gone or inactive
	/// goes at once; one already exiting keeps its exit.
	/// </summary>
	void RemoveScreen(GUIItemsManager screen, GUIItemsManager.actionComplete then)
	{
		if (screen == null || !screen.gameObject.activeInHierarchy)
		{
			if (screen != null)
			{
				Destroy(screen.gameObject);
			}
			if (then != null)
			{
				then();
			}
			return;
		}
		screen.itemManagerInteractionDisabled = true;
		screen.onExitCompleteCallBack += delegate {
			Destroy(screen.gameObject);
			if (then != null)
			{
				then();
			}
		};
		screen.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}

	public void EnableInput()
	{
		SetInput(true);
	}

	public void DisableInput()
	{
		SetInput(false);
	}

	void SetInput(bool on)
	{
		mbInputEnabled = on;
		if (mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager.itemManagerInteractionDisabled = !on;
		}
	}

	/// <summary>
	/// Destroys what a match leaves in the scene, the ball and the opponent, so a restart begins
	/// clean against a fresh opponent of the same challenger.
	/// </summary>
	public void RemoveAllPersistantGameObjects()
	{
		foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball"))
		{
			Destroy(ball);
		}
		foreach (AIController opponent in FindObjectsOfType<AIController>())
		{
			Destroy(opponent.gameObject);
		}
		AIManager.instance.generateAI(AIManager.instance.currentAiName);
	}
}
