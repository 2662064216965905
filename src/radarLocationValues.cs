/// <summary>
/// Nine grid positions, from topLeft to bottomRight, plus custom.
/// </summary>
public enum radarLocationValues {
	topLeft,
	topCenter,
	topRight,
	middleLeft,
	middleCenter,
	middleRight,
	bottomLeft,
	bottomCenter,
	bottomRight,
	custom
}
