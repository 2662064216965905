/*
 * Drives the menu level through Game with typed tap, drag, wait and pointer commands, each test
 * starting from its own PlayerPrefs. The checks look at what is shown, the textures of named
 * objects, saved prefs and the lines the host printed. Game.Start resets the host, the static
 * controllScript type and page, and the printed lines every time, so the tests do not depend on
 * their order. Saved progress goes in as comma-separated strings and comes back out through the
 * stage-select step textures.
 */
using UnityEngine;
using Xunit;

// Jobs 1-4, 6 and 7 of the menu level, played with taps and swipes as a player would.
public class MenuTests
{
	/// <summary>
	/// A saved stage progress; Job4 shows that on easy it leaves steps 1 and 2 of the first page
	/// cleared, step 3 open and step 4 locked.
	/// </summary>
	const string Stage1Done = "CCBAAA,AAAAAA,AAAAAA,AAAAAA";

	/// <summary>
	/// Local x of an object found by a path such as Help/page, used to read how far a page strip
	/// has scrolled.
	/// </summary>
	static float X(string path) { return GameObject.Find(path).transform.localPosition.x; }

	[Fact]
	public void Job1_MainMenu_ContinueThenEveryPageAndFacebook()
	{
		Game.Start("_main");
		Game.Do("tap B_Continue");
		Assert.True(Game.Shows("BG_0") && Game.Shows("skip"));
		Assert.False(Game.Shows("B_Continue"));
		// Once the story has been skipped, Continue leads straight to stage select, as the next
		// assertion checks.
		Game.Do("tap skip", "tap B_Back", "tap B_Continue");
		Assert.True(Game.Shows("Select_001"));
		Game.Do("tap B_Back", "tap B_Shop");
		Assert.True(Game.Shows("shop_Board"));
		Game.Do("tap B_Back", "tap B_Back", "tap Icon_Option");
		Assert.True(Game.Shows("Bar_0"));
		Game.Do("tap B_Back", "tap Icon_Tuto");
		Assert.True(Game.Shows("help_1"));
		Game.Do("tap skip", "tap Icon_Facebook");
		Assert.True(Game.Shows("B_Continue"));
		// Host.Print is routed into Game.Printed by Game.Start, so Said can find the url line the
		// Facebook icon prints.
		Assert.True(Game.Said("[url] http://www.facebook.com/"));
	}

	[Fact]
	public void NewGame_FirstShowsStory_LaterAsksAndYesWipesTheSave()
	{
		Game.Start("_main", "PlayerGold", 500, "my_stage_Level0", Stage1Done,
			"PlayerWeapon1", "D0000_100,G0000_900,G0100_80", "PlayerWeapon1_Current", "D00,G01");
		Game.Do("tap B_New");
		Assert.True(Game.Shows("BG_0"));
		Game.Do("tap skip", "tap B_Back", "tap B_New");
		Assert.Equal("title_new_game", Game.Texture("title"));
		Assert.Equal("msg_new_game_wipes_save", Game.Texture("msg"));
		// No must leave the save untouched, which the gold of 500 shows.
		Game.Do("tap No");
		Assert.False(Game.Shows("title"));
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerGold"));
		// Yes wipes the save: gold reads 10 on screen and in controllScript, step 2 locks again,
		// G01 leaves the saved weapon list and the current gun falls back to G00 with 900.
		Game.Do("tap B_New", "tap Yes");
		Assert.True(Game.Shows("Select_001"));
		Assert.Equal("10", Game.Digits("Stage/Gold"));
		Assert.Equal(10, controllScript.GetGold());
		Game.Do("tap Select_001");
		Assert.Equal("step_open", Game.Tex("Select_sub_1"));
		Assert.Equal("step_locked", Game.Tex("Select_sub_2"));
		Game.Do("tap B_Shop");
		WeaponScript weapons = Game.Get<WeaponScript>("Store");
		Assert.DoesNotContain("G01", PlayerPrefs.GetString("PlayerWeapon1"));
		Assert.Equal("G00", weapons.getPlayerWeapon().Gun.code);
		Assert.Equal(900, weapons.getPlayerWeapon().Gun.balls);
	}

	[Fact]
	public void Exit_NoClosesThePopup_YesQuits()
	{
		Game.Start("_main");
		Game.Do("tap B_Exit");
		Assert.Equal("title_exit", Game.Texture("title"));
		Assert.True(Game.Shows("Yes") && Game.Shows("No"));
		// The exit popup asks Yes or No and has no Ok button.
		Assert.False(Game.Shows("Ok"));
		Game.Do("tap No");
		Assert.False(Game.Shows("title") || Game.Shows("Yes"));
		Assert.False(Host.QuitRequested);
		Game.Do("tap B_Exit", "tap Yes");
		// Quitting is checked both through the host flag and through the printed quit line.
		Assert.True(Host.QuitRequested);
		Assert.True(Game.Said("[quit]"));
	}

	[Fact]
	public void Job2_Difficulty_CyclesWithItsTextureAndKeepsItsOwnProgress()
	{
		// No my_stage_Level0 is given, so on easy step 2 is locked; normal reads my_stage_Level1,
		// where it is open.
		Game.Start("_main", "ViewStory1", "y", "my_stage_Level1", "CBAAAA,AAAAAA,AAAAAA,AAAAAA");
		Assert.Equal("difficulty_easy", Game.Texture("B_difficulty"));
		Game.Do("tap B_difficulty");
		Assert.Equal("difficulty_normal", Game.Texture("B_difficulty"));
		// The difficulty cycles easy, normal, hard, easy, and the static type follows it: 1 on
		// normal, back to 0 on easy.
		Assert.Equal(1, controllScript.GetType());
		Game.Do("tap B_Continue", "tap Select_001");
		Assert.Equal("step_open", Game.Tex("Select_sub_2"));
		Game.Do("tap B_Back", "tap B_difficulty");
		Assert.Equal("difficulty_hard", Game.Texture("B_difficulty"));
		Game.Do("tap B_difficulty");
		Assert.Equal("difficulty_easy", Game.Texture("B_difficulty"));
		Assert.Equal(0, controllScript.GetType());
		Game.Do("tap B_Continue", "tap Select_001");
		Assert.Equal("step_locked", Game.Tex("Select_sub_2"));
	}

	[Fact]
	public void Job3_Story_CrossFadesScrollsInAndSkipsToStageSelect()
	{
		Game.Start("_main");
		Game.Do("tap B_Continue");
		Assert.Equal(0f, Program.Visible("BG_1").color.a);
		float textY = GameObject.Find("Story/Text").transform.localPosition.y;
		// Over 7 seconds BG_1 fades in while BG_0 fades out, and the story text rises from below
		// -0.9 to near -0.5.
		Game.Do("wait 7");
		Assert.True(Program.Visible("BG_1").color.a > 0.99f && Program.Visible("BG_0").color.a < 0.01f);
		float risen = GameObject.Find("Story/Text").transform.localPosition.y;
		Assert.True(textY < -0.9f && risen > -0.52f && risen < -0.45f, textY + " -> " + risen);
		Game.Do("tap skip");
		Assert.True(Game.Shows("Select_001"));
		Assert.False(Game.Shows("BG_0"));
	}

	[Fact]
	public void Job4_StageSelect_GoldAndStepsFromTheSave_OpenStepStartsPlay()
	{
		// ViewStory1 and ViewHelp are both set, so Continue goes straight to stage select and an
		// open step starts play with no help page.
		Game.Start("_main", "ViewStory1", "y", "ViewHelp", "y", "PlayerGold", 1250, "my_stage_Level0", Stage1Done);
		Game.Do("tap B_Continue");
		Assert.Equal("1250", Game.Digits("Stage/Gold"));
		Assert.False(Game.Shows("Select_sub_1"));
		Game.Do("tap Select_001");
		Assert.Equal("step_cleared", Game.Tex("Select_sub_1"));
		Assert.Equal("step_cleared", Game.Tex("Select_sub_2"));
		Assert.Equal("step_open", Game.Tex("Select_sub_3"));
		Assert.Equal("step_locked", Game.Tex("Select_sub_4"));
		// A locked step must neither save playStage nor load play.
		Game.Do("tap Select_sub_4");
		Assert.False(Game.Said("[level] play"));
		Assert.False(PlayerPrefs.HasKey("playStage"));
		Game.Do("tap Select_sub_3");
		// playStage is saved as page and step joined by a dash.
		Assert.Equal("1-3", PlayerPrefs.GetString("playStage"));
		Assert.True(Game.Said("[level] play"));
	}

	[Fact]
	public void StagePages_ArrowsAndSwipesMoveDotsAndTitle_WithinFourPages()
	{
		Game.Start("_main", "ViewStory1", "y");
		// Arrow_L on the first page leaves it there.
		Game.Do("tap B_Continue", "tap Arrow_L");
		Assert.Equal("page_dot_on", Game.Tex("Dot_0"));
		// Turning the page hides the step list opened on the previous page.
		Game.Do("tap Select_001", "tap Arrow_R");
		Assert.Equal("page_dot_on", Game.Tex("Dot_1"));
		Assert.Equal("page_dot_off", Game.Tex("Dot_0"));
		Assert.Equal("stage_title_2", Game.Texture("Title"));
		Assert.False(Game.Shows("Select_sub_1"));
		// A right-to-left drag moves one page forward.
		Game.Do("drag 600 240 200 240");
		Assert.Equal("page_dot_on", Game.Tex("Dot_2"));
		Game.Do("drag 790 300 10 300", "tap Arrow_R");
		Assert.Equal("page_dot_on", Game.Tex("Dot_3"));
		Assert.Equal("stage_title_4", Game.Texture("Title"));
		// Page 4 is the last, since the strip stops at -3 times 0.527, the width of one page in
		// local units.
		Assert.Equal(-3 * 0.527f, X("Stage/Stages"), 3);
		// A left-to-right drag moves one page back.
		Game.Do("drag 200 240 600 240");
		Assert.Equal("page_dot_on", Game.Tex("Dot_2"));
		Game.Do("tap Select_003");
		Assert.True(Game.Shows("Select_sub_1"));
		Assert.Equal("step_locked", Game.Tex("Select_sub_1"));
	}

	[Fact]
	public void FirstStartOfStep1_ShowsHelpFirst_ThenSkipPlays1_1()
	{
		// ViewHelp is not set, so step 1 first shows help and saves playStage as 1-0; skipping the
		// help changes it to 1-1 and loads play.
		Game.Start("_main", "ViewStory1", "y");
		Game.Do("tap B_Continue", "tap Select_001", "tap Select_sub_1");
		Assert.True(Game.Shows("help_1"));
		Assert.False(Game.Said("[level] play") || Game.Said("[exception]"));
		Assert.Equal("1-0", PlayerPrefs.GetString("playStage"));
		Game.Do("tap skip");
		Assert.Equal("1-1", PlayerPrefs.GetString("playStage"));
		Assert.True(Game.Said("[level] play"));
	}

	[Fact]
	public void Job6_Options_SlidersSaveAndApplyBothVolumes()
	{
		Game.Start("_main", "op_Back", 0.75f, "op_effect", 0.6f);
		// Saved volumes are applied at start: the menu music prints at 0.75, which lights bars up
		// to Bar_7.
		Assert.True(Game.Said("bgm_main vol 0.75"));
		Game.Do("tap Icon_Option");
		Assert.Equal("volume_on", Game.Tex("Option/Music/Bar_7"));
		Assert.Equal("volume_off", Game.Tex("Option/Music/Bar_8"));
		// Pressing at 465,266 sets the music to 0.45 and at 405,166 the effects to 0.25; both are
		// saved and the music reaches the camera's AudioSource.
		Game.Do("down 0 465 266", "move 0 465 266", "up 0", "down 0 405 166", "move 0 405 166", "up 0");
		Assert.Equal(0.45f, PlayerPrefs.GetFloat("op_Back"), 3);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("op_effect"), 3);
		Assert.Equal(0.45f, Game.Get<AudioSource>("MainCamera").volume, 3);
		Assert.Equal("volume_on", Game.Tex("Option/Music/Bar_4"));
		Assert.Equal("volume_off", Game.Tex("Option/Music/Bar_5"));
		Assert.Equal("volume_on", Game.Tex("Option/Effect/Bar_2"));
		Assert.Equal("volume_off", Game.Tex("Option/Effect/Bar_3"));
		Game.Do("tap B_Back");
		// Leaving the options plays the click at the new effect volume.
		Assert.True(Game.Said("[audio] AudioScript: click vol 0.25"));
		Assert.True(Game.Shows("B_Continue"));
	}

	[Fact]
	public void Job7_Help_AdvancesAfter10s_SwipesAndSkipsToMain()
	{
		Game.Start("_main");
		// Help turns a page only after 10 seconds: at 9.5 s the strip is still at 0 and by 11 s it
		// is at -1.
		Game.Do("tap Icon_Tuto", "wait 9.5");
		Assert.Equal(0f, X("Help/page"));
		Game.Do("wait 1.5");
		Assert.Equal(-1f, X("Help/page"));
		Game.Do("drag 700 240 300 240");
		Assert.Equal(-2f, X("Help/page"));
		Game.Do("tap skip");
		Assert.True(Game.Shows("B_Continue"));
		Assert.False(Game.Shows("help_1"));
		Game.Do("tap Icon_Tuto");
		// Reopening help starts again at the first page.
		Assert.Equal(0f, X("Help/page"));
	}
}
