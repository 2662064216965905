/*
 * Shows the player's equipped gun and sword models. Start reads the weapon codes from _TopScript
 * and activates the matching gun and sword. It stores them in weapons slots 0 and 1, then shows
 * only the sword slot.
 */
using UnityEngine;
[System.Serializable]
public class b_weaponManager : MonoBehaviour {
	
	public	GameObject[]	weapons;
	
	public	GameObject[]	guns;
	public	GameObject[]	swords;
	
	private	GameObject	player;
	
	private	float	fireTimer;
	private	float	swordTimer;
	
	//GunCode;
	private string gunCode;
	private string swordCode;
	private int swordCount;
	
	public	_TopScript	TopS;
	
	public virtual void Start (){
		if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		gunCode = TopS.currentW.Gun.code;
		swordCode = TopS.currentW.Sword.code;
		
		// Characters 1 and 2 of the gun code form the index, so a code such as X03 selects
		// guns[3]. A sword code starting with D selects swords[0], and any other selects
		// swords[1].
		int	gun		= int.Parse(gunCode.Substring(1, 2));
		int	sword;
		
		if(swordCode.Substring(0, 1).Equals("D"))	sword = 0;
		else	sword = 1;
		
		setGuns(gun);
		setSwords(sword);
		changedWeapon(1);
		
	}
	
	public virtual void setGuns(int flag) {
		// An out-of-range flag changes nothing.
		if(guns.Length > flag) {
			for(var ai=0; ai<guns.Length; ai++) {
				if(ai == flag) {
					guns[ai].active = true;
					weapons[0] = guns[ai];
				} else {
					guns[ai].active = false;
				}
			}
		}
	}
	
	public virtual void setSwords(int flag) {
		if(swords.Length > flag) {
			for(var ai=0; ai<swords.Length; ai++) {
				if(ai == flag) {
					swords[ai].active = true;
					weapons[1] = swords[ai];
				} else {
					swords[ai].active = false;
				}
			}
		}
	}
	
	public virtual void changedWeapon(int flag) {
		if(weapons.Length > flag) {
			for(var i=0; i<weapons.Length; i++) {
				if(i == flag) {
					weapons[i].active = true;
				} else {
					weapons[i].active = false;
				}
			}
		} else {
			// An out-of-range flag hides both slots.
			weapons[0].active = false;
			weapons[1].active = false;
		}
	}
}
