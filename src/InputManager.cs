using UnityEngine;

/// <summary>
/// Input holder kept by BallGeneration; the paddle reads its input itself, so nothing here is called.
/// </summary>
public class InputManager : MonoBehaviour {
}
