/// <summary>
/// Names three kinds of effect: flash, fade and tiling.
/// </summary>
public enum EffectType {
	Flash,
	Fade,
	Tiling
}
