using UnityEngine;

public partial class controllScript : MonoBehaviour { 
	public static bool isDebug = false; //디버그 모드 확인.
	public PlayMakerFSM behavior;	//다음 페이지 넘겨줄 MainPage 핸들러.
	static int Npage;	//다음 페이지 변수.
	static int Type;	//게임 진행도 구분 변수.
	static int Gold;	//게임 소유 골드.
	static UnityScript.Lang.Array arr_StageAStep;	//CLEAR 판정 받은 STAGE 기록.
	static int playerLavel;	//플레이어 레벨.
	static float effectsound;
	static float bgsound;

	public virtual new void OnEnable()
	{
		// Npage is static, so the FSM's NextPage is restored from the last page set, even across
		// re-enables of this component.
		HutongGames.PlayMaker.FsmInt buf = behavior.FsmVariables.GetFsmInt("NextPage");
		buf.Value = Npage;	//기록된 페이지로 초기화.
		readGold();
		readStage();
		readOption();
	}

	//다음 페이지 정보 바꿔줌.
	public static void SetPage(int val) { Npage = val; }

	//다음 페이지 가져옴.
	public static int GetPage() { return Npage; }

	//스타일정보.
	public static void SetType(int val) { Type = val; }

	//스타일정보.
	public static int GetType() { return Type; }

	//골드정보 로드.
	public static void readGold() { Gold = PlayerPrefs.GetInt("PlayerGold", 10); }

	//골드를 늘려줌/감소시킴.
	public static bool SetGold(int val)
	{
		// A spend that would push the balance below zero is refused, and Gold stays unchanged. For
		// example, with Gold 10 and val -15, the method returns false and nothing is saved.
		if ((Gold + val) < 0) return false;//잔액부족.
		
		Gold = Gold + val;
		
		// Every successful change is written to PlayerPrefs at once, so the balance survives a
		// restart.
		PlayerPrefs.SetInt("PlayerGold", Gold);
		return true;
	}

	//골드를 가져옴.
	public static int GetGold() { return Gold; }
	 
	//Stage 진행도를 가져옴
	public static UnityScript.Lang.Array GetStage()
	{
		// This reloads from PlayerPrefs on each call, so callers get the stored progress, not a
		// cached copy.
		readStage();
		return controllScript.arr_StageAStep;
	}

	//Stage Step을 클리어 시킴. 
	/*
	 * iStage : Stage
	 * iStep : Step
	*/
	public static void ClearStage(int iStage, int iStep)
	{
		// Progress is stored separately for each difficulty, keyed by the current Type.
		string key = "my_stage_Level"+controllScript.Type;		//Stage 진행도 Key.
		string strStage = string.Empty;							//Return 문자열.
		bool isClear = false;
		
		//임시로 데이터를 한번 받아옴.
		if (controllScript.arr_StageAStep == null) controllScript.readStage();	
		
		//스테이지별
		for (int i=0; i<controllScript.arr_StageAStep.Count; ++i) {
			//객체 재대입 Dimension 불명확에 따른 구문.
			object buf = controllScript.arr_StageAStep[i];
			// Elements may not arrive as char[], so they are coerced before being indexed as step
			// characters.
			if(!(buf is char[])) buf = Boo.Lang.Runtime.RuntimeServices.Coerce(buf, typeof(char[]));
			char[] buf2 = (char[]) buf;

			//스탭별.
			for (int j=0; j<buf2.Length; j++) {
				// iStage and iStep are 1-based, while i and j are 0-based.
				if (iStage == (i+1) && iStep == (j+1)) {
					buf2[j] = System.Char.Parse("C");
					// Clearing a step marks the following step "B", unless that step is already
					// "C".
					if(j<5)//5스탭 미만의 경우.
					{
						if(buf2[j+1] != System.Char.Parse("C"))
							buf2[j+1] = System.Char.Parse("B");
					}
					else//6이상의 경우.
					{
						// Clearing step 6 or later sets a flag that unlocks the next stage.
						isClear = true;
					}
				}

				// The carry lands on the first step of the next stage. For example, clearing stage
				// 1 step 6 marks stage 2 step 1 as "B", unless that step is already "C".
				if(isClear && iStage < (i+1) ) {
					if(buf2[j] != System.Char.Parse("C")) buf2[j] = System.Char.Parse("B");
					isClear = false;
				}
				strStage += buf2[j];
			}
			strStage += ",";
		}
		
		// The trailing comma is dropped, so stages are saved as comma-separated step strings.
		PlayerPrefs.SetString(key, strStage.Substring(0, strStage.Length-1) );
	}

	//새게임.
	public static void newStage()
	{
		//모든정보리셋.
		PlayerPrefs.DeleteAll();
		// After DeleteAll, reloading gives the defaults: gold 10 and both volumes 0.5.
		controllScript.readGold();
		controllScript.readOption();
	}

	//Stage 진행도 로드.
	/*
	 * A : 잠김, B : 열림, C : 클리어.
	*/
	public static void readStage()
	{
		string key = "my_stage_Level"+controllScript.Type;		//Stage 진행도 Key.
		// A new player has only stage 1 step 1 open.
		string[] strStage = PlayerPrefs.GetString(key, "BAAAAA,AAAAAA,AAAAAA,AAAAAA").Split(new char[] {System.Char.Parse(",")});
		
		controllScript.arr_StageAStep = new UnityScript.Lang.Array();
		for (int i=0; i<strStage.Length; ++i) {
			controllScript.arr_StageAStep.Add(strStage[i].ToCharArray());
		}
		
		// The player level counts the cleared unlock points, the steps ClearCtrl marks with its
		// unlock text: 1 with none, 6 with all five.
		string[] unlockStep = {"1-4", "2-2", "2-6", "3-4", "4-2"};
		controllScript.playerLavel = 1;
		for (int i=0; i<unlockStep.Length; ++i) {
			int iStage = int.Parse(unlockStep[i].Substring(0, 1));
			int iStep = int.Parse(unlockStep[i].Substring(2, 1));
			if (strStage[iStage-1][iStep-1] == System.Char.Parse("C"))
				controllScript.playerLavel++;
		}
	}

	//게임 레벨을 가져옴.
	public static int GetLevel() { return playerLavel; }

	//옵션 데이터 가져옴.
	public static void readOption()
	{
		bgsound = PlayerPrefs.GetFloat("op_Back", 0.5f);
		effectsound = PlayerPrefs.GetFloat("op_effect", 0.5f);
		// This needs an object tagged MainCamera that has an AudioSource.
		GameObject.FindGameObjectWithTag("MainCamera").audio.volume = bgsound;
		AudioScript.SetVolume();
	}

	//사운드 데이터
	public static float getOption(string _name)
	{
		// Any name other than "E" or "B" returns 0.
		float _result = 0;
		switch (_name) {
			case ("E"):	_result = effectsound;	break;
			case ("B"):	_result = bgsound;	break;
		}
		return _result;
	}

	//사운드 데이터 조정
	public static void setOption(string _name, float val)
	{
		switch (_name) {
		case ("E"):
			effectsound = val;	
			AudioScript.SetVolume();
			break;

		case ("B"):
			bgsound = val;
			GameObject.FindGameObjectWithTag("MainCamera").audio.volume = bgsound;
			break;
		}
		// Both volumes are saved, whichever one was changed.
		PlayerPrefs.SetFloat("op_Back", bgsound);
		PlayerPrefs.SetFloat("op_effect", effectsound);
	}
	
	//옵션 데이터 저장
	public static void saveOption()
	{
		PlayerPrefs.SetFloat("op_Back", bgsound);
		PlayerPrefs.SetFloat("op_effect", effectsound);
	}
}
