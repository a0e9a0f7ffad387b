/*
 * Pulses the alpha of this object's GUIText material between minAlpha and maxAlpha. Each frame it
 * moves alpha at most changeSpeed toward the current target and flips the target when alpha
 * reaches either end.
 */
using UnityEngine;

public class MyPingPongValue : MonoBehaviour {
	
	public float changeSpeed;
	public float minAlpha;
	public float maxAlpha;
	
	private float targetAlpha;

	
	// Use this for initialization
	void Start () {
		targetAlpha = maxAlpha;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Mathf.Approximately(GetComponent<GUIText>().material.color.a, minAlpha))
		{
			targetAlpha = maxAlpha;
		}
		else if (Mathf.Approximately(GetComponent<GUIText>().material.color.a, maxAlpha))
		{
			targetAlpha = minAlpha;
		}
		
		// The step is per frame, not scaled by time. With changeSpeed 0.02, going from 0 to 1
		// takes 50 frames.
		GetComponent<GUIText>().material.color = new Color(
		     													GetComponent<GUIText>().material.color.r, 
		     													GetComponent<GUIText>().material.color.g, 
		     													GetComponent<GUIText>().material.color.b, 
		     													Mathf.MoveTowards(GetComponent<GUIText>().material.color.a, targetAlpha, changeSpeed)
															);
	}
}
