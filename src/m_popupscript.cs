/*
 * Drives a modal popup. Other code sets the static pstate and pgold, directly or through
 * moneyPopup. While pstate is not idle, Update turns on each child of Obj_Popup that fits that
 * state, sets the title art and the gold digits, then reads touches. A touch that ends on a
 * visible Button child goes to ClickButton, which acts on Yes and then closes the popup through
 * HiddenPopUp. Because pstate is static, mainScript ignores its own buttons while a popup is open.
 */
using UnityEngine;

public class m_popupscript : MonoBehaviour
{
	public PlayMakerFSM behavior;	//HUD 제어권.
	public GameObject Obj_Popup;	//팝업.
	public WeaponScript weaponS;	//무기 스크립트 핸들러.
	public storeScript storeS;	//상저 스크립트 핸들러.
	public Texture[] img_title;	//팝업 문구.
	public Texture[] img_msg;	//팝업 메세지.
	public Texture[] img_Num; // 0 ~ 9, /, +, -
	
	Transform this_transform;	//팝업의 버튼 리스트.
	/// <summary>
	/// Any value but idle opens the popup on the next Update, and mainScript stops handling its
	/// buttons until this returns to idle.
	/// </summary>
	public static m_popUpState pstate = m_popUpState.idle;	//팝업 상태 체크
	/// <summary>
	/// Drawn as digit textures by SetNumber, so it may hold only digits, '/', '+' or '-'; any other
	/// character makes int.Parse throw.
	/// </summary>
	public static string pgold = string.Empty;//출력할 골드.

	//메인 루프
	public virtual void Update()
	{
		//제어권이 없으면 루프 돌지 않기.
		if(pstate != m_popUpState.idle) {
			// HiddenPopUp turns off the popup and all its children, so only the root is turned
			// back on here; each child is switched on below, and this pass repeats every frame
			// while the popup is open.
			if(!Obj_Popup.active) Obj_Popup.active = true;//팝업 활성화.
			
			//씬에 나와있는 오브젝트.
			foreach(Transform curObj in this_transform) {
				switch(curObj.name)
				{
				case "Yes":
				case "No":
					// continue moves on to the next child, so Yes and No stay hidden in the money
					// state, and Ok stays hidden in every other state.
					if(pstate == m_popUpState.money) continue;//골드정보팝업일 경우.
					curObj.gameObject.SetActiveRecursively(true);
					break;
				case "Ok":
					if(pstate != m_popUpState.money) continue;//골드정보팝업일 경우.
					curObj.gameObject.SetActiveRecursively(true);
					break;
				case "title":
					switch(pstate)
					{
					case m_popUpState.exit:
						curObj.gameObject.active = true;
						SetReSize(curObj.guiTexture, (Texture2D)img_title[4], false);
						break;
					case m_popUpState.newgame:
						curObj.gameObject.active = true;
						SetReSize(curObj.guiTexture, (Texture2D)img_title[0], false);	
						break;
					case m_popUpState.money:
						curObj.gameObject.active = true;
						SetReSize(curObj.guiTexture, (Texture2D)img_title[1], false);	
						break;
					case m_popUpState.buy:
						curObj.gameObject.active = true;
						// A selected weapon whose Level is "00" gets title 3; any other weapon
						// gets title 2.
						if(storeS.SelectWeapon.Level != "00") 
							SetReSize(curObj.guiTexture, (Texture2D)img_title[2], false);
						else
							SetReSize(curObj.guiTexture, (Texture2D)img_title[3], false);
						break;
					}	break;
				case "msg":
					switch(pstate)
					{
					case m_popUpState.newgame:
						curObj.gameObject.active = true;
						SetReSize(curObj.guiTexture, (Texture2D)img_msg[0], true);	
						break;
					}	break;
				case "Gold":
					switch(pstate)
					{
					case m_popUpState.money:
					case m_popUpState.buy:
						curObj.gameObject.SetActiveRecursively(true);
						SetNumber(curObj, pgold, "center");	
						break;
					}	break;
				case "Gold_icon":
					switch(pstate)
					{
					case m_popUpState.money:
					case m_popUpState.buy:
						curObj.gameObject.active = true;
						Rect inset = curObj.guiTexture.pixelInset;
						// Moves the icon left by its own width plus a tenth of that width per
						// character. For example, width 40 and pgold "1500" give x = -40 - 16 =
						// -56.
						inset.x = ( -inset.width ) 
									- ( inset.width*0.1f*pgold.Length );
						curObj.guiTexture.pixelInset = inset;
						break;
					}	break;
				default: 
					curObj.gameObject.active = true;
					break;	//기타 OBJECT 출력.
				}
			}
			TouchUpdate(); //터치 체크.
		}
	}


	//화면을 건드려서 동작할 버튼이 있는지 확인.
	public virtual void MouseUpdate()
	{
		if(Input.GetMouseButtonDown(0)) return;// 무시.
		if(Input.GetMouseButton(0)) return;// 무시.
		if(Input.GetMouseButtonUp(0))
		{
			//화면 체크용.
			foreach(Transform curObj in this_transform) {	//오브젝트 탐색.
				if(curObj.tag == "Button" && curObj.gameObject.active 
					&& curObj.guiTexture.enabled
					&& curObj.guiTexture.HitTest(Input.mousePosition))
				{
					//버튼을 눌렀을 시 발동하는 명령 구역.
					ClickButton(curObj);	//클릭처리.
				}
			}	
		}
	}

	//터치.
	public virtual void TouchUpdate()
	{
		for (int i=0; i<Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			Vector2 touchPos = touch.position;
			
			switch(touch.phase)
			{
			case TouchPhase.Began:
				break;
				
			case TouchPhase.Stationary:
				break;
				
			case TouchPhase.Ended:	//처리.
				//씬에 나와있는 오브젝트.
				foreach(Transform curOBJ in this_transform)
				{
					if(curOBJ.tag == "Button" && curOBJ.gameObject.active
						&& curOBJ.guiTexture.enabled
						&& curOBJ.guiTexture.HitTest(touchPos))
					{
						ClickButton(curOBJ);
					}
				}
				break;
			}
			
		}
	}

	//버튼 클릭 처리.
	public virtual void ClickButton(Transform OBJ)
	{
		string pickOBJ = OBJ.name;
		//클릭 처리 위치.
		switch(pickOBJ)
		{
		case "Yes":
			AudioScript.ClickPlay();
			switch(pstate)
			{
			case m_popUpState.buy:
				if(weaponS != null 
					&& storeS != null) 
				{
					// The price is negated so that SetGold subtracts it from the stored gold.
					controllScript.SetGold(storeS.SelectWeapon.gold*-1);
					weaponS.AddWeapon( storeS.SelectWeapon );
					storeS.SetValueAll();
				}
				break;
			case m_popUpState.newgame:
				// newStage deletes every PlayerPrefs key, so the weapons are read again and reset
				// before the stage screen is shown.
				controllScript.newStage();
				weaponS.readWeapon();
				weaponS.PlayerWeaponInit();
				behavior.Fsm.Event("ShowStage");
				break;
			case m_popUpState.exit:
				Application.Quit();
				break;
			}
			HiddenPopUp();
			break;
			
		case "No":
			AudioScript.ClickPlay();
			HiddenPopUp();
			break;
			
		case "Ok":
			AudioScript.ClickPlay();
			HiddenPopUp();
			break;
			
		}
	}

	//굴곡 처리 텍스쳐 사이즈 변경.
	public virtual void SetReSize(GUITexture obj, Texture2D img, bool isMsg)
	{
		obj.texture = img;	//텍스쳐 대입
		
		Rect inset = obj.pixelInset;
		// Centers the texture horizontally at its scaled width. For example, width 200 with cthisX
		// 1.5 gives width 300 and x = -150.
		inset.x = ( img.width * a_camera.cthisX ) * .5f * -1;
		inset.width = img.width*a_camera.cthisX;
		
		// Only message art gets its height scaled and its y set to half that height; titles keep
		// their vertical inset.
		if(isMsg)
		{
			inset.y = ( img.height * a_camera.cthisY ) * .5f;
			inset.height = img.height*a_camera.cthisY;
		}
		obj.pixelInset = inset;
	}

	//텍스쳐로 숫자 출력.
	public virtual void SetNumber(Transform Obj, string val, string sort)
	{
		Transform curObj = null;
		int i = 0;
		string buf = null;
		switch(sort)
		{
		case "left":	//부모 기준 오른쪽으로 밀기 왼쪽 정렬.
			// The last child holds the first character and the digits count down from there. With
			// four children and "12", Number_3 shows 1, Number_2 shows 2, and the rest are hidden.
			for(i=Obj.childCount-1; i>=0; --i)
			{
				curObj = Obj.FindChild("Number_"+i);
				if((Obj.childCount-1)-i < val.Length) {	//숫자 할당.
					buf = val.Substring((Obj.childCount-1)-i, 1);	//뽑아낸 숫자.
					if(buf == "/") curObj.guiTexture.texture = img_Num[10];
					else curObj.guiTexture.texture = img_Num[int.Parse(buf)]; //숫자 집어넣기.

					curObj.guiTexture.enabled = true;
				} else curObj.guiTexture.enabled = false; //숫자 숨기기.
			}	
			break;
			
		case "right":

			for(i=0; i<Obj.childCount; ++i)
			{
				curObj = Obj.FindChild("Number_"+i);
				if(i < val.Length) {	//숫자 할당
					buf = val.Substring((val.Length-1)-i, 1);	//뽑아낸 숫자.
					if(buf == "/") curObj.guiTexture.texture = img_Num[10];
					else curObj.guiTexture.texture = img_Num[int.Parse(buf)]; //숫자 집어넣기.

					curObj.guiTexture.enabled = true;
				} else curObj.guiTexture.enabled = false; //숫자 숨기기.
			}	
			break;
			
		case "center":
			// The first i_max children stay blank, which pulls short numbers toward the middle: 2
			// for one or two characters, 1 for three or four, and none for five or more. For
			// example, "120" hides Number_0 and puts 0, 2 and 1 on Number_1 to Number_3.
			int i_max = 0;
			if(val.Length >= 5)	i_max = 0;
			else if(val.Length >= 3)	i_max = 1;
			else	i_max = 2;
			
			for(i=0; i<Obj.childCount; ++i)
			{
				curObj = Obj.FindChild("Number_"+i);
				if(i >= i_max) {
					if((i - i_max) < val.Length) {	//숫자 할당
					buf = val.Substring((val.Length-1)-(i - i_max), 1);	//뽑아낸 숫자.						
						if(buf == "/") curObj.guiTexture.texture = img_Num[10];
						else if(buf == "+") curObj.guiTexture.texture = img_Num[11];
						else if(buf == "-") curObj.guiTexture.texture = img_Num[12];
						else curObj.guiTexture.texture = img_Num[int.Parse(buf)]; //숫자 집어넣기.
						
						curObj.guiTexture.enabled = true;
					} else curObj.guiTexture.enabled = false; //숫자 숨기기.
				}	else curObj.guiTexture.enabled = false; //숫자 숨기기.
			}	
			break;		
		}
	}

	//씬 초기화.
	public virtual new void OnEnable()
	{
		this_transform = Obj_Popup.transform;
		// Resets pstate to idle, so any state set before this object is enabled is dropped.
		HiddenPopUp();
	}

	//씬 지움.
	public virtual new void OnDisable()
	{
		this_transform = null;
	}

	//전체 오브젝트 감추기.
	public virtual void HiddenPopUp()
	{
		pstate = m_popUpState.idle;
		Obj_Popup.SetActiveRecursively(false);
		pgold = string.Empty;
	}

	//구매팝업 실행
	public static void moneyPopup(m_popUpState state, int val)
	{
		// Only records the state and the text; the popup itself appears on the next Update of an
		// enabled instance.
		pstate= state;
		pgold = val.ToString();
	}
}
