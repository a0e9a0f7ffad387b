/// <summary>
/// Whether full-screen ads may show when the game comes back from the background.
/// </summary>
public enum eEXTERNAL_BackGround_FullAds {
	Activate,
	Deactivate
}
