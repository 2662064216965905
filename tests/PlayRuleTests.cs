/*
 * Checks the play level's rules one at a time against its live objects. Each test starts a level
 * with Game.Play or Game.Start and changes state directly, through fields such as gballs and
 * sballs or calls such as Hit, SetHealth and CallItem. It then moves time on with Game.Do waits
 * and reads the result from the HUD digits, the object states and PlayerPrefs. Many checks rest on
 * exact timings, so a wait sits just before or just after the moment a change is due.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the play jobs rest on: the HUD's rounds display, zombie damage, death and drops, the
// clear board's gold, the spawning and buffs per stage and step, and no clear before the last kill.
public class PlayRuleTests
{
	/// <summary>
	/// Unity adds "(Clone)" to the names of instantiated objects, so removing it leaves the
	/// prefab's name for comparing zombie kinds.
	/// </summary>
	static string Kind(Component z) { return z.name.Replace("(Clone)", ""); }

	[Fact]
	public void Hud_RoundsShowMagazineAndSpareMagazines_FullMagazineShowsFull_AmmoCapped()
	{
		_TopScript top = Game.Play();
		// Rounds show as magazine/spare magazines of 90. 180 is a full 90 plus one spare, so
		// "90/1" rather than "00/2". 91 is 1 plus one spare, so "01/1". 950 is capped at 900, so
		// "90/9".
		int[] rounds = { 180, 91, 0, 950 };
		string[] shown = { "90/1", "01/1", "00/0", "90/9" };
		for (int i = 0; i < rounds.Length; i++)
		{
			top.gballs = rounds[i];
			// A short wait lets the level refresh the HUD and apply the cap before the digits are
			// read.
			Game.Do("wait 0.03");
			Assert.Equal(shown[i], Game.Digits("BullNum"));
		}
		Assert.Equal(900, top.gballs);
		top.sballs = 7;
		Game.Do("wait 0.03");
		Assert.Equal("007", Game.Digits("DurNum"));
		top.sballs = 130;
		Game.Do("wait 0.03");
		// Durability is capped at 100, as rounds are capped at 900.
		Assert.Equal(100, top.sballs);
	}

	[Fact]
	public void Zombie_ZeroHealthStillStands_BelowZeroDiesOnceAndCounts_BodyGoesAfterTwoSeconds()
	{
		_TopScript top = Game.Play();
		EnemyAIScript z = Game.Zombies()[0];
		// A hit of 16 is expected to take this zombie to exactly zero health. At zero it only
		// plays the hit motion and the kill count stays 0.
		z.Hit(16, false);
		Assert.Equal(EnemyAniState0.hit, z.enemyAnistate);
		Assert.Equal(0, top.GetEnemys());
		z.Hit(0.5f, false);
		Assert.Equal(EnemyAniState0.die, z.enemyAnistate);
		Assert.False(z.GetComponent<CharacterController>().enabled);
		// A further hit on a dead zombie must not count it again, so the count stays at 1.
		z.Hit(10, false);
		Assert.Equal(1, top.GetEnemys());
		// The body must still be there at 1.8 s and gone by 2.2 s, which brackets the two-second
		// removal.
		Game.Do("wait 1.8");
		Assert.True(z.gameObject.active);
		Game.Do("wait 0.4");
		Assert.False(z.gameObject.active);
		Assert.Equal(5, Game.Zombies().Length);
	}

	// A swing's damage window can span two frames; it hits once.
	[Fact]
	public void ZombieAndBoss3InContact_HitOnceASwing()
	{
		foreach (string stage in new[] { "1-1", "3-6" })
		{
			_TopScript top = Game.Play("playStage", stage);
			Game.Do("wait 3.2");
			EnemyAIScript[] enemies = Game.Zombies();
			// Only the first enemy is left. On 3-6 the boss is the only enemy, so Skip(1) kills
			// nothing there.
			foreach (EnemyAIScript z in enemies.Skip(1)) z.Hit(100, false);
			enemies[0].transform.position = new Vector3(0, 0, 0.8f);
			float health = top.health;
			int hits = 0;
			bool hitLastFrame = false;
			// 120 frames of 0.03 s give 3.6 s of contact. A health change in two frames in a row
			// means one swing hit twice.
			for (int i = 0; i < 120; i++)
			{
				Game.Do("wait 0.03");
				bool hit = top.health != health;
				Assert.False(hit && hitLastFrame, stage + " hit again at frame " + i);
				if (hit) hits++;
				hitLastFrame = hit;
				health = top.health;
			}
			Assert.True(hits >= 3, stage + " hits " + hits);
		}
	}

	// Far from the player, a boss with every probe direction blocked keeps its heading.
	[Fact]
	public void Bosses_BoxedInOnAllSides_KeepGoing()
	{
		for (int stage = 1; stage <= 4; stage++)
		{
			Game.Play("playStage", stage + "-6");
			Game.Do("wait 3.2");
			GameObject.Find("Player").transform.position = new Vector3(-10, 0, -10);
			Game.Zombies().Single().transform.position = new Vector3(14, 0, 14);
			// Each row is x, z, width and depth of a thin wall 0.5 from the boss at (14, 14): one
			// on each side.
			float[,] walls = { { 14.5f, 14, 0.2f, 1.2f }, { 13.5f, 14, 0.2f, 1.2f }, { 14, 14.5f, 1.2f, 0.2f }, { 14, 13.5f, 1.2f, 0.2f } };
			for (int i = 0; i < 4; i++)
			{
				GameObject wall = new GameObject("wall");
				wall.transform.position = new Vector3(walls[i, 0], 1, walls[i, 1]);
				wall.AddComponent<BoxCollider>().size = new Vector3(walls[i, 2], 2, walls[i, 3]);
			}
			Game.Do("wait 1");
			// Only the absence of a logged exception is checked, while the player stays far away
			// at (-10, -10).
			Assert.False(Game.Said("[exception]"), "boss " + stage);
		}
	}

	[Fact]
	public void Drops_ChosenByNeed_HealthThenRoundsThenDurabilityThenSpiritElseGold()
	{
		_TopScript top = Game.Play();
		ItemScript items = Game.Get<ItemScript>("item");
		string[] types = { "P", "B", "D", "S", "G" };
		for (int i = 0; i < types.Length; i++)
		{
			// init clears the previous case's drop, so exactly one visible drop is looked for each
			// time.
			items.init();
			// SetHealth takes a change, so -60 leaves 40 of 100 health and the health drop wins.
			// Each later case first fills what the case before it emptied.
			if (i == 0) top.SetHealth(-60);
			if (i == 1) { top.SetHealth(100); top.gballs = 150; }
			if (i == 2) { top.gballs = 900; top.sballs = 30; }
			if (i == 3) { top.sballs = 100; top.SetSpirit(-60); }
			if (i == 4) top.SetSpirit(100);
			items.CallItem(new Vector3(5, 0, 5));
			Assert.Equal(types[i], items.iObj.Single(d => d.isView).type);
		}
		int gold = top.Gold;
		// Destroying the items while the gold drop is still showing is expected to add 10 gold and
		// save the new total.
		items.objDestroy();
		Assert.Equal(gold + 10, top.Gold);
		Assert.Equal(gold + 10, PlayerPrefs.GetInt("PlayerGold"));
	}

	[Fact]
	public void ClearBoard_TenHealthPerTickTimesStageAndStepRate_RestDropped_UnlockNoticeAt1_4_NoNextAfter4_6()
	{
		_TopScript top = Game.Play("playStage", "1-4");
		// Health 95 is 9 whole tens with the 5 dropped. At the 1-4 rate of 19 that gives 9 × 19 =
		// 171, and the total shown is 10 more, 181.
		top.SetHealth(-5);
		foreach (EnemyAIScript z in Game.Zombies()) z.Hit(100, false);
		Game.Do("wait 8");
		Assert.Equal(PlayState.clear, top.pState);
		Assert.Equal("*19", Game.Digits("ClearHpRate"));
		Assert.Equal("171", Game.Digits("ClearHpGold"));
		Assert.Equal("181", Game.Digits("ClearGold"));
		Assert.Equal(181, PlayerPrefs.GetInt("PlayerGold"));
		// Clearing step 4 brings the unlock notice. Clearing 4-6, the last step of the last stage,
		// must show neither that notice nor a next button.
		Assert.True(Game.Shows("unlock_notice") && Game.Shows("button_Next_002"));

		top = Game.Play("playStage", "4-6");
		Game.Do("wait 3.2");
		Game.Zombies().Single().Hit(1000, false);
		Game.Do("wait 3");
		Assert.Equal(PlayState.clear, top.pState);
		Assert.False(Game.Shows("unlock_notice") || Game.Shows("button_Next_002"));
	}

	[Fact]
	public void Spawning_SixZombiesAtTheStagePointsByKind_DifficultyStats_RestartPutsAwayTheOld_BossAloneOnStep6()
	{
		Game.Start("play", "playStage", "2-1");
		_TopScript top = Game.Top;
		EnemyManagerScript manager = Game.Get<EnemyManagerScript>("EnemySpawn");
		// Stage points are indexed from zero, so stage 2 uses index 1.
		Transform[] points = manager.stagePoints[1].point;
		EnemyAIScript[] zombies = Game.Zombies();
		Assert.Equal(6, top.totalEnemys);
		string[] kinds = { "zombie_female", "zombie_male", "zombie_fat" };
		for (int i = 0; i < points.Length; i++)
		{
			EnemyAIScript z = zombies.Single(e => e.transform.position == points[i].position);
			// Kinds cycle by point index: female, male, fat, then again.
			Assert.Equal(kinds[i % 3], Kind(z));
			Assert.Equal(1.0f, z.speed);
		}
		Game.Do("wait 3.5");
		zombies[0].Hit(100, false);
		// Difficulty 2 applies on the restart. Zombies there are expected at speed 1.5 and damage
		// 3, against 1.0 at the default difficulty.
		controllScript.SetType(2);
		Game.Do("background", "tap button_Restart", "tap popup_Button_yes");
		Assert.Equal(0, top.GetEnemys());
		Assert.Equal(6, Game.Zombies().Length);
		Assert.True(Game.Zombies().All(z => z.enemyAnistate == EnemyAniState0.play && z.speed == 1.5f && z.damage == 3));

		Game.Start("play", "playStage", "3-6");
		Assert.Equal("boss3", Kind(Game.Zombies().Single()));
		Assert.Equal(1, Game.Top.totalEnemys);
	}

	[Fact]
	public void Buffs_StepNBuffsItsFirstNMinus1Zombies_DamageHealthSpeedInTurn()
	{
		Game.Start("play", "playStage", "1-5");
		Transform[] points = Game.Get<EnemyManagerScript>("EnemySpawn").stagePoints[0].point;
		EnemyAIScript[] zombies = Game.Zombies();
		for (int i = 0; i < points.Length; i++)
		{
			EnemyAIScript z = zombies.Single(e => e.transform.position == points[i].position);
			// On step 5 the first four zombies get a buff each, in turn: point 0 damage, 1 health,
			// 2 speed, 3 damage again. Points 4 and 5 stay plain.
			Assert.Equal(i % 3 == 0 && i < 4 ? 2 : 1, z.damage);
			Assert.Equal(i == 2 ? 1.3f : 1.0f, z.speed, 3);
			z.Hit(20, false);
			// Only the health-buffed zombie survives a hit of 20.
			Assert.Equal(i == 1 ? EnemyAniState0.hit : EnemyAniState0.die, z.enemyAnistate);
		}
	}

	[Fact]
	public void TheStageIsNotClearedBeforeTheLastKill()
	{
		_TopScript top = Game.Play();
		foreach (EnemyAIScript z in Game.Zombies().Skip(1)) z.Hit(100, false);
		Game.Do("wait 0.5");
		Assert.Equal(PlayState.play, top.pState);
		// The "[ad]" line is logged on clear (see Job18), so its absence also shows the clear
		// never started.
		Assert.False(Game.Said("[ad]"));
	}
}
