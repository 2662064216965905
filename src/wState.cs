/// <summary>
/// Four ordered states: Lock, Open, Have and Equip, in that order.
/// </summary>
public enum wState {
	Lock,
	Open,
	Have,
	Equip
}
