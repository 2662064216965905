/// <summary>
/// Animation states; bossView holds a boss still during its intro.
/// </summary>
public enum EnemyAniState0 {
	play,
	hit,
	die,
	bossView
}
