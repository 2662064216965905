using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class EnemySound : MonoBehaviour {
	
	public AudioSource thisAudio;
	
	public AudioClip[] idleClips;
	public AudioClip[] hitClips;
	public AudioClip[] dieClips;
	public AudioClip[] attackClips;
	
	/// <summary>
	/// Idle goes through Play so that isPlaying holds until the clip ends; the callers start the
	/// next idle only then.
	/// </summary>
	public virtual void playIdle()
	{
		thisAudio.volume	= controllScript.getOption("E");
		thisAudio.clip		= idleClips[Random.Range(0, idleClips.Length)];
		thisAudio.Play();
	}
	
	public virtual void HitPlay()
	{
		PlayClip(hitClips[0]);
	}
	
	public virtual void DiePlay()
	{
		PlayClip(dieClips[0]);
	}
	
	/// <summary>
	/// idx picks the attack clip; the bosses use 0 and 1.
	/// </summary>
	public virtual void AttackPlay(int idx)
	{
		PlayClip(attackClips[idx]);
	}
	
	private void PlayClip(AudioClip clip)
	{
		thisAudio.volume	= controllScript.getOption("E");
		thisAudio.PlayOneShot(clip);
	}
}
