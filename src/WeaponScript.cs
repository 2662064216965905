/*
 * Loads a fixed weapon table, keeps the player's owned and equipped weapons, and stores both in
 * PlayerPrefs. On enable, readWeapon parses weaponlist into WeaponAll and the per-type and refill
 * lists. PlayerWeaponInit then rebuilds the inventories and equipped slots from two saved strings
 * by looking each saved code up in WeaponAll, so it needs readWeapon to have run first. AddWeapon,
 * AddBullet and ChangeWeapon change the inventories and currentWeapon, then call SaveWeapon, which
 * writes both strings back in the format PlayerWeaponInit reads. Weapons loaded by
 * PlayerWeaponInit are WeaponAll's own objects, so the saved counts are written onto the table
 * entries.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class WeaponScript : MonoBehaviour
{
	/// <summary>
	/// Holds every sword, gun and item row of weaponlist, all grades, in table order; the lookups
	/// by code and level search it.
	/// </summary>
	private UnityScript.Lang.Array WeaponAll;
	
	/// <summary>
	/// Swords, Guns and Items get only the rows typed A, B and E. In weaponlist each such row is
	/// level 00, so these lists hold the first grade of each line.
	/// </summary>
	private UnityScript.Lang.Array Swords;
	
	private UnityScript.Lang.Array Guns;
	
	private UnityScript.Lang.Array Items;
	
	/// <summary>
	/// Bullets holds ammo refills (codes beginning B0) and Burability holds durability refills
	/// (C0), both as Bullet records; getBullet searches them in that order.
	/// </summary>
	private UnityScript.Lang.Array Bullets;
	
	private UnityScript.Lang.Array Burability;
	
	/// <summary>
	/// Holds the equipped sword, gun and optional item; SaveWeapon writes their codes under
	/// pkeyName with "_Current" appended.
	/// </summary>
	private playWeapon currentWeapon;
	
	/// <summary>
	/// Owned weapons by slot, with at most one entry per three-letter code because setPlayerWeapons
	/// replaces on a match; PlayerWeaponInit sets each to null and setPlayerWeapons creates it on
	/// first use.
	/// </summary>
	private UnityScript.Lang.Array InventorySword;
	
	private UnityScript.Lang.Array InventoryGun;
	
	private UnityScript.Lang.Array InventoryItem;
	
	private string pkeyName;
	
	private string[] weaponlist;
	
	/// <summary>
	/// Each texture array is indexed by the two digits after a code's letter, e.g. G02 picks
	/// Guns_texture[2]; D codes use Dos_texture and S codes Swords_texture.
	/// </summary>
	public imgWeapon[] Dos_texture;
	
	public imgWeapon[] Swords_texture;
	
	public imgWeapon[] Guns_texture;
	
	public imgWeapon[] Item_texture;
	
	public WeaponScript()
	{
		pkeyName = "PlayerWeapon1";
		// Each entry starts and ends with a tab, which readWeapon trims before splitting, so the
		// first field is the type.
		weaponlist = new string[] {"\tA\tD0000\t0\t7\t1-1\t", "\tC\tD0001\t100\t11\t1-1\t", "\tC\tD0002\t150\t15\t1-1\t", "\tC\tD0003\t200\t19\t1-1\t", "\tC\tD0004\t250\t23\t1-4\t", "\tC\tD0005\t300\t27\t1-4\t", "\tC\tD0006\t350\t31\t1-4\t", "\tC\tD0007\t400\t35\t2-2\t", "\tC\tD0008\t450\t39\t2-2\t", "\tC\tD0009\t500\t43\t2-6\t", "\tC\tD0010\t550\t47\t2-6\t", "\tA\tS0000\t600\t51\t2-2\t", "\tC\tS0001\t250\t55\t2-2\t", "\tC\tS0002\t300\t59\t2-2\t", "\tC\tS0003\t350\t63\t2-2\t", "\tC\tS0004\t400\t67\t2-6\t", "\tC\tS0005\t450\t71\t2-6\t", "\tC\tS0006\t500\t75\t2-6\t", "\tC\tS0007\t550\t79\t3-4\t", "\tC\tS0008\t600\t83\t3-4\t", "\tC\tS0009\t650\t87\t4-2\t", "\tC\tS0010\t700\t91\t4-2\t", "\tB\tG0000\t0\t2\t1-1\t", "\tC\tG0001\t100\t3\t1-1\t", "\tC\tG0002\t150\t4\t1-1\t", "\tC\tG0003\t200\t5\t1-1\t", "\tC\tG0004\t250\t6\t1-1\t", "\tC\tG0005\t350\t7\t1-1\t", "\tC\tG0006\t400\t8\t1-1\t", "\tC\tG0007\t450\t9\t1-1\t", "\tC\tG0008\t500\t10\t1-4\t", "\tC\tG0009\t550\t11\t1-4\t", "\tC\tG0010\t600\t12\t1-4\t", "\tB\tG0100\t550\t12\t1-4\t", "\tC\tG0101\t200\t13\t1-4\t", "\tC\tG0102\t250\t14\t1-4\t", "\tC\tG0103\t300\t15\t1-4\t", "\tC\tG0104\t350\t16\t1-4\t", "\tC\tG0105\t400\t17\t2-2\t", "\tC\tG0106\t450\t18\t2-2\t", "\tC\tG0107\t500\t19\t2-2\t", "\tC\tG0108\t550\t20\t2-2\t", "\tC\tG0109\t600\t21\t2-2\t", "\tC\tG0110\t650\t22\t2-2\t", "\tB\tG0200\t900\t20\t2-2\t", "\tC\tG0201\t300\t21\t2-6\t", "\tC\tG0202\t350\t22\t2-6\t", "\tC\tG0203\t400\t23\t2-6\t", "\tC\tG0204\t450\t24\t2-6\t", "\tC\tG0205\t500\t25\t2-6\t", "\tC\tG0206\t550\t26\t2-6\t", "\tC\tG0207\t600\t27\t2-6\t", "\tC\tG0208\t650\t28\t3-4\t", "\tC\tG0209\t700\t29\t3-4\t", "\tC\tG0210\t750\t30\t3-4\t", "\tB\tG0300\t1200\t25\t3-4\t", "\tC\tG0301\t400\t26\t3-4\t", "\tC\tG0302\t450\t27\t3-4\t", "\tC\tG0303\t500\t28\t3-4\t", "\tC\tG0304\t550\t29\t4-2\t", "\tC\tG0305\t600\t30\t4-2\t", "\tC\tG0306\t650\t31\t4-2\t", "\tC\tG0307\t700\t32\t4-2\t", "\tC\tG0308\t750\t33\t4-2\t", "\tC\tG0309\t800\t34\t4-2\t", "\tC\tG0310\t850\t35\t4-2\t", "\tD\tB0G00\t5\t90\t0-0\t", "\tD\tB0G01\t10\t80\t0-0\t", "\tD\tB0G02\t15\t70\t0-0\t", "\tD\tB0G03\t20\t80\t0-0\t", "\tD\tC0D00\t0\t10\t0-0\t", "\tD\tC0S00\t0\t10\t0-0\t", "\tE\tP0000\t400\t30\t1-4\t", "\tE\tP0100\t800\t50\t2-2\t", "\tE\tP0200\t1200\t100\t3-4\t"};
	}
	
	/// <summary>
	/// Fills the tables from weaponlist. Row columns: type, code with level, gold, value, unlock
	/// step. The value is the damage of a sword or gun and the health points of an item. D rows
	/// are refills: "B0" codes are gun ammo, "C0" codes sword durability, for the code in their
	/// last three characters.
	/// </summary>
	public virtual void readWeapon()
	{
		this.WeaponAll = new UnityScript.Lang.Array();
		this.Swords = new UnityScript.Lang.Array();
		this.Guns = new UnityScript.Lang.Array();
		this.Items = new UnityScript.Lang.Array();
		this.Bullets = new UnityScript.Lang.Array();
		this.Burability = new UnityScript.Lang.Array();
		for (int i = 0; (i < UnityScript.Lang.Extensions.get_length(((System.Array)(this.weaponlist)))); (i)++)
		{
			// Without the Trim, the leading tab would yield an empty first field and shift every
			// column; the G0100 row becomes B, G0100, 550, 12, 1-4.
			string[] row = this.weaponlist[i].Trim().Split(new char[] {char.Parse("\t")});
			string type = row[0];
			string code = row[1];
			if ((type == "D"))
			{
				Bullet b = new Bullet();
				b.code = code;
				// Characters 2 to 4 name the target code: B0G01 gives G01 and C0D00 gives D00. A D
				// row with neither prefix is parsed and then dropped.
				b.gun_code = code.Substring(2, 3);
				b.gold = int.Parse(row[2]);
				// For a refill, the fourth column is stored as balls, the amount setBullet adds.
				b.balls = int.Parse(row[3]);
				if (code.StartsWith("B0"))
				{
					this.Bullets.Add(b);
				}
				else
				{
					if (code.StartsWith("C0"))
					{
						this.Burability.Add(b);
					}
				}
				continue;
			}
			Weapon wp = new Weapon();
			wp.type = type;
			// G0105 splits into code G01 and Level 05; lookups match both parts.
			wp.code = code.Substring(0, 3);
			wp.Level = code.Substring(3, 2);
			wp.gold = int.Parse(row[2]);
			// Items keep their value in balls and weapons in damage; the other field stays at its
			// default.
			if ((type == "E"))
			{
				wp.balls = int.Parse(row[3]);
			}
			else
			{
				wp.damage = int.Parse(row[3]);
			}
			wp.delay = 0.2f;
			wp.unlock = row[4];
			imgWeapon[] textures = null;
			switch (wp.code.Substring(0, 1))
			{
				case "D":
					textures = this.Dos_texture;
					break;
				case "S":
					textures = this.Swords_texture;
					break;
				case "G":
					textures = this.Guns_texture;
					break;
				case "P":
					textures = this.Item_texture;
					break;
			}
			// The play level's copy has no textures, and needs none.
			if ((textures != null))
			{
				// E.g. G01 loads Guns_texture[1]; a code letter other than D, S, G or P leaves img
				// unset.
				wp.img = textures[int.Parse(wp.code.Substring(1, 2))];
			}
			// Every non-refill row goes to WeaponAll, but type C rows, the grades above 00, reach
			// no category list.
			this.WeaponAll.Add(wp);
			switch (type)
			{
				case "A":
					this.Swords.Add(wp);
					break;
				case "B":
					this.Guns.Add(wp);
					break;
				case "E":
					this.Items.Add(wp);
					break;
			}
		}
	}
	
	public virtual Weapon getCodetoWeapon(string code)
	{
		Weapon returnValue = default(Weapon);
		// Accepts a three-character code, read as level 00, or a five-character code that includes
		// the level; any other length gives null.
		if (((code.Length != 3) && (code.Length != 5)))
		{
			returnValue = null;
		}
		else
		{
			string _code = null;
			string _level = "00";
			if ((code.Length >= 3))
			{
				_code = code.Substring(0, 3);
			}
			if ((code.Length == 5))
			{
				_level = code.Substring(3, 2);
			}
			{
				System.Collections.IEnumerator enumerator6 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.WeaponAll);
				Weapon wp = default(Weapon);
				while (enumerator6.MoveNext())
				{
					wp = ((Weapon)(enumerator6.Current));
					// The first entry with the same code and level is returned; if none matches,
					// the result after the loop is null.
					if (((wp.code == _code) 
								&& (wp.Level == _level)))
					{
						// A type C grade is retyped by its letter: D or S to A, P to E, anything
						// else to B. The entry in WeaponAll keeps the new type. E.g. G0105 finds
						// the C row for G01 level 05 and returns it as type B.
						if ((wp.type == "C"))
						{
							if ((wp.code.StartsWith("D") || wp.code.StartsWith("S")))
							{
								wp.type = "A";
								UnityScript.Lang.UnityRuntimeServices.Update(enumerator6, wp);
							}
							else
							{
								if (wp.code.StartsWith("P"))
								{
									wp.type = "E";
									UnityScript.Lang.UnityRuntimeServices.Update(enumerator6, wp);
								}
								else
								{
									wp.type = "B";
									UnityScript.Lang.UnityRuntimeServices.Update(enumerator6, wp);
								}
							}
						}
						returnValue = wp;
						return returnValue;
					}
				}
			}
			returnValue = null;
		}
		return returnValue;
	}
	
	/// <summary>
	/// Maps A, B and E to the first-grade lists; any other type returns null.
	/// </summary>
	public virtual UnityScript.Lang.Array getWeapons(string type)
	{
		UnityScript.Lang.Array returnValue = null;
		switch (type)
		{
			case "A":
				returnValue = this.Swords;
				break;
			case "B":
				returnValue = this.Guns;
				break;
			case "E":
				returnValue = this.Items;
				break;
		}
		return returnValue;
	}
	
	public virtual UnityScript.Lang.Array getWeaponAll()
	{
		return this.WeaponAll;
	}
	
	/// <summary>
	/// Builds a new array of Swords, then Guns, then Items, so type C grades are left out; adding
	/// to or removing from the result leaves the lists unchanged.
	/// </summary>
	public virtual UnityScript.Lang.Array getWeaponAll_2()
	{
		UnityScript.Lang.Array wpAll = new UnityScript.Lang.Array();
		{
			System.Collections.IEnumerator enumerator7 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Swords);
			object item1 = default(object);
			while (enumerator7.MoveNext())
			{
				item1 = enumerator7.Current;
				wpAll.Add(item1);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator7, item1);
			}
			System.Collections.IEnumerator enumerator8 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Guns);
			object item2 = default(object);
			while (enumerator8.MoveNext())
			{
				item2 = enumerator8.Current;
				wpAll.Add(item2);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator8, item2);
			}
			System.Collections.IEnumerator enumerator9 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Items);
			object item3 = default(object);
			while (enumerator9.MoveNext())
			{
				item3 = enumerator9.Current;
				wpAll.Add(item3);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator9, item3);
			}
		}
		return wpAll;
	}
	
	/// <summary>
	/// Finds the refill whose target code is a prefix of code, checking ammo before durability, so
	/// both G0105 and G01 find B0G01; no match gives null.
	/// </summary>
	public virtual Bullet getBullet(string code)
	{
		Bullet returnValue = default(Bullet);
		{
			System.Collections.IEnumerator enumerator10 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Bullets);
			Bullet b = default(Bullet);
			while (enumerator10.MoveNext())
			{
				b = ((Bullet)(enumerator10.Current));
				if (code.StartsWith(b.gun_code.Substring(0, 3)))
				{
					returnValue = b;
					return returnValue;
				}
			}
		}
		{
			System.Collections.IEnumerator enumerator11 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Burability);
			Bullet b = default(Bullet);
			while (enumerator11.MoveNext())
			{
				b = ((Bullet)(enumerator11.Current));
				if (code.StartsWith(b.gun_code.Substring(0, 3)))
				{
					returnValue = b;
					return returnValue;
				}
			}
		}
		returnValue = null;
		return returnValue;
	}
	
	/// <summary>
	/// Applies the refill to the owned weapons and equipped slots, then saves at once.
	/// </summary>
	public virtual void AddBullet(Bullet b)
	{
		setBullet(b);
		SaveWeapon();
	}
	
	public virtual void PlayerWeaponInit()
	{
		this.InventorySword = null;
		this.InventoryGun = null;
		this.InventoryItem = null;
		// Each saved entry is code, level, underscore and count, e.g. D0000_100. With nothing
		// saved, the player starts with D00 at count 100 and G00 at 900.
		string load = UnityEngine.PlayerPrefs.GetString(this.pkeyName, "D0000_100,G0000_900");
		string[] strs = load.Split(new char[] {char.Parse(",")});
		// The equipped slots are saved as three-letter codes: sword, gun, and an optional item.
		load = UnityEngine.PlayerPrefs.GetString((pkeyName + "_Current"), "D00,G00");
		string[] strs1 = load.Split(new char[] {char.Parse(",")});
		currentWeapon = new playWeapon();
		Weapon wp = null;
		for (int i = 0; (i < UnityScript.Lang.Extensions.get_length(((System.Array)(strs)))); (i)++)
		{
			// The first five characters give code and level; the lookup also retypes a type C
			// grade.
			wp = getCodetoWeapon(strs[i].Substring(0, 5));
			// The saved count replaces the table's value in balls.
			wp.balls = int.Parse(strs[i].Split(new char[] {char.Parse("_")})[1]);
			setPlayerWeapons(wp);
			// Slots are tested in the order sword, gun, item, and a weapon fills at most one. The
			// item slot is read only when three codes were saved and the weapon has a P code.
			if (wp.code.StartsWith(strs1[0]))
			{
				currentWeapon.Sword = wp;
			}
			else
			{
				if (wp.code.StartsWith(strs1[1]))
				{
					currentWeapon.Gun = wp;
				}
				else
				{
					if ((((System.Array)(strs1)).Length == 3) 
								&& (wp.code.StartsWith(strs1[2]) && wp.code.StartsWith("P")))
					{
						currentWeapon.Item = wp;
					}
				}
			}
		}
	}
	
	public virtual playWeapon getPlayerWeapon()
	{
		return this.currentWeapon;
	}
	
	/// <summary>
	/// Uses the inventories and the equipped sword and gun filled by PlayerWeaponInit.
	/// </summary>
	public virtual void setBullet(Bullet bu)
	{
		{
			System.Collections.IEnumerator enumerator12 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.InventoryGun);
			Weapon wp = default(Weapon);
			while (enumerator12.MoveNext())
			{
				wp = ((Weapon)(enumerator12.Current));
				// Only weapons whose code starts with the refill's target change; a G refill
				// leaves swords alone, and a D or S refill leaves guns alone.
				if (wp.code.StartsWith(bu.gun_code.Substring(0, 3)))
				{
					wp.balls = (wp.balls + bu.balls);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator12, wp);
					// Ammo is capped at ten refills: B0G01 adds 80, so G01 holds at most 800, and
					// 790 plus 80 is cut to 800.
					if ((wp.balls > (bu.balls * 10)))
					{
						wp.balls = (bu.balls * 10);
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator12, wp);
					}
					// The equipped gun slot is pointed at the updated entry so it carries the new
					// count.
					if ((wp.code == currentWeapon.Gun.code))
					{
						currentWeapon.Gun = wp;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator12, wp);
					}
				}
			}
		}
		{
			System.Collections.IEnumerator enumerator13 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.InventorySword);
			Weapon wp = default(Weapon);
			while (enumerator13.MoveNext())
			{
				wp = ((Weapon)(enumerator13.Current));
				if (wp.code.StartsWith(bu.gun_code.Substring(0, 3)))
				{
					wp.balls = (wp.balls + bu.balls);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator13, wp);
					// Durability is capped at 100 whatever the refill size; with C0D00 adding 10,
					// 95 becomes 100.
					if ((wp.balls > 100))
					{
						wp.balls = 100;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator13, wp);
					}
					if ((wp.code == currentWeapon.Sword.code))
					{
						currentWeapon.Sword = wp;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator13, wp);
					}
				}
			}
		}
	}
	
	public virtual void SaveWeapon()
	{
		// Builds one entry per owned weapon, swords then guns then items, as code, level,
		// underscore and count, e.g. D0003_100, the form PlayerWeaponInit reads back.
		string save = string.Empty;
		{
			System.Collections.IEnumerator enumerator14 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.InventorySword);
			Weapon wp = default(Weapon);
			while (enumerator14.MoveNext())
			{
				wp = ((Weapon)(enumerator14.Current));
				// For the equipped weapon the values are taken from currentWeapon rather than from
				// the inventory entry.
				if ((wp.code == currentWeapon.Sword.code))
				{
					save = (save + (currentWeapon.Sword.code + (currentWeapon.Sword.Level + ("_" + (currentWeapon.Sword.balls + ",")))));
				}
				else
				{
					save = (save + (wp.code + (wp.Level + ("_" + (wp.balls + ",")))));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator14, wp);
				}
			}
		}
		{
			System.Collections.IEnumerator enumerator15 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.InventoryGun);
			Weapon wp = default(Weapon);
			while (enumerator15.MoveNext())
			{
				wp = ((Weapon)(enumerator15.Current));
				if ((wp.code == currentWeapon.Gun.code))
				{
					save = (save + (currentWeapon.Gun.code + (currentWeapon.Gun.Level + ("_" + (currentWeapon.Gun.balls + ",")))));
				}
				else
				{
					save = (save + (wp.code + (wp.Level + ("_" + (wp.balls + ",")))));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator15, wp);
				}
			}
		}
		{
			System.Collections.IEnumerator enumerator16 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.InventoryItem);
			Weapon wp = default(Weapon);
			while (enumerator16.MoveNext())
			{
				wp = ((Weapon)(enumerator16.Current));
				// An owned item need not be equipped, so Item is checked for null before its code
				// is read.
				if (((this.currentWeapon.Item != null) 
							&& (wp.code == currentWeapon.Item.code)))
				{
					save = (save + (currentWeapon.Item.code + (currentWeapon.Item.Level + ("_" + (currentWeapon.Item.balls + ",")))));
				}
				else
				{
					save = (save + (wp.code + (wp.Level + ("_" + (wp.balls + ",")))));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator16, wp);
				}
			}
		}
		// Drops the trailing comma.
		if ((save.Length > 1))
		{
			save = save.Substring(0, (save.Length - 1));
		}
		UnityEngine.PlayerPrefs.SetString(pkeyName, save);
		// The equipped slots are saved by code only, e.g. D00,G01,P02; their levels come from the
		// inventory string.
		save = (currentWeapon.Sword.code + ("," + currentWeapon.Gun.code));
		if ((this.currentWeapon.Item != null))
		{
			save = (save + ("," + currentWeapon.Item.code));
		}
		UnityEngine.PlayerPrefs.SetString((pkeyName + "_Current"), save);
	}
	
	/// <summary>
	/// Finds the entry with the same code and the next level. Level 04 gives 4 plus 1, "0" plus 5
	/// is "05", and the last two characters are kept; 09 gives "010", kept as "10".
	/// </summary>
	public virtual Weapon getNextGrade(Weapon _wp)
	{
		Weapon returnValue = default(Weapon);
		if (((_wp.Level == null) 
					|| (_wp.Level.Length == 0)))
		{
			// A null or empty Level gives null.
			returnValue = null;
		}
		else
		{
			int nextLevel = (int.Parse(_wp.Level) + 1);
			string l = ("0" + nextLevel).Substring((("0" + nextLevel).Length - 2), 2);
			{
				System.Collections.IEnumerator enumerator17 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.WeaponAll);
				Weapon wp = default(Weapon);
				while (enumerator17.MoveNext())
				{
					wp = ((Weapon)(enumerator17.Current));
					if (((wp.code == _wp.code) 
								&& (wp.Level == l)))
					{
						// The entry comes straight from WeaponAll and keeps its table type, which
						// is C for grades above 00 unless getCodetoWeapon has already retyped it.
						returnValue = wp;
						return returnValue;
					}
				}
			}
			// At the top grade there is no next level, e.g. 10 to 11, and the weapon passed in is
			// returned.
			returnValue = _wp;
		}
		return returnValue;
	}
	
	/// <summary>
	/// Stores the weapon over any owned one with the same code, moves an equipped sword or gun of
	/// that code to it, equips it as the item only when its type is E, and saves.
	/// </summary>
	public virtual void AddWeapon(Weapon wp)
	{
		setPlayerWeapons(wp);
		if ((wp.code == currentWeapon.Sword.code))
		{
			currentWeapon.Sword = wp;
		}
		if ((wp.code == currentWeapon.Gun.code))
		{
			currentWeapon.Gun = wp;
		}
		if ((wp.type == "E"))
		{
			currentWeapon.Item = wp;
		}
		SaveWeapon();
	}
	
	/// <summary>
	/// Sorts an owned weapon into its inventory by the code's letter, since a bought grade still
	/// has type "C". It replaces the owned weapon of the same code, so an upgrade replaces its
	/// lower grade.
	/// </summary>
	public virtual void setPlayerWeapons(Weapon wp)
	{
		UnityScript.Lang.Array inventory = null;
		// Inventories are created here on first use because PlayerWeaponInit sets them to null.
		if ((wp.code.StartsWith("D") || wp.code.StartsWith("S")))
		{
			if ((this.InventorySword == null))
			{
				this.InventorySword = new UnityScript.Lang.Array();
			}
			inventory = this.InventorySword;
		}
		else
		{
			if (wp.code.StartsWith("G"))
			{
				if ((this.InventoryGun == null))
				{
					this.InventoryGun = new UnityScript.Lang.Array();
				}
				inventory = this.InventoryGun;
			}
			else
			{
				if (wp.code.StartsWith("P"))
				{
					if ((this.InventoryItem == null))
					{
						this.InventoryItem = new UnityScript.Lang.Array();
					}
					inventory = this.InventoryItem;
				}
			}
		}
		// Linear search by three-letter code; e.g. adding G01 level 03 replaces an owned G01 level
		// 02 in the same position.
		for (int i = 0; (i < inventory.Count); (i)++)
		{
			if ((((Weapon)(inventory[i])).code == wp.code))
			{
				inventory[i] = wp;
				return;
			}
		}
		inventory.Add(wp);
	}
	
	/// <summary>
	/// The owned weapon with this three-letter code, or null when none is owned.
	/// </summary>
	public virtual Weapon getCodeCheck(string code)
	{
		// Searches in the order sword, gun, item and skips null inventories, so a category with
		// nothing owned yet is passed over.
		UnityScript.Lang.Array[] inventories = new UnityScript.Lang.Array[] {this.InventorySword, this.InventoryGun, this.InventoryItem};
		for (int i = 0; (i < inventories.Length); (i)++)
		{
			if ((inventories[i] == null))
			{
				continue;
			}
			for (int j = 0; (j < inventories[i].Count); (j)++)
			{
				Weapon wp = ((Weapon)(inventories[i][j]));
				if ((wp.code == code))
				{
					return wp;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// The store card shows the next grade, so the owned weapon of the card's code is the one
	/// equipped, in the slot its code's letter names. The result is saved at once.
	/// </summary>
	public virtual void ChangeWeapon(Weapon wp)
	{
		// E.g. a card showing G01 level 04 equips the owned G01, say level 03; the card's own
		// object is not equipped.
		Weapon owned = getCodeCheck(wp.code);
		if ((owned.code.StartsWith("D") || owned.code.StartsWith("S")))
		{
			currentWeapon.Sword = owned;
		}
		else
		{
			if (owned.code.StartsWith("G"))
			{
				currentWeapon.Gun = owned;
			}
			else
			{
				if (owned.code.StartsWith("P"))
				{
					currentWeapon.Item = owned;
				}
			}
		}
		SaveWeapon();
	}
	
	public virtual void OnEnable()
	{
		// readWeapon must run first, because PlayerWeaponInit resolves saved codes against the
		// WeaponAll it rebuilds.
		readWeapon();
		PlayerWeaponInit();
	}
	
	public virtual void OnDisable()
	{
		// Saves the current inventories and slots when the component is disabled.
		SaveWeapon();
	}
	
	public virtual void Main()
	{
	}
}
