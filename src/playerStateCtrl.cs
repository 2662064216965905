/*
 * Turns presses on button GUITextures into game actions such as next level, restart, shop, resume
 * and quit. A press records the name of the button under the pointer, and the release fires
 * ClickButton only if it lands on that same button. While PopupObj is active, the buttons on the
 * named list behind the popup stop responding. ClickButton changes TopS, the shared
 * PlayPopupManager.ppState and PopupObj, and its popup yes branch acts on the state that an
 * earlier click stored.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStateCtrl : MonoBehaviour{


	/// <summary>
	/// When this is shown, some buttons are ignored. ClickButton shows it, with its children, for
	/// the restart, shop and quit confirmations.
	/// </summary>
	public GameObject PopupObj;
	
	/// <summary>
	/// Cleared at each press so that a release only counts when the press also hit a button with
	/// the same name.
	/// </summary>
	private string tempName = "";
	
	private float fadeTime = 1.5F;
	
	private bool fadeFlag = true;
	private bool restartFlag = false;
	private bool readyFlag = false;
	public _TopScript TopS;
	
	private bool isSelect;
	
	private int count;
	private Touch touch;
	private Vector3 touchpos;

	
	public void Start () 
	{
		// If TopS was not assigned in the inspector, it is taken from the object named
		// "_controll".
		if(TopS == null){TopS = GameObject.Find ("_controll").GetComponent<_TopScript>();}
	}
	
	public void Update(){
		
			// Only the touch path runs each frame.
			TouchUpdate();
	
	}

	public void MouseUpdate(){
	if(Input.GetMouseButtonDown(0))
		 {
			 tempName = "";
			 // Searches only the grandchildren of this transform. If several active buttons are
			 // hit, the last one in hierarchy order sets tempName.
			 foreach (Transform i in transform){
				 foreach(Transform obj in i){	
						 if(obj.tag == "Button"){
							 if(obj.gameObject.active)
							 {
								 if(obj.guiTexture.HitTest(Input.mousePosition))
						 		{
									tempName = obj.name;
								}
							 }
					
						 }
				 		}
			}
		 }
		 
		 if(Input.GetMouseButtonUp(0))
		 {
				foreach (Transform i in transform){
					 foreach(Transform obj in i){	
						 if(obj.tag == "Button")
						 {
							 if(obj.gameObject.active)
							 {
							 	if(obj.guiTexture.HitTest(Input.mousePosition)){
							 		// With the popup hidden, any matching button can fire. With it
							 		// shown, the listed names are skipped.
							 		if(!PopupObj.active)
							 		{
							 			if(tempName.Equals(obj.name)){
						 					ClickButton(obj);
							 			}
							 		}else{
									 	if(!obj.name.Equals("button_Quit") && !obj.name.Equals("button_Restart") && 
											!obj.name.Equals("button_Resume") && !obj.name.Equals("Button_no_Quit_off") &&
											!obj.name.Equals("Button_yes_Restart_off") && !obj.name.Equals("button_Next_002") &&
											!obj.name.Equals("button_Back_Restart_002")){
										 if(tempName.Equals(obj.name)){
							 				ClickButton(obj);								
										 }
									 	}
							 		}
							 }
						 	}
					 	}
					 }
				}
		 }
		
	}
	
	public void TouchUpdate()
	{

		// Only the first touch is read. Other fingers are ignored.
		count = Input.touchCount;
		if(count > 0)
		{
			touch = Input.GetTouch(0);
			touchpos = touch.position;
			
			if(touch.phase == TouchPhase.Began)
			{
				tempName = "";
				foreach (Transform i in transform){
					 foreach(Transform obj in i){	
						 if(obj.tag == "Button"){
							 if(obj.gameObject.active)
							 {
								 if(obj.guiTexture.HitTest(Input.mousePosition))
						 		{
									tempName = obj.name;
								}
							 }
					
						 }
				 		}
					}
			}
			
			
			// Release phase, matched against the name that Began recorded.
			if(touch.phase == TouchPhase.Ended)
			{
				foreach (Transform i in transform){
					 foreach(Transform obj in i){	
						 if(obj.tag == "Button"){
							 if(obj.gameObject.active)
							 {
							 	if(obj.guiTexture.HitTest(Input.mousePosition)){
							 		if(!PopupObj.active)
							 		{
							 			if(tempName.Equals(obj.name)){
						 					ClickButton(obj);
							 			}
							 		}else{
									 	if(!obj.name.Equals("button_Quit") && !obj.name.Equals("button_Restart") && 
											!obj.name.Equals("button_Resume") && !obj.name.Equals("Button_no_Quit_off") &&
											!obj.name.Equals("Button_yes_Restart_off") && !obj.name.Equals("button_Next_002") &&
											!obj.name.Equals("button_Back_Restart_002")){
										 if(tempName.Equals(obj.name)){
							 				ClickButton(obj);								
										 }
									 	}
							 		}
							 }
						 	}
					 	}
					 }
				}
			}
			
		}
		
	}



	/// <summary>
	/// Dispatches on the first substring that matches, in this order. For example,
	/// "button_Back_Restart_002" has no "Next", so it takes the Restart branch, and
	/// "Button_no_Quit_off" takes the Quit branch.
	/// </summary>
	public void ClickButton(Transform obj)
	{	
	
		
		//여기선 다시재생.. next레벨 등등 클릭처리
		if(obj.name.IndexOf ("Next") > -1)
		{
				AudioScript.ClickPlay();
				restartFlag = false;
				
				TopS.nextInit();
		}else if(obj.name.IndexOf("Restart") > -1)
		{
				AudioScript.ClickPlay();
				restartFlag = true;
				PlayPopupManager.ppState = playPopupState.restart;
				PopupObj.SetActiveRecursively(true);
		}else if(obj.name.IndexOf("Shop") > -1)
		{
				AudioScript.ClickPlay();
				restartFlag = false;
			
				if(TopS.pState == PlayState.clear)
				{
					
					// Advances steps 1 to 6 within a stage and then rolls over. Stage 2 step 6
					// becomes stage 3 step 1, saved as "3-1".
					if(TopS.iStep < 6){
						TopS.iStep++;
					}else{
						TopS.iStage++;
						TopS.iStep = 1;
					}
					PlayerPrefs.SetString("playStage", TopS.iStage+"-"+TopS.iStep);
				}
				
				controllScript.SetPage(3);
				PlayPopupManager.ppState = playPopupState.gostore;
				PopupObj.SetActiveRecursively(true);
		}else if(obj.name.IndexOf("Resume") > -1)
		{
			restartFlag = false;
				AudioScript.ClickPlay();
				TopS.SetState(PlayState.play);
		}else if(obj.name.IndexOf("Quit") > -1)
		{
			restartFlag = false;
				AudioScript.ClickPlay();
				PlayPopupManager.ppState = playPopupState.gomain;
				PopupObj.SetActiveRecursively(true);
		}else if(obj.name.IndexOf ("popup_Button_no") > -1)
		{
				AudioScript.ClickPlay();
				PlayPopupManager.ppState = playPopupState.hide;
		}else if(obj.name.IndexOf ("popup_Button_yes") > -1)
		{
				AudioScript.ClickPlay();
			
				// Confirms whichever action Restart, Quit or Shop stored earlier, then hides the
				// popup.
				playPopupState state = PlayPopupManager.ppState;
				if(state == playPopupState.restart){
					TopS.init(true);
					PlayPopupManager.ppState = playPopupState.hide;
				}else if(state == playPopupState.gomain){
					// The page is set on TopS before loading "_main": 1 here, 3 in the store
					// branch.
					TopS.nextPage = 1;
					Application.LoadLevel("_main");
					PlayPopupManager.ppState = playPopupState.hide;
				}else if(state == playPopupState.gostore){
					TopS.nextPage = 3;
					Application.LoadLevel("_main");
					PlayPopupManager.ppState = playPopupState.hide;
				}
			
		}else if(obj.name.IndexOf ("Button_no_fail_off") > -1)
		{
			// The failure popup's "no" goes straight to the main scene without asking again.
			AudioScript.ClickPlay();
			restartFlag = false;
				TopS.nextPage = 1;
				Application.LoadLevel("_main");
				PlayPopupManager.ppState = playPopupState.hide;
		}else if(obj.name.IndexOf ("Button_yes_fail_off") > -1)
		{
			restartFlag = true;
			AudioScript.ClickPlay();
			
				// The failure popup's "yes" restarts the level in place, the same as a confirmed
				// restart.
				TopS.init(true);
				PlayPopupManager.ppState = playPopupState.hide;
		
		}
	}

}
