/// <summary>
/// Names the play phases: ready, play, pause, bossView, clear, clear_Win, fail, fail_Die.
/// </summary>
public enum PlayState {
	ready,
	play,
	pause,
	bossView,
	clear,
	clear_Win,
	fail,
	fail_Die
}
