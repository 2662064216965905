/*
 * Plays interface sounds through static members, so callers need no reference to an instance; each
 * OnEnable overwrites the statics with this instance's clips and AudioSource. Volume follows the
 * "E" option; three methods play clip 0 and Item2Play plays clip 1.
 */
using UnityEngine;

[System.Serializable]
public class AudioScript : MonoBehaviour {

	public AudioClip[] _Audio;
	public static AudioSource AudioS;
	public static AudioClip[] AudioArr;
	
	void OnEnable () {
		AudioArr = _Audio;
		AudioS = transform.audio;
	}

	public static void SetVolume () {
		AudioS.volume = controllScript.getOption ("E");
	}

	public static void ClickPlay () {
		if(AudioS && AudioArr != null){
			AudioS.PlayOneShot(AudioArr[0]);
		}
	}
	public static void ChashPlay () {
		if(AudioS && AudioArr != null){
			AudioS.PlayOneShot(AudioArr[0]);
		}
	}
	public static void Item1Play () {
		if(AudioS && AudioArr != null){
			AudioS.PlayOneShot(AudioArr[0]);
		}
	}
	public static void Item2Play () {
		if(AudioS && AudioArr != null){
			AudioS.PlayOneShot(AudioArr[1]);
		}
	}
}
