using UnityEngine;

// The Inspector values of WeaponScript: the pictures of every weapon the table names, on (open or
// owned) and off (locked), indexed by the number in the weapon's code (D00, S00, G00..G03, P00..P02).
// The table rows themselves live in WeaponScript's own constructor (a private field, not an
// Inspector value).
public static class WeaponTable
{
	public static void Fill(WeaponScript ws)
	{
		ws.Dos_texture = Images("dos_sword", "D", 1);
		ws.Swords_texture = Images("sword", "S", 1);
		ws.Guns_texture = Images("gun", "G", 4);
		ws.Item_texture = Images("health_item", "P", 3);
	}

	static imgWeapon[] Images(string what, string letter, int count)
	{
		imgWeapon[] images = new imgWeapon[count];
		for (int i = 0; i < count; i++)
		{
			string code = letter + i.ToString("00");
			images[i] = new imgWeapon();
			images[i].on = Art.Tex(what + "_" + code, 160, 96);
			images[i].off = Art.Tex(what + "_" + code + "_locked", 160, 96);
		}
		return images;
	}
}
