/// <summary>
/// Four in-play popup states: hide, restart, gomain and gostore.
/// </summary>
public enum playPopupState {
	hide,
	restart,
	gomain,
	gostore
}
