/*
 * Shows or hides a set of named GUITextures during play and animates their alpha. Start stores
 * each image's pixelInset and starts each entry's timer. Update hides every entry when TopS.pState
 * is not play or the fade object is active. Otherwise it matches each image's enabled flag to
 * visible and runs EffectManager on the visible ones. setVisibleGui and getGui find entries by
 * name.
 */
using UnityEngine;

[System.Serializable]
public class DisplayGui {
  public string name;
  public GUITexture image;
  public Rect rect;
  public EffectType  effect;
  public float effectDelay = 1.0f;
  public bool visible;
  [HideInInspector]
  public bool effectRollFlag = true;
  [HideInInspector]
  public float effectTime;
}

[System.Serializable]
public class GUIControl : MonoBehaviour {
  public GameObject fadeObj;
  public DisplayGui[] displayGuiArr;
  public _TopScript TopS;
  public DisplayGui obj;

  public virtual void  Start (){
    if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();     

    foreach(DisplayGui ua in displayGuiArr) {
      ua.rect = ua.image.pixelInset;
      // Starting at effectDelay makes a Flash entry switch off on its first visible frame.
      ua.effectTime = ua.effectDelay;
    }
  }

  public virtual void  Update (){
    
    if(TopS.pState != PlayState.play){
      AllEnable(false);
      return ;
    }else if(fadeObj != null){
      if(fadeObj.active){
        AllEnable(false);
       return;
      }
    }
    
    foreach(DisplayGui ua in displayGuiArr) {
      if(ua.visible){
        if(!ua.image.enabled) ua.image.enabled = true;
        EffectManager(ua);
      }else{
        if(ua.image.enabled)  ua.image.enabled = false;
      }
    }
  }
  
  public virtual void  AllEnable ( bool flag  ){
    
    foreach(DisplayGui ua in displayGuiArr) {
      ua.image.enabled = flag;
    }
  }

  public virtual void  EffectManager ( DisplayGui displayLow  ){
    var   effect = displayLow.effect;
    
    // Flash switches alpha between 0 and 1. Alpha goes to 0 once effectTime reaches effectDelay.
    // The timer then counts down to 0 and restores alpha 1, then counts back up. With effectDelay
    // 1, that gives about one second hidden and one second shown.
    if(EffectType.Flash == effect){
      if(displayLow.effectRollFlag) {
        displayLow.effectTime +=Time.deltaTime;
        if(displayLow.effectTime < displayLow.effectDelay)
          return ;

        var   aVal = 0.0f;
        var   temp = displayLow.image.color;
        temp.a = aVal;
        displayLow.image.color = temp;
        displayLow.effectRollFlag = false;
      }else{
        displayLow.effectTime -=Time.deltaTime;
        if(displayLow.effectTime > 0)
          return ;

        var   bVal = 1.0f;
        var   temp1 = displayLow.image.color;
        temp1.a = bVal;
        displayLow.image.color = temp1;
        displayLow.effectRollFlag = true;
      }
    }else if(EffectType.Fade == effect){
      if(displayLow.effectRollFlag) {
        // For Fade, effectDelay is a rate in alpha per second. A value of 2 fades fully out or in
        // over 0.5 seconds. Only the upper end is clamped to 1.
        var   cVal1 = displayLow.image.color.a - Time.deltaTime*displayLow.effectDelay;
        var   temp2 = displayLow.image.color;
        temp2.a = cVal1;
        displayLow.image.color = temp2;
        
        if(displayLow.image.color.a <= 0)
          displayLow.effectRollFlag = false;
      }else{
        var   cVal = displayLow.image.color.a + Time.deltaTime*displayLow.effectDelay;
        var   temp3 = displayLow.image.color;
        temp3.a = cVal;
        displayLow.image.color = temp3;
        
        if(displayLow.image.color.a >= 1){
          var   aVal1 = 1.0f;
          var   temp4 = displayLow.image.color;
          temp4.a = aVal1;
          displayLow.image.color = temp4;
          displayLow.effectRollFlag = true;                         
        }
      }
      
    }else if(EffectType.Tiling == effect){
      
    }
  }

  /// <summary>
  /// Updates every entry whose name matches, not just the first.
  /// </summary>
  public virtual void  setVisibleGui ( string name ,   bool visibleFlag  ){
    foreach(DisplayGui ua in displayGuiArr) {
      if(ua.name.Equals(name))
        ua.visible = visibleFlag;
    }
  }  
  
  /// <summary>
  /// Returns the last matching entry. With no match, it returns whatever the obj field already
  /// held.
  /// </summary>
  public virtual DisplayGui  getGui ( string name  ){
    foreach(DisplayGui ua in displayGuiArr) {
      if(ua.name.Equals(name))
        obj = ua;
    }
    
    return obj;
  }  
}
