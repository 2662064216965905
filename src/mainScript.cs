using UnityEngine;

public class mainScript : MonoBehaviour
{
	public PlayMakerFSM behavior;
	public GameObject mainBG;	//메인 배경
	public Texture2D[] LevelTexture = new Texture2D[3];
	public GUITexture LevelObj;

	Transform this_transform;	//버튼 리스트.
	float pos = 0;

	//메인 루프
	public virtual void Update()
	{
		// Menu buttons ignore input while any popup is open.
		if(m_popupscript.pstate != m_popUpState.idle) return;
		
		TouchUpdate();
	}

	//씬 전체에서 오브젝트를 찾음.
	public virtual void MouseUpdate()
	{
		//화면 터치체크용.
		if(Input.GetMouseButtonUp(0))
		{
			//씬에 나와있는 오브젝트.
			foreach(Transform curObj in this_transform) {
				if(curObj.tag == "Button"
					&& curObj.guiTexture.enabled
					&& curObj.guiTexture.HitTest(Input.mousePosition))
				{
					//버튼을 눌렀을 시 발동하는 명령 구역.
					ClickButton(curObj);	//클릭처리.
				}
			}
		}
	}

	//터치 인식.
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
					if(curOBJ.tag == "Button"
						&& curOBJ.guiTexture.enabled
						&& curOBJ.guiTexture.HitTest(touchPos))
					{
						//버튼을 눌렀을 시 발동하는 명령 구역.
						ClickButton(curOBJ);	//클릭처리.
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
		case "B_Continue":
			AudioScript.ClickPlay();
			// CheckStory marks the story as seen, so only the first Continue shows it.
			if(CheckStory()) behavior.Fsm.Event("ShowStage");
			else behavior.Fsm.Event("ShowStory");
			break;

		case "B_difficulty":
			AudioScript.ClickPlay();
			int count = controllScript.GetType();
			count +=1;
			// Difficulty wraps around through the textures. With 3 textures, the value goes 2 → 0.
			if(count >= LevelTexture.Length) count = 0;
			controllScript.SetType(count);
			OBJ.guiTexture.texture = LevelTexture[count];
			break;

		case "B_Exit":
			AudioScript.ClickPlay();
			// Setting pstate alone opens the exit popup; the popup script does the rest.
			m_popupscript.pstate = m_popUpState.exit;
			break;

		case "B_New":
			AudioScript.ClickPlay();
			// A new-game confirmation appears only once the story has been seen.
			if(CheckStory()) m_popupscript.pstate = m_popUpState.newgame;
			else behavior.Fsm.Event("ShowStory");
			break;

		case "B_Shop":
			AudioScript.ClickPlay();
			behavior.Fsm.Event("ShowStore");
			break;
			
		case "Icon_Facebook":
			AudioScript.ClickPlay();
			Application.OpenURL("http://www.facebook.com/profile.php?id=000000000000000");
			break;
			
		case "Icon_Option":
			AudioScript.ClickPlay();
			behavior.Fsm.Event("ShowOption");
			break;
			
		case "Icon_Tuto":
			AudioScript.ClickPlay();
			behavior.Fsm.Event("ShowHelp");
			break;
			
		}
	}

	//씬 초기화.
	public virtual new void OnEnable()
	{
		this_transform = transform;
		mainBG.active = true;
		// Page 1 is recorded so that controllScript restores the FSM to this menu.
		controllScript.SetPage(1);

		//스타일 할당
		LevelObj.texture = LevelTexture[controllScript.GetType()];
	}

	//씬 지움.
	public virtual new void OnDisable()
	{
		//리스트 클리어
		this_transform = null;
		
		//해당 씬에서만 활성화 하는 오브젝트들.
		if(mainBG != null) mainBG.SetActiveRecursively(false);
	}

	//스토리 체크 했는지 확인.
	public virtual bool CheckStory()
	{
		string key = "ViewStory1";
		// A missing key counts as unseen, and the first check writes "y", so this call has a side
		// effect.
		string res = PlayerPrefs.GetString(key, "n");//스토리1 체크.
		if(res == "n")
		{
			//스토리 미열람자.
			PlayerPrefs.SetString(key, "y");
			return false;//본적없다.
		}
		else return true;//이미봄.
	}
}
