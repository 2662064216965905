/*
 * Starts or stops the AudioSource on this GameObject, fetched in Start.
 */
using UnityEngine;

[System.Serializable]
public class bgmCtrl : MonoBehaviour {
	
	public AudioSource bw;

	public void Start () 
	{
		bw = GetComponent<AudioSource>();
	}

	public void playBgm(bool flag)
	{
		if(flag){
			bw.Play();
		}else{
			bw.Stop();
		}
	}


}
