using UnityEngine;

/// <summary>
/// Swings the bat it is added to: a short rotation about the table's depth axis over a few frames,
/// then it removes itself.
/// </summary>
public class BatAnimationController : MonoBehaviour {

	public float swingAngle = 30f;
	public int swingFrames = 5;

	int miDirection;
	int miFrame;

	public void init (int direction) {
		miDirection = direction;
		miFrame = 0;
	}

	void Update () {
		transform.rotation = Quaternion.AngleAxis(miDirection * swingAngle / swingFrames, Vector3.forward) * transform.rotation;
		miFrame++;
		if (miFrame >= swingFrames) {
			Destroy(this);
		}
	}
}
