/// <summary>
/// Top-level UI screens; None at 0 means no view.
/// </summary>
public enum ViewType{
	None,
	Dialog,
	Shop,
	Vampire,
	Map,
	Victory,
	CompareItem,
	ConfirmPopUp,
	Menu,
	Crafting,
	OptionWindow,
	PopUp
}
