/*
 * Animates a stage-clear result screen as a timed step counter. OnEnable copies the results from
 * _TopScript. Update moves through steps 0 to 3, one per elapsed timer. In step 4 it turns
 * remaining health into gold in chunks of 10, and in step 5 it counts the displayed gold up to
 * that total. Each step reveals more digit rows, and SetNumber draws them onto child GUITextures
 * named Number_0, Number_1 and so on, from the rightmost character.
 */
using UnityEngine;

[System.Serializable]
public class ClearCtrl : MonoBehaviour {
  public Texture2D[] Num = new Texture2D[12];
  public Transform BulTt;
  public Transform DurTt;
  public Transform HpNum1Tt;
  public Transform HpNum2Tt;
  public Transform KillNumTt;
  public Transform MoneyNumTt;
  public GUITexture UnlockText;
  public GUITexture Nextbtn;

  /// <summary>
  /// The value -1 matches none of the Update branches, so nothing animates or shows until OnEnable
  /// sets step to 0.
  /// </summary>
  int step = -1;
  float fTime = 1;
  float ph_per = 100.0f;
  float gold_add1 = 0.0f;
  float gold_add2 = 0.0f;
  float gold_before = 100;
  float gold_val = 1;
  string kill_val = "20";
  string du_val = "10";
  int ball_val;
  int fullBall_val;
  string stage;

  public GameObject popupObj;
  public _TopScript TopS;

  public virtual void OnEnable (){
    if(TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();     

    step = 0;
    fTime = 1;
    gold_add1 = 0;
    gold_add2 = 0;
    // Gold earned per 10 health. For example, iStage 2 and iStep 3 give 2*7 + 3*3 = 23.
    gold_val = TopS.iStage*7 + TopS.iStep*3;
    kill_val = TopS.GetEnemys().ToString();
    ph_per = TopS.GetHealth();
    gold_before = TopS.Gold;
    du_val = TopS.sballs.ToString();
    ball_val =TopS.gballs;
    fullBall_val =TopS.cBullet.balls;
    // The two numbers are joined as text, so iStage 1 and iStep 4 give "14". That string is
    // compared with the stage lists in Update.
    stage = ""+TopS.iStage + TopS.iStep;
 }

  public virtual void Update (){
    // The first step takes 1 second because of fTime = 1. The next two take 0.5 seconds each with
    // a click. Leaving step 3 sets only a 0.1 second tick, with no click, before the health count
    // starts.
    if(step == 0 || step == 1 || step == 2 || step == 3){
      if(fTime > 0)
        fTime -= Time.deltaTime;
      else{
        if(step < 3){
          AudioScript.ClickPlay();
          fTime = 0.5f;
        }else 
          fTime = 0.1f;

        step++;
      }
    }else if (step == 4) {
      fTime -= Time.deltaTime;
      
      if(fTime > 0) {
      }else{
      fTime = 0.1f;
        
        // Every 0.1 second tick takes 10 health and adds gold_val. With ph_per 35, three ticks
        // leave 5, which is then zeroed, and gold_add1 = 3*gold_val. SetGold is called only once,
        // with the truncated total.
        if(ph_per >= 10){
          // The tick sound is skipped while the popup object is active.
          if(!popupObj.active) AudioScript.ClickPlay();

          ph_per -= 10;
          gold_add1 += gold_val;
        }else{
          ph_per = 0;
          fTime = 0.1f;
          step++;
          TopS.SetGold((int)gold_add1);
        }
      }
      
    }else if (step == 5) {
      fTime -= Time.deltaTime;
      
      if(fTime > 0) {
      }else{
        fTime = 0.1f;
        
        // gold_add2 counts up by gold_val steps. Since gold_add1 is a whole number of gold_val
        // steps, the two end up equal. Step then becomes 6, which no branch handles, so the screen
        // stays on the final numbers.
        if(gold_add1 >gold_add2){
          if(!popupObj.active) AudioScript.ClickPlay();

          gold_add2 += gold_val;
        }else{
          fTime = 0.5f;
          step++;
        }
      }
      
    }           
        
    // Before step 1, every digit row is hidden.
    if(step< 1){
      SetAlpha(DurTt, false);
      SetAlpha(BulTt, false);
      SetAlpha(KillNumTt, false);
      SetAlpha(HpNum1Tt, false);
      SetAlpha(HpNum2Tt, false);
      SetAlpha(MoneyNumTt, false);
    }
        
    if(step > 0) SetNumber(DurTt, du_val);
    
    if(step > 0) {
      // Splits the ball count into a remainder and a number of full loads. ball_val 25 with
      // fullBall_val 10 shows "5/2". An exact multiple such as 20 is shown as "10/1" rather than
      // "0/2".
      var  temp1 = ball_val%fullBall_val;
      var  temp2 = ball_val/fullBall_val;
      
      if(ball_val>0 && temp1 == 0){
        temp2--;
        temp1 = fullBall_val;
      }
      SetNumber(BulTt, temp1 + "/" + temp2);
    }
        
    if(step > 1) SetNumber(KillNumTt, kill_val);

    if(step > 2) {
      SetNumber(HpNum1Tt, "*"+gold_val.ToString());
      SetNumber(HpNum2Tt, Mathf.Floor(gold_add1).ToString());
      SetNumber(MoneyNumTt, Mathf.Floor(gold_add2 + gold_before).ToString());
    }
    
    // The unlock text shows only for these stage strings. The next button is hidden only on "46".
    if(stage == "14" || stage == "22" || stage == "26" || stage == "34" || stage == "42") {
      if(!UnlockText.GetComponent<GUITexture>().enabled) UnlockText.GetComponent<GUITexture>().enabled = true;
    }else {
      if(UnlockText.GetComponent<GUITexture>().enabled) UnlockText.GetComponent<GUITexture>().enabled = false;
    }     
    
    if(stage == "46")  {           
      if(Nextbtn.GetComponent<GUITexture>().enabled) Nextbtn.GetComponent<GUITexture>().enabled = false;
    }else {
      if(!Nextbtn.GetComponent<GUITexture>().enabled) Nextbtn.GetComponent<GUITexture>().enabled = true;
    }     
    
  }

  Transform child;

  /// <summary>
  /// Turns every Number_i child of Obj on or off, for i from 0 to childCount-1.
  /// </summary>
  public virtual void  SetAlpha ( Transform Obj ,   bool val  ){
    for(var i=0; i<Obj.childCount; i++){
      child =Obj.FindChild("Number_"+i);
      child.GetComponent<GUITexture>().enabled = val;     
    }
  }
  
  public virtual void  SetNumber ( Transform Obj ,   string val  ){
  for(var i=0; i<Obj.childCount; i++){
    child =Obj.FindChild("Number_"+i);
    if(i < val.Length){
      // Index i counts from the right end of val. "5/2" with four children puts '2' on Number_0,
      // '/' on Number_1 and '5' on Number_2, and disables Number_3. Num[10] is '/', Num[11] is
      // '*', and digits 0 to 9 index Num directly.
      var   o = val.Substring(val.Length-1-i,1);
      if(o == "/")  child.GetComponent<GUITexture>().texture =  Num[10];
      else if(o == "*") child.GetComponent<GUITexture>().texture =  Num[11];
      else{
        var   idx = int.Parse(o);
        child.GetComponent<GUITexture>().texture =  Num[idx];
      }
      child.GetComponent<GUITexture>().enabled = true;
    }else {
      child.GetComponent<GUITexture>().enabled = false;
    }
  }
}
}
