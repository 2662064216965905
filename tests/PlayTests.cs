/*
 * Plays the level through touch, key and tap commands sent with Game.Do, then checks the resulting
 * state, HUD digits, textures and log lines. Touch positions come from the on-screen rects of the
 * pads, so a layout change moves the touches with it. A finger put down with "down f x y" stays
 * down until a matching "up f", and several tests rely on that to hold fire or movement across
 * waits. Counts of log lines, read through Game.Printed, tell apart a sound played once from one
 * played again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 8-21 of the play level, played with touches on the level the program builds.
public class PlayTests
{
	static Vector2 Centre(string pad)
	{
		// The midpoint of the pad's screen rect keeps the touch inside the pad whatever its size.
		Rect r = Program.Visible(pad).GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	// A double tap on a pad with finger f, left held down.
	static void DoubleTapHold(int f, string pad)
	{
		Vector2 c = Centre(pad);
		string down = "down " + f + " " + c.x + " " + c.y;
		// The finger is left down, so every caller must send "up f" later or the hold carries into
		// later steps.
		Game.Do(down, "up " + f, down);
	}

	/// <summary>
	/// Counts matching log lines, where Said only tells whether any matched. Job10 needs this to
	/// see that the reload sound played once.
	/// </summary>
	static int Count(string text) { return Game.Printed.Count(l => l.Contains(text)); }

	static string[] Printed(string text) { return Game.Printed.Where(l => l.Contains(text)).ToArray(); }

	[Fact]
	public void Job8_StageFromSave_IntroThenPlay_HudShowsCountsAndBars()
	{
		// The saved stage "2-3" and 345 gold are what the HUD and spawn point must reflect.
		Game.Start("play", "playStage", "2-3", "PlayerGold", 345);
		_TopScript top = Game.Top;
		Assert.Equal(PlayState.ready, top.pState);
		Assert.True(GameObject.Find("subCamera").active);
		Assert.False(Game.Shows("FireJoystick"));
		// The intro runs about 3.5 s. Before that the state is ready, with the sub camera on and
		// no fire pad.
		Game.Do("wait 3.5");
		Assert.Equal(PlayState.play, top.pState);
		Assert.Equal(2, top.iStage);
		Assert.Equal(3, top.iStep);
		Assert.Equal(GameObject.Find("playerSpwan/p2").transform.position, GameObject.Find("Player").transform.position);
		Assert.True(Game.Shows("FireJoystick") && Game.Shows("MoveJoystick"));
		// Kills/total as "000/6" and gold padded to five digits, "00345".
		Assert.Equal("000/6", Game.Digits("enemyNum"));
		Assert.Equal("90/9", Game.Digits("BullNum"));
		Assert.Equal("100", Game.Digits("DurNum"));
		Assert.Equal("00345", Game.Digits("goldNum"));
		float full = Program.Visible("hp_bar").pixelInset.width;
		// Health goes from 100 to 35, so the bar must shrink to 35% of its full width.
		top.SetHealth(-65);
		Game.Do("wait 0.1");
		Assert.True(Program.Visible("_controll").color.a > 0.5f);
		Assert.Equal(full * 0.35f, Program.Visible("hp_bar").pixelInset.width, 2);
		// The red _controll flash must fade to zero within 0.8 s, while the blood pulse stays on
		// at low health.
		Game.Do("wait 0.7");
		Assert.Equal(0f, Program.Visible("_controll").color.a);
		Assert.True(Program.Visible("bloodPulse").color.a > 0f);
	}

	[Fact]
	public void Job9_LeftStickMoves_SwipeTurns_MinuteWithoutTouchPauses()
	{
		_TopScript top = Game.Play();
		Transform player = GameObject.Find("Player").transform;
		Vector2 c = Centre("MoveJoystick");
		// Holding 70 pixels above the stick's centre for one second should carry the player more
		// than one unit along +z.
		Game.Do("down 0 " + c.x + " " + (c.y + 70));
		Game.Do("wait 1");
		Game.Do("up 0");
		Assert.True(player.position.z > 1f, "moved " + player.position);
		float yaw = player.eulerAngles.y;
		Game.Do("drag 300 250 500 250");
		Assert.NotEqual(yaw, player.eulerAngles.y);
		// Invincibility keeps the zombies from ending the level during the minute without touches.
		top.invincibleState = true;
		Game.Do("wait 59");
		// The last touch was the drag, so play must still go on at 59 s and be paused by 61 s.
		Assert.Equal(PlayState.play, top.pState);
		Game.Do("wait 2");
		Assert.Equal(PlayState.pause, top.pState);
		Assert.True(Game.Shows("button_Resume"));
	}

	[Fact]
	public void Job10_Gun_DoubleTapHoldFires_RoundsCountDown_ReloadAfterMagazine_EmptyAlert()
	{
		// 93 rounds is 3 in the magazine and one spare magazine of 90.
		_TopScript top = Game.Play("PlayerWeapon1", "D0000_100,G0000_93");
		Game.Do("tap weaponChangeBtn");
		Assert.Equal("B", top.wType);
		DoubleTapHold(1, "FireJoystick");
		Game.Do("wait 0.5");
		Assert.True(top.gballs < 93);
		// Fire until the magazine is spent (rounds reach 90), for at most 60 frames. The next
		// magazine then loads with a single reload and no spare left, "90/0".
		for (int i = 0; i < 60 && top.gballs > 90; i++) Game.Do("wait 0.03");
		Game.Do("wait 0.1");
		Assert.Equal(1, Count("gun_reload"));
		Assert.Equal("90/0", Game.Digits("BullNum"));
		// With the finger still held, the last round is fired and the empty alert and sound
		// follow.
		top.gballs = 1;
		Game.Do("wait 2.5");
		Assert.Equal(0, top.gballs);
		Assert.True(Game.Shows("GBulletAlert"));
		Assert.True(Game.Said("gun_empty"));
		Game.Do("up 1");
	}

	[Fact]
	public void Job11_Sword_SwingsKillZombiesInFront_DurabilityWears()
	{
		_TopScript top = Game.Play();
		Game.Do("wait 2.5");
		Assert.Equal("A", top.wType);
		DoubleTapHold(1, "FireJoystick");
		Game.Do("wait 4");
		Game.Do("up 1");
		Assert.True(Game.Said("sword_swing"));
		Assert.True(top.GetEnemys() > 0, "kills " + top.GetEnemys());
		Assert.True(top.sballs < 100, "durability " + top.sballs);
		// DurNum pads durability with zeros, so they are trimmed before comparing with the number.
		Assert.Equal(top.sballs.ToString(), Game.Digits("DurNum").TrimStart('0'));
		// Two weapon changes must lead back to the sword.
		Game.Do("tap weaponChangeBtn", "tap weaponChangeBtn");
		Assert.Equal("A", top.wType);
	}

	[Fact]
	public void Job12_RollCosts15Spirit_SkillCosts60AndHitsAround()
	{
		_TopScript top = Game.Play();
		float least = 100;
		DoubleTapHold(1, "JumpJoystick");
		// The lowest spirit over 15 frames catches the roll's cost, 100 - 15 = 85, before any
		// recovery shows.
		for (int i = 0; i < 15; i++) { Game.Do("wait 0.03"); least = Mathf.Min(least, top.spirit); }
		Game.Do("up 1");
		Assert.Equal(85f, least);
		Assert.True(GameObject.Find("dumy").animation.IsPlaying("Roll"));
		// The wait must bring spirit back to full. Otherwise the skill's low point could not be
		// exactly 100 - 60 = 40.
		Game.Do("wait 2.5");
		least = 100;
		int hits = Count("zombie_hit");
		DoubleTapHold(1, "RunJoystick");
		for (int i = 0; i < 40; i++) { Game.Do("wait 0.03"); least = Mathf.Min(least, top.spirit); }
		Game.Do("up 1");
		Assert.Equal(40f, least);
		Assert.True(Game.Said("skill_blast"));
		// The skill must hit zombies, seen as more hit sounds than before it.
		Assert.True(Count("zombie_hit") > hits);
	}

	[Fact]
	public void Job13_ZombiesSpawnChaseAttack_ShotOneDiesAndCounts()
	{
		_TopScript top = Game.Play("playStage", "3-2");
		EnemyAIScript[] zombies = Game.Zombies();
		Assert.Equal(6, zombies.Length);
		Assert.Equal(6, top.totalEnemys);
		Vector3 player = GameObject.Find("Player").transform.position;
		float far = zombies.Min(z => Vector3.Distance(z.transform.position, player));
		Game.Do("wait 3");
		// Within 3 s the nearest zombie must close in by more than 2 units and hurt the player.
		Assert.True(zombies.Min(z => Vector3.Distance(z.transform.position, player)) < far - 2f);
		Assert.True(top.health < 100);
		Game.Do("tap weaponChangeBtn");
		DoubleTapHold(1, "FireJoystick");
		Game.Do("wait 3");
		Game.Do("up 1");
		Assert.True(Game.Said("zombie_hit") && Game.Said("zombie_die"));
		Assert.True(top.GetEnemys() > 0);
		// The kill count is padded to three digits. At most 6 kills keeps it a single digit after
		// "00".
		Assert.Equal("00" + top.GetEnemys() + "/6", Game.Digits("enemyNum"));
		Assert.Equal(top.GetEnemys(), zombies.Count(z => z.enemyAnistate == EnemyAniState0.die));
	}

	[Fact]
	public void Job14_Step6_BossViewWithBossMusic_ThenTheBossFights()
	{
		Game.Start("play", "playStage", "1-6");
		_TopScript top = Game.Top;
		// After the 3.5 s intro, step 6 shows the boss view with boss music and no fire pad. The
		// fight begins about 3.2 s later.
		Game.Do("wait 3.5");
		EnemyAIScript boss = Game.Zombies().Single();
		Assert.Equal("boss1", boss.name.Replace("(Clone)", ""));
		Assert.Equal(PlayState.bossView, top.pState);
		Assert.Equal(EnemyAniState0.bossView, boss.enemyAnistate);
		Assert.True(Game.Said("[audio] MainCamera: bgm_boss"));
		Assert.False(Game.Shows("FireJoystick"));
		Game.Do("wait 3.2");
		Assert.Equal(PlayState.play, top.pState);
		Assert.True(Game.Shows("FireJoystick"));
		Game.Do("wait 5");
		Assert.True(top.health < 100, "health " + top.health);
	}

	[Fact]
	public void Job15_DropIsPickedUpByWalkingOntoIt_LastsThirtySeconds_RadarShowsIt()
	{
		_TopScript top = Game.Play();
		top.invincibleState = true;
		// Health 40 makes the drop a health drop, by the need order in PlayRuleTests.
		top.SetHealth(-60);
		ItemScript items = Game.Get<ItemScript>("item");
		items.CallItem(new Vector3(0, 0, 2.5f));
		Game.Do("wait 0.1");
		Assert.NotNull(GameObject.Find("drop_health"));
		// The radar is expected to draw one blip for each of the six zombies, plus a separate one
		// for the drop.
		Assert.Equal(6, Host.GUIDrawn.Count(g => g.Texture != null && g.Texture.name.StartsWith("radar_blip") && g.Texture.name != "radar_blip_item"));
		Assert.Equal(1, Host.GUIDrawn.Count(g => g.Texture != null && g.Texture.name == "radar_blip_item"));
		Vector2 c = Centre("MoveJoystick");
		// Walking forward for 1.5 s reaches the drop at z = 2.5. Picking it up adds 30, from 40 to
		// 70.
		Game.Do("down 0 " + c.x + " " + (c.y + 70), "wait 1.5", "up 0");
		Assert.Null(GameObject.Find("drop_health"));
		Assert.Equal(70f, top.health);
		items.CallItem(new Vector3(10, 0, -10));
		// The second drop, gold here, must still exist at 29 s and be gone by 30.2 s.
		Game.Do("wait 29");
		Assert.NotNull(GameObject.Find("drop_gold"));
		Game.Do("wait 1.2");
		Assert.Null(GameObject.Find("drop_gold"));
	}

	[Fact]
	public void Job16_BoughtHealthItemHealsOnce()
	{
		// The save owns health item P00 with 30 and has it as the current item.
		_TopScript top = Game.Play("PlayerWeapon1", "D0000_100,G0000_900,P0000_30", "PlayerWeapon1_Current", "D00,G00,P00");
		Assert.Equal("health_item_30", Game.Texture("HpItem"));
		Assert.Equal("hp_slot_full", Game.Texture("HpItemSlot"));
		top.SetHealth(-50);
		Game.Do("tap HpItem");
		// One use heals 30, from 50 to 80, and empties the slot.
		Assert.Equal(80f, top.health);
		Assert.False(Game.Shows("HpItem"));
		Assert.Equal("hp_slot_empty", Game.Texture("HpItemSlot"));
		top.SetHealth(-50);
		Vector2 c = Centre("HpItemSlot");
		// Tapping the empty slot must heal nothing, leaving 100 - 50 - 50 = 30 after the earlier
		// heal.
		Game.Do("tap " + c.x + " " + c.y);
		Assert.Equal(30f, top.health);
	}

	[Fact]
	public void Job17_PauseBoard_EscapeAndResume_RestartAndQuitAskFirst()
	{
		_TopScript top = Game.Play();
		Game.Do("background");
		Assert.Equal(PlayState.pause, top.pState);
		Assert.True(Game.Shows("button_Resume") && !Game.Shows("FireJoystick"));
		// Pause stops time, so waits alone could not move play on here.
		Assert.Equal(0f, Time.timeScale);
		// A touch that begins beside the buttons and ends on Resume presses nothing, before and
		// after a button was pressed.
		string[] slideOntoResume = { "down 1 100 300", "move 1 400 298", "up 1" };
		Game.Do(slideOntoResume);
		Assert.Equal(PlayState.pause, top.pState);
		Game.Do("key Escape");
		Assert.Equal(PlayState.play, top.pState);
		Game.Do("background", "tap button_Resume");
		Assert.Equal(PlayState.play, top.pState);
		Assert.True(Game.Shows("FireJoystick"));
		Game.Do("background");
		Game.Do(slideOntoResume);
		Assert.Equal(PlayState.pause, top.pState);
		Assert.False(Game.Said("[exception]"));
		Game.Do("key Escape");
		top.SetHealth(-40);
		// Restart first asks, and the state stays paused until yes is tapped.
		Game.Do("background", "tap button_Restart");
		Assert.True(Game.Shows("popup_title_restart"));
		Assert.Equal(PlayState.pause, top.pState);
		Game.Do("tap popup_Button_yes");
		Assert.Equal(PlayState.ready, top.pState);
		// A restart puts health back to full and replays the intro camera.
		Assert.Equal(100f, top.health);
		Assert.True(GameObject.Find("subCamera").active);
		Game.Do("wait 3.5", "background", "tap button_Shop");
		Assert.True(Game.Shows("popup_title_store"));
		Game.Do("tap popup_Button_no", "tap button_Quit");
		Assert.True(Game.Shows("popup_title_main"));
		Assert.Equal(PlayState.pause, top.pState);
		Game.Do("tap popup_Button_yes", "wait 0.5");
		// Quitting with yes loads the main level. It is expected twice in the log by now, and the
		// main menu's Continue button shows.
		Assert.Equal(2, Count("[level] _main"));
		Assert.True(Game.Shows("B_Continue"));
	}

	[Fact]
	public void Job18_LastKill_WinMotion_ClearBoardTurnsHealthIntoGold_SavesProgress_NextStep()
	{
		_TopScript top = Game.Play();
		// Health 65 is 6 tens. At the 1-1 rate of 10 that gives 60, and the total shown is 10
		// more, 70.
		top.SetHealth(-35);
		foreach (EnemyAIScript z in Game.Zombies()) z.Hit(100, false);
		Game.Do("wait 0.1");
		Assert.Equal(PlayState.clear_Win, top.pState);
		Assert.True(GameObject.Find("dumy").animation.IsPlaying("Win"));
		Assert.True(Game.Said("[ad]"));
		// Progress is saved at the winning kill, before the clear board: step 1 cleared and step 2
		// opened.
		Assert.Equal("CBAAAA,AAAAAA,AAAAAA,AAAAAA", PlayerPrefs.GetString("my_stage_Level0"));
		// The win motion lasts about 2.6 s before the clear board shows.
		Game.Do("wait 2.6");
		Assert.Equal(PlayState.clear, top.pState);
		Assert.True(Game.Shows("clear_title"));
		Game.Do("wait 4");
		Assert.Equal("*10", Game.Digits("ClearHpRate"));
		Assert.Equal("60", Game.Digits("ClearHpGold"));
		Assert.Equal("70", Game.Digits("ClearGold"));
		Assert.Equal(70, PlayerPrefs.GetInt("PlayerGold"));
		Game.Do("tap button_Next_002");
		// Next moves to step 2, saves "1-2" and starts it with the kill count back at zero and six
		// new zombies.
		Assert.Equal(2, top.iStep);
		Assert.Equal("1-2", PlayerPrefs.GetString("playStage"));
		Game.Do("wait 0.2");
		Assert.Equal(PlayState.play, top.pState);
		Assert.Equal(0, top.GetEnemys());
		Assert.Equal(6, Game.Zombies().Length);
	}

	[Fact]
	public void Job19_HealthZero_DieMotion_FailBoard_RetryThenQuit()
	{
		_TopScript top = Game.Play();
		top.SetHealth(-100);
		Game.Do("wait 0.1");
		Assert.Equal(PlayState.fail_Die, top.pState);
		Assert.True(GameObject.Find("dumy").animation.IsPlaying("Die"));
		// The die motion runs about 2.1 s before the fail board.
		Game.Do("wait 2.1");
		Assert.Equal(PlayState.fail, top.pState);
		Assert.True(Game.Shows("fail_title") && Game.Shows("Button_yes_fail_off"));
		// Retry restarts the same step at full health through the intro.
		Game.Do("tap Button_yes_fail_off");
		Assert.Equal(PlayState.ready, top.pState);
		Assert.Equal(100f, top.health);
		Game.Do("wait 3.5");
		Assert.Equal(PlayState.play, top.pState);
		top.SetHealth(-100);
		// No on the fail board returns to the main level.
		Game.Do("wait 2.2", "tap Button_no_fail_off", "wait 0.5");
		Assert.Equal(2, Count("[level] _main"));
		Assert.True(Game.Shows("B_Continue"));
	}

	[Fact]
	public void Job20_MusicFootWeaponAndZombieSounds_AtTheOptionVolumes()
	{
		// Music option 0.8 and effects 0.4. Music is expected to be logged at 0.50.
		_TopScript top = Game.Play("op_Back", 0.8f, "op_effect", 0.4f);
		Game.Do("background", "tap button_Restart", "tap popup_Button_yes", "wait 3.5");
		Assert.True(Game.Said("[audio] MainCamera: bgm_play vol 0.50 loop"));
		Vector2 c = Centre("MoveJoystick");
		Game.Do("down 0 " + c.x + " " + (c.y + 70), "wait 0.5", "up 0");
		DoubleTapHold(1, "FireJoystick");
		Game.Do("wait 0.6", "up 1", "tap weaponChangeBtn");
		DoubleTapHold(1, "FireJoystick");
		Game.Do("wait 0.6", "up 1");
		// Each source is set from the effects option (the sword at 1.5 times); a one-shot plays at
		// the source's volume.
		System.Func<string, string, bool> heard = (sound, vol) => Game.Printed.Exists(l => l.Contains(sound) && l.EndsWith(" vol " + vol));
		// The effects option of 0.40 becomes 0.60 for the sword, 0.40 × 1.5.
		Assert.True(heard("Player: foot_sand", "0.40") && heard("weaponManager: sword_swing", "0.60"));
		Assert.True(heard("weaponManager: gun_pistol_shot", "0.40"));
		Assert.True(heard(": zombie_idle", "0.40") && heard(": zombie_hit", "0.40"));
		top.SetHealth(-100);
		Game.Do("wait 2.2");
		Assert.True(Game.Said("[audio] MainCamera: bgm_result"));
	}

	[Fact]
	public void Job21_FpsCounter_PeriodicGC_FlashingAlert()
	{
		_TopScript top = Game.Play("PlayerWeapon1", "D0000_100,G0000_0");
		// The FPS text is expected to read "30.00" at once.
		Assert.Equal("30.00", GameObject.Find("FPS").guiText.text);
		int collections = System.GC.CollectionCount(2);
		// A gen-2 collection must happen within 1.1 s, counted through System.GC.
		Game.Do("tap weaponChangeBtn", "wait 1.1");
		Assert.True(System.GC.CollectionCount(2) > collections);
		GUITexture alert = Program.Visible("GBulletAlert");
		int switches = 0;
		// With no rounds the bullet alert flashes. Its alpha must change at least twice in 45
		// frames of 0.03 s.
		for (int i = 0; i < 45; i++)
		{
			float a = alert.color.a;
			Game.Do("wait 0.03");
			if (a != alert.color.a) switches++;
		}
		Assert.True(switches >= 2, "switches " + switches);
	}
}
