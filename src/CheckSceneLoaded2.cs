/*
 * Sets GameManager's scene-loaded flag and adds this object to the stadium list on start.
 */
using UnityEngine;

public class CheckSceneLoaded2 : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GameManager.instance.checksceneloaded2 = 1;
        gameComponent.instance.stadium.Add(this.gameObject);
    }
	
}
