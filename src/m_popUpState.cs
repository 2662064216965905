/// <summary>
/// Five popup states named idle, exit, newgame, money and buy.
/// </summary>
public enum m_popUpState {
	idle,
	exit,
	newgame,
	money,
	buy
}
