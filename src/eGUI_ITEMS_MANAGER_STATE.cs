/// <summary>
/// Where a screen is in its life: its items moving in, in place and taking taps, moving out, gone.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE {
	Entering,
	Settled,
	Exiting,
	Exited
}
