/*
 * Plays the soldier's one-shot sounds on footAudioSource, with each On* entry point picking its
 * clip through GetAudio. GetAudio also re-applies the effects volume from
 * controllScript.getOption("E") when it has drifted. All entry points do nothing during the first
 * half second of game time, and a hit sound is skipped while the source is already playing.
 */
using UnityEngine;

[System.Serializable]
public class SolderSoundManager : MonoBehaviour {

	public AudioSource footAudioSource;
	public AudioClip[] sandSteps;  
	public AudioClip[] playerSounds;
	public AudioClip[] skillSounds;
	
	private string cTag;
	private AudioClip tempClip;
   
   public void Start() {
   		footAudioSource.volume = controllScript.getOption("E");
   	}

    
 	public void  OnFootStrike (  )
	{
		if(Time.time < 0.5f) return;
		footAudioSource.PlayOneShot(GetAudio(0));
    }
     
 	public void  OnBeHit (  )
	{
		if(Time.time < 0.5f) return;
		if(!footAudioSource.isPlaying)
			footAudioSource.PlayOneShot(GetAudio(1));
    }
    
 	public void  OnDie (  )
	{
		if(Time.time < 0.5f) return;
		footAudioSource.PlayOneShot(GetAudio(2));
    }    
    
 	public void  OnStartSkill (  )
	{
		if(Time.time < 0.5f) return;
		footAudioSource.PlayOneShot(GetAudio(3));
    }
    
 	public void  OnHitSkill (  )
	{
		if(Time.time < 0.5f) return;
		footAudioSource.PlayOneShot(GetAudio(4));
    }
    
    
	public AudioClip GetAudio(int type) {		
		switch (type) {
			case 0 : 
				if(footAudioSource.volume != controllScript.getOption("E"))
					footAudioSource.volume = controllScript.getOption("E");
				// The integer Random.Range excludes its upper bound, so any index from 0 to
				// Length-1 can come up.
				tempClip = sandSteps[Random.Range(0, sandSteps.Length)];
				break;
			case 1 : 
				if(footAudioSource.volume != controllScript.getOption("E"))
					footAudioSource.volume = controllScript.getOption("E");
				tempClip = playerSounds[0];
				break;
			case 2 : 			
				if(footAudioSource.volume != controllScript.getOption("E"))
					footAudioSource.volume = controllScript.getOption("E");
				tempClip = playerSounds[1];
				break;
			case 3 : 
				if(footAudioSource.volume != controllScript.getOption("E"))
					footAudioSource.volume = controllScript.getOption("E");
				tempClip = skillSounds[0];
				break;
			case 4 : 
				if(footAudioSource.volume == controllScript.getOption("E"))
					footAudioSource.volume = controllScript.getOption("E") * 1.5f;
				tempClip = skillSounds[1];
				break;
		}
		// A type outside 0..4 returns the clip chosen by the previous call.
		return tempClip;
	}
}
