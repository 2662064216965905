/*
 * Plays weapon sounds through one AudioSource. The fire, reload and empty-magazine calls each pick
 * a clip with GetAudio and play it once, and they skip the first half second of game time.
 * GetAudio also sets the source volume from the E option: times 1 for guns, 1.5 for swords and 1.3
 * for reload and empty. It reads the weapon type from _TopScript.
 */
using UnityEngine;
[System.Serializable]
public class WeaponSoundManager : MonoBehaviour {
	
	public	AudioSource	weaponAudioSource;
	public	AudioClip[] gunSource;
	public	AudioClip[] swordSource;
	public	weaponManager	weaponMng;
	
	private	CharacterController cc;
	private	Transform thisT;
	
	public _TopScript TopS;

	public virtual void Start ()
	{
		if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		weaponAudioSource.volume = controllScript.getOption("E") * 1.3f;
		cc			= GetComponent<CharacterController>();
		thisT		= transform;
	}

	
	public virtual void OnFireStrike ()
	{
		if(Time.time	< 0.5f)	return;
		weaponAudioSource.PlayOneShot(GetAudio(0));
	}
	
	public virtual void reroadSound (){
		if(Time.time	< 0.5f)	return;
		weaponAudioSource.PlayOneShot(GetAudio(1));
	}
	
	public virtual void emptyBulletSound (){
		if(Time.time	< 0.5f)	return;
		weaponAudioSource.PlayOneShot(GetAudio(2));
	}
	
	//20130530
	public virtual AudioClip GetAudio(int index) 
	{
		AudioClip temp = null;
		switch(index) 
		{
			case 0:
				// Gun fire picks its clip by weaponMng.gunIdx: 0 and 3 share gunSource[0], 1 uses
				// gunSource[3] and 2 uses gunSource[4]. Any other index leaves the result null.
				if(TopS.wType == "B") //gun
				{
					weaponAudioSource.volume = controllScript.getOption("E") * 1f;
					switch(weaponMng.gunIdx) 
					{
						case 0:	//pistol
							temp = gunSource[0];
							break;
						case 1:	//Python
							temp = gunSource[3];
							break;
						case 2:	//shotGun
							temp = gunSource[4];
							break;
						case 3:	//Mk18
							temp = gunSource[0];
							break;
					}
				}
				else
				{
					weaponAudioSource.volume = controllScript.getOption("E") * 1.5f;
					// Any type other than B uses a sword clip: swordSource[0] when the current
					// weapon's code starts with D, and swordSource[1] otherwise.
					if(TopS.GetWeapon().code.Substring(0,1).Equals("D")) 
						temp = swordSource[0];//nomal
					else
						temp = swordSource[1];//magic
				}
				break;
			case 1:
				weaponAudioSource.volume = controllScript.getOption("E") * 1.3f;
				temp = gunSource[1];//reload
				break;
			case 2:
				weaponAudioSource.volume = controllScript.getOption("E") * 1.3f;
				temp = gunSource[2];//empty
				break;
		}
		return temp;
	}
}
