using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows every ScreenManager of the scene, also those made later by Instantiate, and decides which
/// groups take input.
/// </summary>
public class SharedScreenManagerHandler : MonoBehaviour {

	public static SharedScreenManagerHandler Instance;

	static List<ScreenManager> mScreenManagers = new List<ScreenManager>();

	void Awake()
	{
		Instance = this;
	}

	public static void Register(ScreenManager manager)
	{
		mScreenManagers.RemoveAll(m => m == null);
		mScreenManagers.Add(manager);
	}

	public static void Unregister(ScreenManager manager)
	{
		mScreenManagers.Remove(manager);
	}

	/// <summary>
	/// The managers of the named groups take input, all others don't.
	/// </summary>
	public void SetActiveScreenManagerGroup(string[] groups)
	{
		mScreenManagers.RemoveAll(m => m == null);
		foreach (ScreenManager manager in mScreenManagers)
		{
			if (System.Array.IndexOf(groups, manager._groupName) >= 0)
			{
				manager.EnableInput();
			}
			else
			{
				manager.DisableInput();
			}
		}
	}
}
