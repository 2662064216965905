/*
 * Draws a square radar in OnGUI, and ExecuteInEditMode runs this in the editor too. First it draws
 * the background centered on mapCenter. Then it draws an 8 pixel blip for each object tagged
 * enemyTag or itemTag, placed by distance and bearing from centerObject and turned by its yaw.
 * setMapLocation runs only from Start. It sizes the radar as mapSizePercent of screen width and
 * picks its center from radarLocation, so later screen size changes keep the old layout. Nothing
 * draws unless TopS.pState is play.
 */
using System;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class Radar : MonoBehaviour {
  public Texture blip;
  public Texture blipChasing;
  public Texture blipDie;
  public Texture blipItem;
  public Texture radarBG;
  public Transform centerObject;
  /// <summary>
  /// World units to radar pixels.
  /// </summary>
  public float mapScale = 0.3f;
  public  int mapSizePercent = 15;
  public bool checkAIscript = true;
  public string enemyTag = "enemys";
  public string itemTag = "items";
  public radarLocationValues  radarLocation = radarLocationValues.bottomLeft;
  float mapWidth;
  float mapHeight;
  Vector2 mapCenter;
  float bX;
  float bY;
  public  Vector2 mapCenterCustom;
  public _TopScript TopS;

  public virtual void  Start (){
    if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();     
    setMapLocation();
  }

  public virtual void  OnGUI (){   
    if(TopS.pState !=PlayState.play) return;
    bX =centerObject.transform.position.x * mapScale;
    bY =centerObject.transform.position.z * mapScale;
    GUI.DrawTexture(new Rect(mapCenter.x-mapWidth/2, mapCenter.y-mapHeight/2, mapWidth, mapHeight), radarBG);
    DrawBlipsForEnemies();
  }
  
  Vector3 centerPos;
  Vector3 extPos;
  float dist ;
  float dx ;
  float dz ;
  float deltay; 

  public virtual void  drawBlip ( GameObject go ,   Texture aTexture  ){
    centerPos =centerObject.position;
    extPos =go.transform.position;
    dist =Vector3.Distance(centerPos, extPos);
    dx =centerPos.x-extPos.x;
    dz =centerPos.z-extPos.z;
    // Bearing of the offset, shifted by -270 degrees and centerObject's yaw. With the center at
    // the origin, yaw 0, and an object at z 10: atan2(0,-10) is 180, giving -90 degrees. That
    // makes bX 0 and bY -10*mapScale, so the object is drawn above the center, because GUI y grows
    // downward.
    deltay =Mathf.Atan2(dx, dz)*Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
    bX = dist*Mathf.Cos(deltay*Mathf.Deg2Rad);
    bY = dist*Mathf.Sin(deltay*Mathf.Deg2Rad);
    bX *= mapScale;
    bY *= mapScale;

    // Culls by world distance. mapWidth 150 with mapScale 0.3 hides objects beyond 250 units. The
    // blip's top-left corner, not its center, sits at the offset.
    if(dist > (mapWidth*0.5f)/mapScale) return ;   
    GUI.DrawTexture(new Rect(mapCenter.x+bX, mapCenter.y+bY, 8, 8), aTexture);
  }

  GameObject[] gos;
  Vector3 position ;
  float distance = Mathf.Infinity;
  GameObject[] items;

  public virtual void  DrawBlipsForEnemies (){
    gos = GameObject.FindGameObjectsWithTag (enemyTag);
    distance =Mathf.Infinity;
    position =this.transform.position;
    
    foreach(GameObject ua in gos){
      Texture blipTexture = null;
      if(checkAIscript){
        EnemyAIScript aiScript = ua.GetComponent<EnemyAIScript>();
        if(aiScript){
          // The texture follows the enemy's isCharge state: 0 idle, 1 chasing, 2 dying. Any other
          // value, or no EnemyAIScript, leaves it null.
          if(aiScript.isCharge == 0) blipTexture = blip;
          else if(aiScript.isCharge == 1) blipTexture = blipChasing;
          else if(aiScript.isCharge == 2) blipTexture = blipDie;
        }
      }
      drawBlip(ua, blipTexture);
    }
    
    items = GameObject.FindGameObjectsWithTag (itemTag);
    foreach(GameObject ua1 in items){
      drawBlip(ua1, blipItem);
    }
  }

  public virtual void  setMapLocation (){
    // For example, width 1280 at 15% gives a 192 pixel square. Only topLeft adds the 10 and 60
    // pixel margins.
    mapWidth =Screen.width*mapSizePercent/100f;
    mapHeight =mapWidth;
    // mapCenterCustom holds screen fractions. It is used only when radarLocation is custom.
    customCenter.x =Screen.width *mapCenterCustom.x;
    customCenter.y =Screen.height *mapCenterCustom.y;
    if(radarLocation == radarLocationValues.topLeft){
      mapCenter = new Vector2(mapWidth/2+10,  mapHeight/2+60);
    }else if(radarLocation == radarLocationValues.topCenter){
      mapCenter = new Vector2(Screen.width/2,  mapHeight/2);
    }else if(radarLocation == radarLocationValues.topRight){
      mapCenter = new Vector2(Screen.width-mapWidth/2,  mapHeight/2);
    }else if(radarLocation == radarLocationValues.middleLeft){
      mapCenter = new Vector2(mapWidth/2,  Screen.height/2);    
    }else if(radarLocation == radarLocationValues.middleCenter){
      mapCenter = new Vector2(Screen.width/2,  Screen.height/2);
    }else if(radarLocation == radarLocationValues.middleRight){
      mapCenter = new Vector2(Screen.width-mapWidth/2,  Screen.height/2);
    }else if(radarLocation == radarLocationValues.bottomLeft){
      mapCenter = new Vector2(mapWidth/2,  Screen.height-mapHeight/2);  
    }else if(radarLocation == radarLocationValues.bottomCenter){
      mapCenter = new Vector2(Screen.width/2,  Screen.height-mapHeight/2);
    }else if(radarLocation == radarLocationValues.bottomRight){
      mapCenter = new Vector2(Screen.width-mapWidth/2,  Screen.height-mapHeight/2);
    }else if(radarLocation == radarLocationValues.custom){
      mapCenter = customCenter;
    }
  }
  Vector2 customCenter;
}
