using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the stadium objects: stadium[0] is the first stadium, CheckSceneLoaded2 adds the second.
/// </summary>
public class gameComponent : MonoBehaviour {

	public List<GameObject> stadium = new List<GameObject>();

	public static gameComponent instance;

	void Awake () {
		instance = this;
	}
}
