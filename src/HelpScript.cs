/*
 * Runs a swipeable help carousel. The page transform slides along local x in whole units, one unit
 * per child, and moving past the last page advances the game flow. OnEnable has to run first: it
 * finds page and skip and sets the leftmost allowed x. Each frame, TouchUpdate drags the page with
 * the first finger and snaps it on release. When no finger is down, Update slides one page left
 * after ten idle seconds. NextPage and the skip button hand control to the PlayMaker state
 * machine.
 */
using UnityEngine;
using System.Text;

[System.Serializable]
public class HelpScript : MonoBehaviour {

	public PlayMakerFSM behavior;
	
	public Transform page;
	
	public Transform skip;
	
	private int childcount;
	
	private float _time;
	private int _state;
	
	private float pos;
	private float beforepos;
	
	private bool isTouch = false;
	
	void OnEnable () {
		if(! skip) skip = this.transform.FindChild("skip");
		if(! page) page = this.transform.FindChild("page");
		page.localPosition = Vector3.zero;
		_time = 0;
		_state = 0;
		// Leftmost page offset: with 4 children this is -3, so x runs from 0 down to -3.
		childcount = (page.childCount - 1) * -1;
	}

	// Update is called once per frame
	void Update () {
		TouchUpdate ();
		if( isTouch){
			_time = 0;
			return;
		}
		if(page.localPosition.x > childcount){ // page leap
			_time += Time.deltaTime;
			switch(_state){
			case 0:
				if(_time > 10.0f){
					beforepos = page.localPosition.x;
					_time = 0;
					_state = 1;
				}
				break;
			case 1:
				// Added to the increment above, the timer grows by three times the frame time
				// here, so the one-unit slide takes about a third of a second.
				_time += Time.deltaTime*2;
				if(_time > 1){
					page.localPosition = new Vector3(beforepos-1,0,0);
					_time = 0;
					_state = 0;
				}else {
					page.localPosition = new Vector3(beforepos-_time,0,0);
				}
				break;
			}
		}
	}
	void MouseUpdate () {
		if(Input.GetMouseButtonDown(0)){
			isTouch = true;
			beforepos = page.localPosition.x;
			pos = Input.mousePosition.x;
		}else if(Input.GetMouseButton(0)){
			page.localPosition = new Vector3(beforepos + (Input.mousePosition.x - pos)/Screen.width,0,0);
		}else if(Input.GetMouseButtonUp(0)){
			// This truncates toward zero because C# % keeps the dividend's sign, so x = -1.4 gives
			// a = -1; a leftward drag of more than 0.3 screen widths then makes it -2.
			float a = page.localPosition.x - page.localPosition.x % 1;
			// beforepos is reused here to hold the swipe distance in screen widths, negative for
			// leftward.
			beforepos = (Input.mousePosition.x - pos)/Screen.width;
			if(beforepos < -0.3f) a -=1;
			if(a>0) a = 0;
			else if(a<childcount) NextPage();
			page.localPosition = new Vector3(a,0,0);
			isTouch = false;
			
			if(skip.guiTexture.HitTest(Input.mousePosition)){
				ClickButton(skip);
			}
		}
	}
	
	void TouchUpdate () {
		int touchCount = Input.touchCount;
		if(touchCount > 0){
			Touch touch = Input.GetTouch(0);
			Vector2 pos_ = touch.position;
			if(touch.phase == TouchPhase.Began){
				isTouch = true;
				beforepos = page.localPosition.x;
				pos = pos_.x;				
			}else if(touch.phase == TouchPhase.Moved){
				page.localPosition = new Vector3(beforepos + (pos_.x - pos)/Screen.width,0,0);
			}else if(touch.phase == TouchPhase.Ended){
				float a = page.localPosition.x - page.localPosition.x % 1;
				// Same snapping as the mouse path, using the first finger's release position.
				beforepos = (pos_.x - pos)/Screen.width;
				if(beforepos < -0.3f) a -=1;
				if(a>0) a = 0;
				else if(a<childcount) NextPage();
				page.localPosition = new Vector3(a,0,0);
				isTouch = false;
				
				if(skip.guiTexture.HitTest(pos_)){
					ClickButton(skip);
				}
			}
		}
	}
	
	void ClickButton(Transform OBJ){
		switch (OBJ.name) {
			case "skip":
			NextPage();
				break;
		}
	}
	
	/// <summary>
	/// Reads the saved stage name: on "1-0" it moves it to "1-1" and starts play, and any other
	/// value returns to the main screen.
	/// </summary>
	void NextPage(){
		string stage =PlayerPrefs.GetString ("playStage", string.Empty);
		if(stage == "1-0"){
			PlayerPrefs.SetString ("playStage", "1-1");
			behavior.Fsm.Event ("GoPlay");
		}else{
			behavior.Fsm.Event ("ShowMain");
		}
	}
}
