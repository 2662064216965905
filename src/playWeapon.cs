/*
 * Serializable data holders for equipment: playWeapon keeps one Weapon each in sword, gun and item
 * slots, and Weapon, Bullet and imgWeapon hold code, gold, stat and on/off texture fields.
 */
using UnityEngine;
using System;

[Serializable]
public class playWeapon {
	
	public Weapon Sword;
	public Weapon Gun;
	public Weapon Item;
	
	public virtual void Clear() {
        Sword = null;
        Gun = null;
        Item = null;
    }
}
[Serializable]
	public class Weapon{
		public string code;
		public string Level;
		public string type;
		public imgWeapon img;
		public int gold;
		public int damage;
		public float delay;
		public int balls;
		public wState state;
		public string unlock;
		
	/// <summary>
	/// Clears only the reference fields; gold, damage, delay, balls and state keep their values.
	/// </summary>
	public virtual void Clear() {
		code = null;
		Level = null;
		type = null;
		img = null;
		unlock = null;
    }
}
	[Serializable]
	public class Bullet{
		public string code;
		public string gun_code;
		public int gold;
		public int balls;
		
	public virtual void Clear() {
		code = null;
		gun_code = null;
    }
}
[Serializable]
	public class imgWeapon{
		public Texture2D on;
		public Texture2D off;
		
	public virtual void Clear() {
		on = null;
		off = null;
    }
}
