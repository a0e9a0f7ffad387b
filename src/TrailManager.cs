using UnityEngine;

/// <summary>
/// Spawns a swipe trail prefab 10 units along the pointer ray on each press.
/// </summary>
public class TrailManager : MonoBehaviour {

	public GameObject swipeTrailPrefab;
	Transform swipeObjInScene;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 swipePos = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
			Instantiate(swipeTrailPrefab,swipePos,Quaternion.identity);
		}
	
	}
}
