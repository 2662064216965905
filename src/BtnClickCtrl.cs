/*
 * Swaps a button's GUITexture image while it is pressed. Each frame, Update calls TouchUpdate to
 * set isSelect from the first touch, then shows btnTextures[1] while isSelect is true and
 * btnTextures[0] otherwise. MouseUpdate applies the same rule to the left mouse button, but Update
 * calls only TouchUpdate.
 */
using UnityEngine;

[System.Serializable]
///<summary>
///버튼 클릭시 이미지 교체
///</summary>
public class BtnClickCtrl : MonoBehaviour {
  public Texture2D[] btnTextures = new Texture2D[2];
  ///버튼 선택 여부
  bool isSelect = false;

  int count = 0;
  Touch touch;
  Vector3 touchpos;

  public virtual void  Update (){
    TouchUpdate();

    if(isSelect)
      GetComponent<GUITexture>().texture =  btnTextures[1];
    else 
      GetComponent<GUITexture>().texture =  btnTextures[0];
  }

  ///마우스 이동
  public virtual void  MouseUpdate (){
    if(Input.GetMouseButtonDown(0)){
      if(transform.GetComponent<GUITexture>().HitTest(Input.mousePosition)){
        isSelect = true;
      }
    }

    if(Input.GetMouseButtonUp(0))
      isSelect = false;
  }

  public virtual void  TouchUpdate (){
    count = Input.touchCount;

    if(0 < count){
      touch =Input.GetTouch(0);
      touchpos =touch.position;

      // Selection starts only when the first touch begins inside the texture. It clears when that
      // touch ends anywhere on screen.
      if(touch.phase == TouchPhase.Began){
        if(transform.GetComponent<GUITexture>().HitTest(touchpos)){
          isSelect = true;
        }
      }else if(touch.phase == TouchPhase.Ended){
        isSelect = false;
      }
    }
  }
}
