/*
 * Runs one stage step of play. When enabled it loads the weapon, the stage and the gold from
 * PlayerPrefs, then drives a PlayState machine in step with a PlayMaker FSM on the main camera.
 * Each frame Update moves ready to play at the right moment, caps ammo, plays the reload cue, and
 * redraws the digit, blood and bar textures. Other scripts change health, spirit, ammo, enemies
 * and gold through the Set methods. SetState shows or hides UI objects and sets Time.timeScale for
 * each state.
 */
using UnityEngine;
[System.Serializable]
public class _TopScript : MonoBehaviour {
	
	//released time.
	private	float	reroadTimer	= 1.5f;
	/// <summary>
	/// Seconds during which the reload cue cannot replay; reroadTimer counts down from this while
	/// reRoad is true.
	/// </summary>
	private	float	reroadTime	= 1.5f;
	
	//-----------------------------
	//		State Info
	//-----------------------------
	public	PlayState	pState = PlayState.ready;
	/// <summary>
	/// Saved to PlayerPrefs as stage-step in init and read back in OnEnable; nextInit runs steps 1
	/// to 6 for each stage.
	/// </summary>
	public	int		iStage	= 0;
	public	int		iStep	= 0;
	private int		enemys	= 0;
	
	//player invincible
	public	bool	invincibleState	= false;
	
	//-----------------------------
	//		blood Textures
	//-----------------------------
	private	float	blood_a		= 0f;
	/// <summary>
	/// Alpha of the low-health overlay on bloadTexture, its change per second, and whether it is
	/// rising (true) or falling.
	/// </summary>
	private	float	pblood_a	= 0f;
	private	float	pblood_Damp	= 0.5f;
	private	bool	pblood_flag	= false;
	
	//stage clear next page
	public int nextPage	= 1;
	
	//scene aghain flag
	public	bool	reRoad	= false;
	
	//weapon Script
	private	WeaponScript weaponS;
	
	public	playWeapon	currentW;
	public	Bullet		cBullet;
	
	private	playWeapon		before_currentW;
	
	/// <summary>
	/// A selects the sword, and B or any other value selects the gun, in GetBall, GetWeapon and
	/// SetBall.
	/// </summary>
	public	string	wType	= "A";
	
	//	Info
	public	int	gballs;
	/// <summary>
	/// gballs counts all gun rounds and sballs sword durability. They are working copies of the
	/// weapon balls values and are written back in nextInit and OnDisable.
	/// </summary>
	public	int	sballs;
	public	int	pballs;
	
	//	Info
	public	float	health;
	public	float	spirit;
	
	//	골
	public	int	Gold;
	/// <summary>
	/// Gold at the start of the current step; init resets Gold to it, so a restarted step begins
	/// with that amount.
	/// </summary>
	private int beforeGold;
	private	int	changGold;
	
	//global Control
	private	PlayMakerFSM	behavior;
	private	bool	MainInit	= false;
	
	//sub Camera
	private	GameObject	s_camera;
	
	//global Script
	public	int	thisVal;
	
	//enemy
	public	int	totalEnemys;
	
	//sound
	public	float	bgsound;
	public	float	effectsound;
	
	//UITextures
	public	Texture2D[]	Num	= new Texture2D[12];
	
	public	GameObject	DurTextures;
	public	GameObject	BullTextures;
	
	//UITextures2
	public	GUITexture	bloadTexture;
	public	GUITexture	hpTextures;
	public	GUITexture	manaTextures;
	
	public	GameObject	enemyNumTexture;
	public	GameObject	goldNumTexture;
	
	//control UI
	public	GameObject[]	UITexture;
	
	//hp&max
	private	float	hpMaxX;
	private	float	hpMaxW;
	private	float	hpPoint;

	//text texture move flag
	private	bool	moveTextFlag;
	/// <summary>
	/// Set when the reload cue plays on an exact magazine multiple, so the same count does not
	/// replay it.
	/// </summary>
	private	bool	recheckFlag;
	
	//Enemy spawn script
	private	GameObject	_tmpES;
	
	//Item spawn script
	private	GameObject	_tmpIT;
	
	//Player
	private	GameObject	_tmpPlayer;
	
	//PlayerPrefs String temp Val
	string	playStage;
	
	public	PlayBgmControl playbgctrl;
	
	//3d object texture quailty level
	public	bool	isHighQaulity	= true;
	
	//temp values
	private	GameObject[]	enemyObjects;
	private	string	tmp;
	private	int		tmp0;
	private	int		tmp1;
	private	int		tempInt;
	private	Weapon	tempWeapon;
	private	Transform	child;
	private	int		i;
	private	string	j;
	private	int		ij;
	private	float	TextureW;
	private	float	tempBeganSize;
	
	//------------------------------------------
	//		Function
	//------------------------------------------
	
	//start scene init
	public virtual void  init ( bool isShow  ){
		//20130514
		PlayerPrefs.SetString("playStage", (iStage + "-" + iStep).ToString());
		
		MainInit	= true;
		
		// The ready state hides every UI object; Update switches to play later.
		SetState(PlayState.ready);
		
		Gold = beforeGold;
		
		health	= 100;
		spirit	= 100;
		enemys	= 0;
		
		_tmpES = GameObject.Find("EnemySpawn");
		_tmpES.GetComponent<EnemyManagerScript>().init();
		
		_tmpIT = GameObject.Find("item");
		_tmpIT.GetComponent<ItemScript>().init();
		
		playbgctrl.OnPlayBgm();
		
		//show&hide sub Camera
		if (isShow){
			// With isShow the sub camera is switched on, and Update will not enter play until it
			// is inactive again and the FSM state is Play.
			if(s_camera)	s_camera.active = true;
			
			_tmpPlayer = GameObject.Find("Player");
			_tmpPlayer.GetComponent<PlayerRelativeControl>().init();
		}else{
			// Without isShow the FSM gets next2 instead, and the player is not re-initialised.
			behavior.Fsm.Event("next2");
		}
		
		// Allows the one-time shift that SetNumber makes in center mode.
		moveTextFlag	= true;
	}
	
	private void 		AutoDetectQuality(){
	}
	
	/// <summary>
	/// Moves to the next step and keeps ammo and gold. Example: step 1-3 becomes 1-4 and calls
	/// init(false), while 1-6 becomes 2-1 and calls init(true).
	/// </summary>
	public virtual void  nextInit (){
		currentW.Gun.balls		= gballs;
		currentW.Sword.balls	= sballs;
		
		//20130514
		beforeGold				= Gold;
		
		GameObject.Find("dumy").transform.localRotation	= Quaternion.identity;
		
		if (iStep < 6){
			iStep++;
			init(false);
		}else{
			iStage++;
			iStep	= 1;
			init(true);
		}
	}
	
	/// <summary>
	/// Only the play state pauses here; ready, clear and fail are left as they are.
	/// </summary>
	public virtual void  OnApplicationPause (){ 
		if (pState == PlayState.play){
			SetState(PlayState.pause);
		}
	}
	
	public virtual void  OnEnable (){
		
		AutoDetectQuality();
		//camera far
		if(isHighQaulity){
			Camera.main.far = 40;
		}else{
			Camera.main.far = 30;
		}
		
		//reroad time init
		reroadTimer	= reroadTime;
		
		//GameObject connect
		behavior = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayMakerFSM>();
		s_camera = GameObject.Find("subCamera");
		
		//sound control get
		bgsound		= PlayerPrefs.GetFloat("op_Back", 0.5f);
		effectsound	= PlayerPrefs.GetFloat("op_effect", 0.5f);
		
		//get weapon Script
		weaponS = transform.GetComponent<WeaponScript>();
		// Adds WeaponScript when it is missing, so the weapon and bullet lookups below have a
		// script to call.
		if(weaponS	== null)	weaponS	= gameObject.AddComponent(typeof(WeaponScript)) as WeaponScript;
		
		currentW	= weaponS.getPlayerWeapon();
		// Bullet entry for the current gun; its balls value is the magazine size used by the ammo
		// cap, the reload check and the ammo display.
		cBullet		= weaponS.getBullet(currentW.Gun.code);
		
		//read weapon data.
		gballs	= currentW.Gun.balls;
		sballs	= currentW.Sword.balls;
		
		if (	currentW.Item	!= null	){
			pballs	= currentW.Item.balls;
		}
		
		//game balls & ammo control.
		if (gballs	< 0)	{	gballs = 0;	currentW.Gun.balls		= 0;	}
		// A negative count is zeroed in both the working copy and the weapon.
		if (sballs	< 0)	{	sballs = 0;	currentW.Sword.balls	= 0;	}
		
		//20130514
		playStage	= PlayerPrefs.GetString("playStage", "1-1");
		// The numbers on each side of the dash, so "1-3" gives stage 1 and step 3, and "10-1"
		// stage 10 and step 1.
		iStage		= int.Parse( playStage.Split('-')[0]);
		iStep		= int.Parse( playStage.Split('-')[1]);
		
		// Gold defaults to 10, and beforeGold and changGold start from the same value.
		Gold		= PlayerPrefs.GetInt("PlayerGold", 10);	//20130514
		beforeGold	= Gold;
		changGold	= Gold;
		
		//GameStart
		thisVal	= controllScript.GetType();
		
		init(true);
	}
	
	public virtual void	OnDisable(){
		
		
		// Ammo is written back before SaveWeapon, so the saved weapon holds the current counts.
		currentW.Gun.balls		= gballs;
		currentW.Sword.balls	= sballs;
		
		weaponS.SaveWeapon();
		
		controllScript.SetPage(nextPage);
		
		//20130514
		if(Time.timeScale == 0)	Time.timeScale	= 1f;
	}
	
	//for Debug
	public virtual void	OnGUI(){
		
		// Debug buttons: Hit deals 100 to each object tagged enemys that has EnemyAIScript, and
		// clear calls ClearStage.
		if (controllScript.isDebug){
			
			GUI.Label(new Rect(0, 170, 150, 30), "_top :" + pState);
			
			if (GUI.Button  (new Rect(100,0,50,30)	,"Hit")){
				enemyObjects	= GameObject.FindGameObjectsWithTag("enemys");
				
				foreach(GameObject enemy in enemyObjects){
					if(enemy.GetComponent<EnemyAIScript>())	enemy.GetComponent<EnemyAIScript>().Hit(100, false);
				}
			}
			
			if(GUI.Button(new Rect(180, 0, 50, 30), "clear")){
				ClearStage();
			}
		}
	}
	
	//Game Logic - Body
	public virtual void  Update (){
		
		// Does nothing until the main camera's FSM exists and has an active state.
		if(behavior  == null || behavior.Fsm == null || behavior.Fsm.ActiveState == null)	return;
		
			
		// In pause, clear and fail, the only thing that happens is that Escape or Menu resumes
		// play from pause.
		if (pState == PlayState.pause || pState == PlayState.clear  || pState == PlayState.fail){
			if (pState == PlayState.pause){
				if((Input.GetKeyUp(KeyCode.Escape)) || (Input.GetKeyUp(KeyCode.Menu))){
					SetState(PlayState.play);
				}
			}
		}else{
			
			
			if(s_camera == null)	s_camera = GameObject.Find("subCamera");
			
			tmp	= behavior.Fsm.ActiveState.Name;
			
			try{
				// Ready becomes play once the sub camera is inactive and the FSM state is Play;
				// changGold takes the gold at that moment.
				if (s_camera != null && (pState == PlayState.ready && s_camera.active == false && tmp == "Play")){
					SetState(PlayState.play);
					changGold	= Gold;
				}
			}catch(System.Exception err){
				// Any exception here is logged, and the _main scene is loaded.
				Debug.Log("ERR :" + err);
				Application.LoadLevel("_main");
			}	
		}
		
		
		
		//game ball & ammo control.
		if (gballs	> cBullet.balls * 10)		gballs = cBullet.balls*10;
		// Gun rounds are capped at ten magazines on the line above, and sword durability is capped
		// at 100.
		if (sballs	> 100)						sballs = 100;
		
		// Leaving a magazine multiple allows the cue again. Example: with magazine 6, reaching
		// gballs 12 plays the cue, firing to 11 clears the flag, and reaching 6 plays it again.
		if (recheckFlag && (gballs % cBullet.balls != 0)){	//if babal full 
			recheckFlag = false;
		}
		
		//released control
		if (pState == PlayState.play && wType == "B" && gballs != 0 && gballs != (cBullet.balls*10)){
			if(reRoad == false){
				if (recheckFlag == false && (gballs % cBullet.balls == 0)){
					// The message goes upward from the weaponManager object, so a reroadSound
					// method there or on a parent, like WeaponSoundManager's, plays the clip; a
					// missing receiver is ignored.
					GameObject.Find("weaponManager").SendMessageUpwards("reroadSound", SendMessageOptions.DontRequireReceiver);
					reRoad = true;
					recheckFlag = true;
				}
			}else{
				// After reroadTime seconds, reRoad clears and the timer resets.
				reroadTimer -= Time.deltaTime;
				if ( reroadTimer	< 0 )	{	reroadTimer = reroadTime;	reRoad = false;		}
			}
		}
		
		//Texture Control
		//durability
		string val		= null;
		
		val	=	sballs.ToString();
		// The zero prefix fills digit slots left of the number. SetNumber right-aligns, so sballs
		// 7 shown on three slots reads 007.
		val	=	("0000" + val).PadRight(3);
		SetNumber(DurTextures.transform, val, "right");
			
		//verify
		tmp0	= gballs/cBullet.balls;
		tmp1	= gballs%cBullet.balls;
		
		// A full magazine shows as full rather than empty. Example: magazine 6 and gballs 13 give
		// 1/2, gballs 12 gives 6/1 rather than 0/2, and gballs 0 gives 0/0.
		if(gballs > 0 && tmp1 == 0){
			tmp0	-= 1;
			tmp1	= cBullet.balls;
		}
		
		//bullets
		val	=	(tmp1 + "/" + tmp0);
		// SetNumber draws the slash with Num[10].
		val	=	("0000" + val).PadRight(4);
		SetNumber(BullTextures.transform, val, "right");
		
		//enemys
		val	=	(enemys + "/" + totalEnemys);
		// Enemies counted by SetEnemys over the stage total.
		val	=	("0000" + val).PadRight(5);
		SetNumber(enemyNumTexture.transform, val, "right");
		
		//gold
		val	=	Gold.ToString();
		val	=	("0000" + val).PadRight(5);
		SetNumber(goldNumTexture.transform, val, "right");
		
		//blood texture
		if (blood_a	> 0)	blood_a	= Mathf.Clamp((blood_a - Time.deltaTime*2),	0, 1);
		
		// Damage flash: SetHealth sets blood_a to 1, and it fades at 2 per second, so it is gone
		// in half a second.
		if(guiTexture)	{	var tempColor = guiTexture.color;	tempColor.a = blood_a;	guiTexture.color = tempColor;	}
		
		// At health 40 or less the overlay pulses between 0 and about 0.3, faster as health drops:
		// 0.2 per second down to 31, then 0.5 to 21, 0.7 to 11, and 1 at 10 or below. At 0.2 one
		// rise takes 1.5 seconds.
		if (health	<= 40){
			
			if(health	<= 30){
				if(health	<= 20){
					if(health	<= 10){
						pblood_Damp = 1;
					}else{
						pblood_Damp = 0.7f;
					}
				}else{
					pblood_Damp = 0.5f;
				}
			}else{
				pblood_Damp = 0.2f;
			}
			
			if(pblood_flag == true){
				if(pblood_a	< 0.3f)	pblood_a	= Mathf.Clamp((pblood_a + Time.deltaTime*pblood_Damp),	0, 1);
				else					pblood_flag	= false;
			}else{
				if(pblood_a	> 0)	pblood_a	= Mathf.Clamp((pblood_a - Time.deltaTime*pblood_Damp),	0, 1);
				else					pblood_flag	= true;
			}
		}else{
			// Above 40 health the overlay is hidden at once.
			pblood_a	= 0;
		}
		
		if(bloadTexture)	{	var tempColor2 = bloadTexture.color;	tempColor2.a = pblood_a;	bloadTexture.color = tempColor2;	}
		
		//Hp&mana
		if(pState == PlayState.play && hpTextures.transform.gameObject.active){
			// Full width and left edge are read once from the inset, and 0 means they have not
			// been read yet.
			if(hpMaxW	== 0)	hpMaxW	= hpTextures.pixelInset.width;
			if(hpMaxX	== 0)	hpMaxX	= hpTextures.pixelInset.x;
			
			// The HP bar shrinks from the left: it moves right by the lost share and narrows.
			// Example: width 200 at health 75 gives x = hpMaxX + 50 and width 150.
			float	tempX	= hpMaxX + hpMaxW*(1-health*0.01f);
			Rect	temp	= hpTextures.pixelInset;
			temp.x		= tempX;
			hpTextures.pixelInset	= temp;
			
			float	tempW	= hpMaxW*(health*0.01f);
			Rect	tempSet	= hpTextures.pixelInset;
			tempSet.width		= tempW;
			hpTextures.pixelInset	= tempSet;
			
			// The spirit bar scales against the HP bar's full width.
			float	tempW2	= hpMaxW*(spirit*0.01f);
			Rect	temp2	= manaTextures.pixelInset;
			temp2.width			= tempW2;
			manaTextures.pixelInset	= temp2;
		}
	}
	
	//game mana control
	public virtual void  FixedUpdate (){
		// Regains 2 spirit each physics step while below 100, clamped by SetSpirit.
		if( spirit	< 100 )	SetSpirit(2);
	}
	
	//method
	//health control
	public virtual void SetHealth ( int val  ){
		//damage
		health	= Mathf.Clamp(health + val, 0, 100);
		if (val	< 0)	blood_a	= 1;
		//Check
		if(health	<= 0)	SetState(PlayState.fail_Die);
	}
	
	/// <summary>
	/// The cast truncates, so 99.9 reads as 99.
	/// </summary>
	public virtual int GetHealth (){	return (int)health;	}
	
	//spirit control
	public virtual void SetSpirit ( int val  ){
		spirit	= Mathf.Clamp(spirit + val, 0, 100);
	}
	
	public virtual int GetSpirit (){	return (int)spirit;	}
	
	//player gold
	public virtual void SetGold ( int val  ){
		// Gold is written to PlayerPrefs on every change.
		Gold	+= val;
		//20130514
		PlayerPrefs.SetInt("PlayerGold", Gold);
	}
	
	//bullet & durability control.
	public virtual void SetWeapon ( string type  ){		wType	= type;	}
	
	/// <summary>
	/// Type A adds to sword durability and any other type to gun rounds; val may be negative, and
	/// Update applies the caps.
	/// </summary>
	public virtual void SetBall ( int val  ){
		string	t = wType;
		switch (t){
			case "A":
				sballs	+= val;
				break;
			default:
				gballs	+= val;
				break;
		}
	}
	
	public virtual void SetBall ( string _wType ,  int val ){
		string	t = _wType;
		switch (t){
			case "A":
				sballs	+= val;
				break;
			default:
				gballs	+= val;
				break;
		}
	}
	
	public virtual int GetBall (){
		string	t = wType;
		switch (t){
			case "A":		return sballs;
			case "B":		return gballs;
			default:		return gballs;
		}
	}
	
	/// <summary>
	/// Unknown types fall back to the gun, as in GetBall.
	/// </summary>
	public virtual Weapon GetWeapon (){
		string	t = wType;				//t == wType
		switch (t){
			case "A":		return currentW.Sword;
			case "B":		return currentW.Gun;
			default:		return currentW.Gun;
		}
	}
	
	//get/set num of enemys
	public virtual int GetEnemys (){	return enemys;	}
	/// <summary>
	/// Each call adds one to the left figure of the enemy display.
	/// </summary>
	public virtual void SetEnemys (){	enemys++;	}

	public virtual void ClearStage (){
		
		// Calls the ad controller only when a TopScriptCallAd is on this object, then records the
		// stage and step before clear_Win starts the fade-out.
		TopScriptCallAd	addCallAdScript	= this.GetComponent<TopScriptCallAd>();
		if( addCallAdScript != null )
		{
			addCallAdScript.CallAdController();	//ad
		}
		
		//save clearstage data
		controllScript.ClearStage(iStage, iStep);
		
		//change state
		SetState(PlayState.clear_Win);
	}
	
	//texture Number Control
	//args - sort : left(<-), right(->), center(<->), Obj : Place(Parent -> Child(FindChild))
	public virtual void SetNumber ( Transform Obj, string val, string sort  ){
		// Children must be named Number_0 upward, and every character must be a digit or a slash,
		// since int.Parse throws on anything else.
		string	t	= sort;
		
		switch (t){
			// In left mode the first character goes to the highest-numbered child, and
			// low-numbered children beyond the string's length are hidden.
			case "left":
				for (i=Obj.childCount-1; i>=0; i--){
					child = Obj.FindChild("Number_"+ i);
					
					if(Obj.childCount-1-i < val.Length){
						j	= val.Substring(Obj.childCount-1-i, 1);
						if		(j == "/")	child.guiTexture.texture = Num[10];
						else{
							ij	= int.Parse(j);
							child.guiTexture.texture = Num[ij];
						}
						child.guiTexture.enabled	= true;
					}else{
						child.guiTexture.enabled	= false;
					}
				}
				break;
			// In right mode Number_0 shows the last character, Number_1 the one before it, and
			// children beyond the string's length are hidden.
			case "right":
				for (i=0; i<Obj.childCount; i++){
					child = Obj.FindChild("Number_"+ i);
					
					if(i < val.Length){
						j	= val.Substring(val.Length-1-i, 1);
						if(j	== "/")	child.guiTexture.texture = Num[10];
						else{
							ij	= int.Parse(j);
							child.guiTexture.texture = Num[ij];
						}
						child.guiTexture.enabled	= true;
					}else{
						child.guiTexture.enabled	= false;
					}
				}
				break;
			case "center":
				for (i=0; i<Obj.childCount; i++){
					child = Obj.FindChild("Number_"+ i);
					
					if(i < val.Length){
						j	= val.Substring(val.Length-1-i, 1);
						if(j	== "/")	child.guiTexture.texture = Num[10];
						else{
							ij	= int.Parse(j);
							child.guiTexture.texture = Num[ij];
						}
						child.guiTexture.enabled	= true;
					}else{
						child.guiTexture.enabled	= false;
					}
				}
				
				
				// Center mode also moves the parent left once per init by width times 0.0005 times
				// the unused slots. Example: width 40, five children and three characters shift it
				// by 0.04.
				if(moveTextFlag){
					TextureW	=  Obj.FindChild("Number_0").GetComponent<GUITexture>().pixelInset.width;
					
					tempBeganSize	= (TextureW*0.0005f*(Obj.childCount - val.Length));
					
					var posX	= Obj.transform.position.x - tempBeganSize;
					
					var	tempPos	= Obj.transform.position;
					tempPos.x	= posX;
					Obj.transform.position	= tempPos;
					moveTextFlag	= false;
				}
				break;
		}
	}
	
	//game state control
	public virtual void SetState ( PlayState val  ){
		// Each state toggles UITexture objects by name and sets Time.timeScale. Pause and fail
		// freeze time at 0, and every other state restores 1.
		pState	= val;
		
		GameObject uiObj = null;
		
		//Game play state
		switch (pState){
			case PlayState.play:
				//UI display control
				foreach (GameObject val0 in UITexture){
					uiObj	= val0;
					// Play shows only DualJoysticks.
					if(uiObj.name	== "DualJoysticks"){
						if(uiObj.active == false)	uiObj.SetActiveRecursively(true);
					}else{
						if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
					}
				}
				
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				break;
			case PlayState.fail_Die:
			case PlayState.clear_Win:
				//UI display control
				if(behavior.Fsm.ActiveState.Name != "fadeout")	FadeOut();
				
				foreach (GameObject val0 in UITexture){
					uiObj	= val0;
					if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
				}
				
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				break;
			case PlayState.ready:
				foreach (GameObject val1 in UITexture){
					uiObj	= val1;
					if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
				}
				
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				break;
			case PlayState.pause:
				// Pause clears both blood overlays and shows only Pause; Update resumes play on
				// Escape or Menu.
				blood_a	= 0;
				if(guiTexture)	{	var tempColor = guiTexture.color;	tempColor.a = 0;	guiTexture.color = tempColor;	}
				if(bloadTexture)	{	var tempColor2 = bloadTexture.color;	tempColor2.a = 0;	bloadTexture.color = tempColor2;	}
				
				//UI display control
				foreach (GameObject val2 in UITexture){
					uiObj	= val2;
					if(uiObj.name	== "Pause"){
						if(uiObj.active == false)	uiObj.SetActiveRecursively(true);
					}else{
						if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
					}
				}
				
				Time.timeScale = 0;
				break;
			case PlayState.bossView:
				//UI display control
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				
				if(guiTexture)	{	var tempColor3 = guiTexture.color;	tempColor3.a = 0;	guiTexture.color = tempColor3;	}
				if(bloadTexture)	{	var tempColor4 = bloadTexture.color;	tempColor4.a = 0;	bloadTexture.color = tempColor4;	}
				
				foreach (GameObject val3 in UITexture){
					uiObj	= val3;
					if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
				}
				break;
			case PlayState.fail:
				blood_a	= 0;
				if(guiTexture)	{	var tempColor5 = guiTexture.color;	tempColor5.a = 0;	guiTexture.color = tempColor5;	}
				if(bloadTexture)	{	var tempColor6 = bloadTexture.color;	tempColor6.a = 0;	bloadTexture.color = tempColor6;	}
				
				//UI display control
				foreach (GameObject val4 in UITexture){
					uiObj	= val4;
					if(uiObj.name	== "Fail"){
						if(uiObj.active == false)	uiObj.SetActiveRecursively(true);
					}else{
						if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
					}
				}
				//20130514
				if(behavior.Fsm.ActiveState.Name == "fadeout")	behavior.Fsm.Event("next2");
				
				Time.timeScale = 0;
				break;
			case PlayState.clear:
				//20130514
				if(behavior.Fsm.ActiveState.Name != "fadein")	FadeIn();
				
				foreach (GameObject val5 in UITexture){
					uiObj	= val5;
					if(uiObj.name	== "Clear"){
						if(uiObj.active == false)	uiObj.SetActiveRecursively(true);
					}else{
						if(uiObj.active == true)	uiObj.SetActiveRecursively(false);
					}
				}
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				break;
			default:
				if(Time.timeScale	== 0)		Time.timeScale	= 1f;
				break;
		}
	}
	
	//behavior control
	public virtual void FadeOut (){		behavior.Fsm.Event("FadeOut");	}
	public virtual void FadeIn (){	behavior.Fsm.Event("FadeIn");	}
}
