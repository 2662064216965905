/*
 * Calls controllScript's static progress and gold methods directly, with the main level loaded.
 * Each difficulty saves its progress under "my_stage_Level" plus the number from GetType: four
 * comma-separated stages of six step letters. By these expectations, clearing a step turns its
 * letter to C and the next step's A to B. The letters are read into memory by readStage, which
 * must run after the save is changed for ClearStage to see the change.
 */
using UnityEngine;
using Xunit;

// Stage progress, unlocks, the player level and gold: what the play level's clear and the store rely on.
public class ProgressTests
{
	// Clears one step from the given saved progress of the current difficulty; returns what is saved.
	static string Clear(string saved, int stage, int step)
	{
		// The key follows the difficulty in force, so the helper works on that difficulty's
		// progress only.
		string key = "my_stage_Level" + controllScript.GetType();
		PlayerPrefs.SetString(key, saved);
		controllScript.readStage();
		controllScript.ClearStage(stage, step);
		return PlayerPrefs.GetString(key);
	}

	static string Steps(int stage)
	{
		// GetStage holds one char array per stage, indexed from zero.
		return new string((char[])controllScript.GetStage()[stage - 1]);
	}

	[Fact]
	public void ClearStage_MarksTheStepAndOpensTheNext()
	{
		Game.Start("_main");
		Assert.Equal("BAAAAA AAAAAA", Steps(1) + " " + Steps(2));
		Assert.Equal("CBAAAA,AAAAAA,AAAAAA,AAAAAA", Clear("BAAAAA,AAAAAA,AAAAAA,AAAAAA", 1, 1));
		// Clearing an already cleared step changes nothing.
		Assert.Equal("CCCAAA,AAAAAA,AAAAAA,AAAAAA", Clear("CCCAAA,AAAAAA,AAAAAA,AAAAAA", 1, 1));
		// Clearing step 6 opens step 1 of the next stage. If that stage has already moved on, it
		// is left as it is (next case).
		Assert.Equal("CCCCCC,BAAAAA,AAAAAA,AAAAAA", Clear("CCCCCB,AAAAAA,AAAAAA,AAAAAA", 1, 6));
		Assert.Equal("CCCCCC,CCBAAA,AAAAAA,AAAAAA", Clear("CCCCCC,CCBAAA,AAAAAA,AAAAAA", 1, 6));
		// Clearing 4-6 has nothing left to open.
		Assert.Equal("CCCCCC,CCCCCC,CCCCCC,CCCCCC", Clear("CCCCCC,CCCCCC,CCCCCC,CCCCCB", 4, 6));
		Clear("CBAAAA,AAAAAA,AAAAAA,AAAAAA", 1, 2);
		// ClearStage also updates the progress in memory, not only the save.
		Assert.Equal("CCBAAA", Steps(1));
	}

	[Fact]
	public void ClearStage_SavesUnderTheCurrentDifficultyOnly()
	{
		Game.Start("_main", "ViewStory1", "y", "my_stage_Level0", "CCCCBA,AAAAAA,AAAAAA,AAAAAA");
		// Two taps of B_difficulty are expected to move from difficulty 0 to 2. The progress then
		// goes under Level2, Level0 stays as it was and no Level1 key is written.
		Game.Do("tap B_difficulty", "tap B_difficulty", "tap B_Continue");
		controllScript.ClearStage(1, 1);
		Assert.Equal("CBAAAA,AAAAAA,AAAAAA,AAAAAA", PlayerPrefs.GetString("my_stage_Level2"));
		Assert.Equal("CCCCBA,AAAAAA,AAAAAA,AAAAAA", PlayerPrefs.GetString("my_stage_Level0"));
		Assert.False(PlayerPrefs.HasKey("my_stage_Level1"));
	}

	[Fact]
	public void PlayerLevel_CountsTheClearedUnlockSteps()
	{
		Game.Start("_main", "my_stage_Level0", "CCCCCC,CCCCCC,CCCCBA,AAAAAA");
		controllScript.readStage();
		Assert.Equal(5, controllScript.GetLevel());
	}

	[Fact]
	public void Gold_NeverGoesBelowZero()
	{
		Game.Start("_main", "PlayerGold", 10);
		// SetGold takes a change. A change that would go below zero returns false and leaves both
		// gold and the save alone, while reaching exactly zero is allowed.
		Assert.False(controllScript.SetGold(-15));
		Assert.Equal(10, controllScript.GetGold());
		Assert.Equal(10, PlayerPrefs.GetInt("PlayerGold"));
		Assert.True(controllScript.SetGold(-10));
		Assert.Equal(0, controllScript.GetGold());
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerGold"));
	}
}
