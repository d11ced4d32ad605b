/// <summary>
/// An on/off switch that a tap or a sideways drag flips.
/// </summary>
public partial interface ISwitchButton {
	void OnClick();
	void OnDragEnd();
	void SetState();
}
