/// <summary>
/// The game's editions: which menu items, purchases and quit button they offer.
/// </summary>
public enum eEXTERNAL_Build_Type {
	Free,
	FreeWithAlphonso,
	Premium,
	Custom,
	CustomWithQuit,
	CustomWithIAP
}
