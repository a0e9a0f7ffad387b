using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game as the start does (its scenes, an edition, its own saved-progress file) and
/// plays player commands against it; what the game prints is kept in Out.
/// </summary>
public abstract class GameTest
{
	protected StringWriter Out = new StringWriter();
	protected string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	/// <summary>A fresh process: the engine and the game's static state as a new start has them.</summary>
	protected void Start(eEXTERNAL_Build_Type edition = eEXTERNAL_Build_Type.Free)
	{
		Engine.Reset();
		foreach (FieldInfo f in typeof(EventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		BallGeneration._iplayerServeCount = BallGeneration._iaiServeCount = BallGeneration._iserveChange = 0;
		PhoneServices.Paid = false;
		PhoneServices.Requests.Clear();
		PhoneServices.Achievements.Clear();
		Out = new StringWriter();
		Engine.Out = Out;
		PlayerPrefs.FilePath = Prefs;
		ExternalInterfaceHandler.Instance.BuildType = edition;
		GameScenes.Register();
		Application.LoadLevel(0);
		Do("wait 4");
	}

	/// <summary>Runs player commands, one a line.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Player.Execute(command);
	}

	/// <summary>What the player sees now: the output of `show`.</summary>
	protected string Screen()
	{
		int from = Out.GetStringBuilder().Length;
		Do("show");
		return Out.ToString().Substring(from);
	}

	protected static bool Visible(string name) { return GameObject.Find(name) != null; }
}
