/*
 * Drives the store on the main level with taps and reads back card textures, price digits, popups
 * and the saved weapon strings. Weapons save as a comma-separated list of code + two-digit grade +
 * "_" + rounds or durability, for example "G0000_900". The current choice saves separately as
 * codes only, such as "D00,G00". Each arrow tap moves the three visible cards by one, so Card_1
 * after two taps is the fourth card, G01.
 */
using UnityEngine;
using Xunit;

// Job 5, the store, and the weapon table and save format it rests on.
public class StoreTests
{
	/// <summary>
	/// With this progress the store shows G01 unlocked (see CardStates). With a fresh save it shows
	/// it locked.
	/// </summary>
	const string Level2 = "CCCCBA,AAAAAA,AAAAAA,AAAAAA";

	/// <summary>
	/// GameObject.Find returns only active objects, so a miss also covers hidden ones.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	// The pictures of all nine cards, three at a time, paging with the next arrow.
	static string Cards()
	{
		string s = "";
		for (int page = 0; page < 3; page++)
		{
			for (int slot = 0; slot < 3; slot++) s += Game.Tex("Store/Card_" + slot + "/W") + " ";
			// Three taps move a full page of three cards, so three pages show all nine.
			Game.Do("tap Arrow_002", "tap Arrow_002", "tap Arrow_002");
		}
		return s.Trim();
	}

	[Fact]
	public void Job5_Store_BuyG01_PriceTakenAndCardOwned()
	{
		Game.Start("_main", "PlayerGold", 1000, "my_stage_Level0", Level2);
		Game.Do("tap B_Shop", "tap Arrow_002", "tap Arrow_002");
		Assert.Equal("gun_G01", Game.Tex("Store/Card_1/W"));
		Assert.Equal("1000", Game.Digits("Store/Gold"));
		// 1000 gold and a price of 550 leave 450. The card then offers an upgrade for 200 and an
		// equip button.
		Assert.Equal("550", Game.Digits("Store/Card_1/bar_Buy1/Price"));
		Game.Do("tap bar_Buy1");
		Assert.Equal("title_buy", Game.Texture("title"));
		Assert.Equal("550", Game.Digits("PopUp/Obj_Popup/Gold"));
		Game.Do("tap Yes");
		Assert.False(Game.Shows("title"));
		Assert.Equal(450, PlayerPrefs.GetInt("PlayerGold"));
		Assert.Equal("450", Game.Digits("Store/Gold"));
		Assert.False(Game.Shows("bar_Buy1"));
		Assert.Equal("200", Game.Digits("Store/Card_1/bar_Update1/Price"));
		Assert.Equal("button_equip", Game.Texture("button_Equip1"));
		// The bought gun is appended at grade 00. Its round count is left open.
		Assert.StartsWith("D0000_100,G0000_900,G0100_", PlayerPrefs.GetString("PlayerWeapon1"));
	}

	[Fact]
	public void NotEnoughGold_MoneyPopupShowsShortfall_NothingTaken()
	{
		Game.Start("_main", "PlayerGold", 3, "my_stage_Level0", Level2, "PlayerWeapon1", "D0000_100,G0000_720");
		Game.Do("tap B_Shop", "tap Arrow_002", "tap Arrow_002", "tap bar_Buy1");
		Assert.Equal("title_not_enough_gold", Game.Texture("title"));
		// The popup shows the shortfall as a negative number: 3 - 550 = -547. For a refill costing
		// 5 it shows 3 - 5 = -2.
		Assert.Equal("-547", Game.Digits("PopUp/Obj_Popup/Gold"));
		Assert.True(Game.Shows("Ok"));
		Assert.False(Game.Shows("Yes"));
		Game.Do("tap Ok");
		Assert.False(Game.Shows("title"));
		Assert.True(Game.Shows("bar_Buy1"));
		Game.Do("tap WS_002");
		Assert.Equal("-2", Game.Digits("PopUp/Obj_Popup/Gold"));
		Game.Do("tap Ok");
		Assert.Equal(3, controllScript.GetGold());
		Assert.Equal("3", Game.Digits("Store/Gold"));
		Assert.Equal("D0000_100,G0000_720", PlayerPrefs.GetString("PlayerWeapon1"));
	}

	[Fact]
	public void Equip_MovesTheMarkAndSaves()
	{
		Game.Start("_main", "my_stage_Level0", Level2, "PlayerWeapon1", "D0000_100,G0000_900,G0100_160");
		Game.Do("tap B_Shop", "tap Arrow_002", "tap Arrow_002");
		Assert.Equal("equipped", Game.Texture("button_Equip0"));
		Assert.Equal("button_equip", Game.Texture("button_Equip1"));
		Game.Do("tap button_Equip1");
		Assert.Equal("D00,G01", PlayerPrefs.GetString("PlayerWeapon1_Current"));
		Assert.Equal("equipped", Game.Texture("button_Equip1"));
		Assert.Equal("button_equip", Game.Texture("button_Equip0"));
		// 160 rounds of G01, whose magazine holds 80 (see getBullet), shows "80/1".
		Assert.Equal("80/1", Game.Digits("Store/WS_002/Value"));
	}

	[Fact]
	public void Upgrade_ReplacesTheLowerGradeAndOffersTheNext()
	{
		Game.Start("_main", "PlayerGold", 1000);
		Game.Do("tap B_Shop");
		Assert.Equal("100", Game.Digits("Store/Card_2/bar_Update2/Price"));
		Game.Do("tap bar_Update2");
		Assert.Equal("title_upgrade", Game.Texture("title"));
		Game.Do("tap Yes");
		Assert.Equal(900, controllScript.GetGold());
		Assert.Equal("D0000_100,G0001_900", PlayerPrefs.GetString("PlayerWeapon1"));
		// Current weapons store codes without grades, so an upgrade leaves "G00" as it is.
		Assert.Equal("D00,G00", PlayerPrefs.GetString("PlayerWeapon1_Current"));
		// Grade 01 was bought for 100. Grade 02 is offered for 150, and only the grade-2 mark is
		// lit.
		Assert.Equal("150", Game.Digits("Store/Card_2/bar_Update2/Price"));
		Assert.True(Active("Store/Card_2/bar_Update2/Upgrade/grade_2"));
		Assert.True(GameObject.Find("Store/Card_2/bar_Update2/Upgrade/grade_2").guiTexture.enabled);
		Assert.False(GameObject.Find("Store/Card_2/bar_Update2/Upgrade/grade_3").guiTexture.enabled);
	}

	[Fact]
	public void Refills_GunAmmoStopsAtTenRefills_SwordDurabilityAt100()
	{
		Game.Start("_main", "PlayerGold", 100, "PlayerWeapon1", "D0000_85,G0000_760");
		Game.Do("tap B_Shop");
		// 760 rounds is 40 + 8 × 90, hence "40/8". A refill adds one magazine for 5 gold.
		Assert.Equal("40/8", Game.Digits("Store/WS_002/Value"));
		Assert.Equal("5", Game.Digits("Store/WS_002/Gold"));
		Game.Do("tap WS_002");
		Assert.Equal("40/9", Game.Digits("Store/WS_002/Value"));
		Game.Do("tap WS_002");
		// 850 + 90 would be 940, so the count stops at the 900 cap. Gold is 100 - 2 × 5 = 90.
		Assert.Equal("90/9", Game.Digits("Store/WS_002/Value"));
		Assert.Equal(90, controllScript.GetGold());
		Assert.True(Active("Store/WS_002/Max"));
		// At the cap a tap takes no gold.
		Game.Do("tap WS_002");
		Assert.Equal(90, controllScript.GetGold());
		Assert.Equal("85", Game.Digits("Store/WS_001/Value"));
		// The sword refills stop at 100 and leave gold at 90.
		Game.Do("tap WS_001", "tap WS_001", "tap WS_001");
		Assert.Equal("100", Game.Digits("Store/WS_001/Value"));
		Assert.True(Active("Store/WS_001/Max"));
		Assert.Equal("90", Game.Digits("Store/Gold"));
		Assert.Equal("D0000_100,G0000_900", PlayerPrefs.GetString("PlayerWeapon1"));
	}

	[Fact]
	public void HealthItem_BoughtBecomesTheCurrentItem()
	{
		Game.Start("_main", "PlayerGold", 1000);
		Game.Do("tap B_Shop", "tap Arrow_002", "tap Arrow_002", "tap Arrow_002", "tap Arrow_002", "tap Arrow_002", "tap Arrow_002");
		Assert.Equal("health_item_P00", Game.Tex("Store/Card_0/W"));
		Assert.Equal("400", Game.Digits("Store/Card_0/bar_Health0/Price"));
		Game.Do("tap bar_Health0");
		Assert.Equal("title_buy", Game.Texture("title"));
		Game.Do("tap Yes");
		Assert.Equal(600, controllScript.GetGold());
		Assert.Equal("D0000_100,G0000_900,P0000_30", PlayerPrefs.GetString("PlayerWeapon1"));
		Assert.Equal("D00,G00,P00", PlayerPrefs.GetString("PlayerWeapon1_Current"));
		// Once bought, the item card loses its price, and tapping it again opens no popup.
		Assert.False(Active("Store/Card_0/bar_Health0/Price"));
		Game.Do("tap bar_Health0");
		Assert.False(Game.Shows("title"));
	}

	[Fact]
	public void CardStates_FollowPlayerLevelAndOwnership()
	{
		Game.Start("_main");
		Game.Do("tap B_Shop");
		Assert.Equal("unlock_2", Game.Tex("Store/Card_1/bar_Locked/text_1"));
		Assert.Equal("dos_sword_D00 sword_S00_locked gun_G00 gun_G01_locked gun_G02_locked gun_G03_locked "
			+ "health_item_P00 health_item_P01_locked health_item_P02_locked", Cards());
		Game.Start("_main", "my_stage_Level0", Level2);
		Game.Do("tap B_Shop");
		Assert.Equal("dos_sword_D00 sword_S00_locked gun_G00 gun_G01 gun_G02_locked gun_G03_locked "
			+ "health_item_P00 health_item_P01_locked health_item_P02_locked", Cards());
		Game.Start("_main", "my_stage_Level0", "CCCCCC,CCCCCC,CCCCCC,CCCCCC");
		Game.Do("tap B_Shop");
		Assert.Equal("dos_sword_D00 sword_S00 gun_G00 gun_G01 gun_G02 gun_G03 "
			+ "health_item_P00 health_item_P01 health_item_P02", Cards());
		Assert.True(Game.Shows("bar_Health0"));
	}

	[Fact]
	public void WeaponTable_CodesAndGrades()
	{
		Game.Start("_main");
		Game.Do("tap B_Shop");
		WeaponScript ws = Game.Get<WeaponScript>("Store");
		Weapon g = ws.getCodetoWeapon("G0102");
		// The code is four characters and the grade two more. "G0102" reads as G01 at grade 02,
		// type B.
		Assert.Equal("G01|02|B|250|14", g.code + "|" + g.Level + "|" + g.type + "|" + g.gold + "|" + g.damage);
		Weapon p = ws.getCodetoWeapon("P01");
		// Item codes have only three characters and read as grade 00, type E.
		Assert.Equal("P01|00|E|800|50", p.code + "|" + p.Level + "|" + p.type + "|" + p.gold + "|" + p.balls);
		Assert.Equal("A", ws.getCodetoWeapon("S0003").type);
		// Both a short code and an unknown letter give null.
		Assert.Null(ws.getCodetoWeapon("G010"));
		Assert.Null(ws.getCodetoWeapon("X0000"));
		Assert.Equal("10", ws.getNextGrade(ws.getCodetoWeapon("G0109")).Level);
		Weapon top = ws.getCodetoWeapon("G0110");
		// At the top grade, 10, the next grade is the same object.
		Assert.Same(top, ws.getNextGrade(top));
		Assert.Equal(80, ws.getBullet("G01").balls);
		Assert.Equal(10, ws.getBullet("D00").balls);
	}

	[Fact]
	public void SavedWeapons_ReadBackAndWrittenInTheSameFormat()
	{
		const string owned = "D0003_60,S0001_40,G0000_500,G0102_160,P0100_50";
		Game.Start("_main", "my_stage_Level0", "CCCCCC,CCCCCC,CCCCCC,CCCCCC",
			"PlayerWeapon1", owned, "PlayerWeapon1_Current", "S00,G01,P01");
		Game.Do("tap B_Shop");
		playWeapon current = Game.Get<WeaponScript>("Store").getPlayerWeapon();
		Assert.Equal("S0001_40 G0102_160 P0100_50", current.Sword.code + current.Sword.Level + "_" + current.Sword.balls
			+ " " + current.Gun.code + current.Gun.Level + "_" + current.Gun.balls
			+ " " + current.Item.code + current.Item.Level + "_" + current.Item.balls);
		Assert.Equal("40", Game.Digits("Store/WS_001/Value"));
		Assert.Equal("80/1", Game.Digits("Store/WS_002/Value"));
		// Clearing every save before Back shows that the store rewrites both strings from what it
		// holds in memory, in the format it read.
		PlayerPrefs.DeleteAll();
		Game.Do("tap B_Back");
		Assert.Equal(owned, PlayerPrefs.GetString("PlayerWeapon1"));
		Assert.Equal("S00,G01,P01", PlayerPrefs.GetString("PlayerWeapon1_Current"));
	}
}
