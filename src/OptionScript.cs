/*
 * Drives an options screen with two horizontal sliders, one for the "B" option and one for "E",
 * which are read and written through controllScript. A touch that begins inside a slider's
 * rectangle selects that slider, dragging writes a new value, and releasing saves the options and
 * checks the screen's Button children for a tap. Each slider is drawn as a row of child textures,
 * lit when the option reaches that child's share of the range. OnEnable draws both rows and Update
 * redraws only the selected one.
 */
using UnityEngine;

[System.Serializable]
public class OptionScript : MonoBehaviour {

	public PlayMakerFSM behavior;
	
	public Texture2D[] VolumeTexture;
	
	public Transform masterObj;
	
	public Transform spesialObj;
	
	private Transform this_transform;
	private float term;
	private Vector2 pos;
	private RaycastHit hit;
	private Rect S_Rect;
	private Rect E_Rect;
	private int Select = 0; // 0 none, 1 "B" slider, 2 "E" slider
	
	void OnDisable () {
		this_transform = null;
	}
	
	void OnEnable () {
		this_transform = transform;
		// term comes from masterObj's child count and is also used for the "E" row: with 5
		// children term is 0.2, and an option of 0.5 lights children 0, 1 and 2.
		term = 1.0f/(masterObj.childCount);
		for(int i =0; i<masterObj.childCount; i++){
			Transform _child = masterObj.GetChild(i);
			
			if(controllScript.getOption ("B") >= term*i)
				_child.guiTexture.texture = VolumeTexture[0];
			else
				_child.guiTexture.texture = VolumeTexture[1];		
		}
		for(int i =0; i<spesialObj.childCount; i++){
			Transform _child = spesialObj.GetChild(i);
			
			if(controllScript.getOption ("E") >= term*i)
				_child.guiTexture.texture = VolumeTexture[0];
			else
				_child.guiTexture.texture = VolumeTexture[1];
		}
	}
	void Start(){
		// The rectangles are laid out for an 800 by 480 reference screen and scaled to the actual
		// size, in screen pixels with y measured from the bottom, like Input positions.
		float w= Screen.width / 800f;
		float h= Screen.height / 480f;

		S_Rect =new Rect(330*w,242*h,300*w,48*h);
		E_Rect =new Rect(330*w,142*h,300*w,48*h);
	}
	
	// Update is called once per frame
	void Update () {
		TouchUpdate ();
		
		switch(Select){
			case 1:
				for(int i =0; i<masterObj.childCount; i++){
					Transform _child = masterObj.GetChild(i);
					
					if(controllScript.getOption ("B") >= term*i)
						_child.guiTexture.texture = VolumeTexture[0];
					else
						_child.guiTexture.texture = VolumeTexture[1];		
				}
				break;
			case 2:
				for(int i =0; i<spesialObj.childCount; i++){
					Transform _child = spesialObj.GetChild(i);
					
					if(controllScript.getOption ("E") >= term*i)
						_child.guiTexture.texture = VolumeTexture[0];
					else
						_child.guiTexture.texture = VolumeTexture[1];
				}
				break;
		}
	}
	
	void MouseUpdate(){
		if(Input.GetMouseButtonDown(0)){
			pos.x = Input.mousePosition.x;
			pos.y = Input.mousePosition.y;
			if(S_Rect.Contains(pos)) Select = 1;
			if(E_Rect.Contains(pos)) Select = 2;
		}
		if(Input.GetMouseButton(0)){
			switch(Select){
				case 1:
					pos.x = Input.mousePosition.x;
					pos.y = Input.mousePosition.y;
					if(S_Rect.Contains(pos)) controllScript.setOption("B",(pos.x - S_Rect.x) / S_Rect.width);
					else if(pos.x < S_Rect.x) controllScript.setOption("B" , 0);
					break;
				case 2:
					pos.x = Input.mousePosition.x;
					pos.y = Input.mousePosition.y;
					if(E_Rect.Contains(pos)) controllScript.setOption("E",(pos.x - E_Rect.x) / E_Rect.width);
					else if(pos.x < E_Rect.x) controllScript.setOption("E" , 0);
					break;
				case 0:
					pos.x = Input.mousePosition.x;
					pos.y = Input.mousePosition.y;
					if(S_Rect.Contains(pos)) Select = 1;
					if(E_Rect.Contains(pos)) Select = 2;
					break;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			Select = 0;
			controllScript.saveOption();
			// Only enabled children tagged Button under this object are tested against the release
			// point.
			foreach (Transform tran in this_transform){ 
				if(tran.tag == "Button" && tran.guiTexture.enabled && tran.guiTexture.HitTest(Input.mousePosition)){
					ClickButton(tran);
				}
			}

		}
	}
	
	void TouchUpdate () {
		int i ;
		int touchCount = Input.touchCount;
		for(i = 0 ; i < touchCount;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began){
				pos = touch.position;
				if(S_Rect.Contains(pos)) Select = 1;
				if(E_Rect.Contains(pos)) Select = 2;
			}
			// Stationary counts too, so a finger held still keeps rewriting the value.
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				pos = touch.position;
				switch(Select){
					case 1:
						// The value is the fraction across the rectangle: on an 800 pixel wide
						// screen the bar spans x 330 to 630, so x 480 gives 0.5. Left of the bar
						// sets 0, and right of it leaves the value unchanged.
						if(S_Rect.Contains(pos)) controllScript.setOption("B",(pos.x - S_Rect.x) / S_Rect.width);
						else if(pos.x < S_Rect.x) controllScript.setOption("B" , 0);
						break;
					case 2:
						if(E_Rect.Contains(pos)) controllScript.setOption("E",(pos.x - E_Rect.x) / E_Rect.width);
						else if(pos.x < E_Rect.x) controllScript.setOption("E" , 0);
						break;
				}
			}
			// Any touch that ends clears the selection and saves, even while another finger is
			// still down.
			if(touch.phase == TouchPhase.Ended){
			Select = 0;
			controllScript.saveOption();
			foreach (Transform tran in this_transform){ 
					if(tran.tag == "Button" && tran.guiTexture.enabled && tran.guiTexture.HitTest(touch.position)){
						ClickButton(tran);
					}
				}
			}
		}
	}
	
	void ClickButton(Transform OBJ){
		switch (OBJ.name) {
		case "B_Back":
			AudioScript.ClickPlay ();
			behavior.Fsm.Event ("ShowMain");
			break;
		}
	}
}
