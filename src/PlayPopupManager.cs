/*
 * The static ppState chooses which title and message pair shows when the popup is enabled: restart
 * 0, gomain 1, gostore 2. Other states leave the textures as they were. Because ppState is static,
 * every instance shares it. While it is hide, Update deactivates the object and its children.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PopupTexts {
  public GUITexture titile;
  public GUITexture massage;
}

[System.Serializable]
public class PlayPopupManager : MonoBehaviour {
  public static playPopupState  ppState= playPopupState.gomain;
  public PopupTexts[]  popupClass;

  public virtual void  OnEnable (){
    if(ppState == playPopupState.restart)  setTextureEnable(0);
    else if(ppState == playPopupState.gomain) setTextureEnable(1);
    else if(ppState == playPopupState.gostore)  setTextureEnable(2);
  }

  /// <summary>
  /// Enables only the pair at idx and disables every other pair.
  /// </summary>
  public virtual void  setTextureEnable ( int idx  ){
    for (var   i=0; i<popupClass.Length; i++){
      if(i == idx){
        popupClass[i].titile.enabled = true;
        popupClass[i].massage.enabled = true;
      }else {
        popupClass[i].titile.enabled = false;
        popupClass[i].massage.enabled = false;
      }
    }
  }

  public virtual void  Update (){
    if(ppState ==playPopupState.hide)
      this.gameObject.SetActiveRecursively(false);
  }
}
