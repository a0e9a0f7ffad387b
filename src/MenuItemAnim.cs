using UnityEngine;

/// <summary>
/// Moves its item from where it stands to _EndPos (a viewport position, as a GUITexture's) over
/// _fTime seconds. _EndPos is read on every step, so a change made after the start still counts.
/// The screen's GUIItemsManager steps it once a frame.
/// </summary>
public abstract class MenuItemAnim : MonoBehaviour {

	public Vector3 _EndPos;
	public float _fTime = 0.25f;

	Vector3 mvStartPos;
	float mfElapsed;

	public void Begin()
	{
		mvStartPos = transform.position;
		mfElapsed = 0f;
	}

	/// <summary>
	/// Advances by deltaTime; true once the item stands at _EndPos.
	/// </summary>
	public bool Step(float deltaTime)
	{
		mfElapsed += deltaTime;
		float t = _fTime > 0f ? Mathf.Clamp01(mfElapsed / _fTime) : 1f;
		transform.position = mvStartPos + (_EndPos - mvStartPos) * t;
		return t >= 1f;
	}
}
