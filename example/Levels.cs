using UnityEngine;

// The two levels of the game, registered for Application.LoadLevel as the build settings held them.
public static class Levels
{
	public static void Register()
	{
		Host.RegisterLevel("_main", MenuLevel.Build);
		Host.RegisterLevel("play", PlayLevel.Build);
	}
}
