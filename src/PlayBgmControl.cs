/*
 * Plays looping background music from bgmSteps: clip 0 for play, 1 for both success and failure,
 * and 2 for a boss. Volume is read from controllScript.getOption("B").
 */
using UnityEngine;

[System.Serializable]
public class PlayBgmControl : MonoBehaviour {   
  public  AudioSource bgmAudioSource;
  public AudioClip[]  bgmSteps;
  public _TopScript TopS;

  public virtual void  Start (){
    if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();     
    bgmAudioSource.volume = controllScript.getOption("B");
    bgmAudioSource.loop = true;
  }

  ///게임 플레이 배경음
  public virtual void  OnPlayBgm (){
    // Does nothing during the first half second after startup. Otherwise it plays at 0.3 below the
    // option volume.
    if(Time.time >= 0.5f){
      bgmAudioSource.volume = controllScript.getOption("B")-0.3f;
      OnPlay(0);
    }
  }

  public virtual void  OnSucceseBgm (){
    OnPlay(1);
  }

  public virtual void  OnFailBgm (){
    OnPlay(1);
  }

  public virtual void  OnbossBgm (){
    OnPlay(2);
  }

  public virtual void  OnPlay ( int idx  ){
    bgmAudioSource.clip = bgmSteps[idx];
    bgmAudioSource.Play();
  }
}
