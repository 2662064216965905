/*
 * Drives a boss enemy each frame from the game state in _TopScript and the animation state in
 * EnemyAIScript. While playing, it rebuilds rays from the boss's center toward the player and
 * along its forward and front diagonals. It steers around near obstacles, wanders at random when
 * the player is far, and faces the player when near. Distance to the player picks walking,
 * charging or one of three club attacks, and each attack deals damage once per pass through a
 * narrow window of its clip. Movement goes through a CharacterController, with gravity added every
 * frame.
 */
using UnityEngine;
using UnityScript.Lang;

	[System.Serializable]
	
public class Boss2Script : MonoBehaviour
	
{
		/* ----- AI를 위한 obj  ----- */

		public float attackRange=1.2f;
		 /// <summary>
		 /// Found by the "Player" tag on first need, in Update or Attack; initForRmove reads it, so
		 /// it must be set before that runs.
		 /// </summary>
		 private GameObject target ;
		 private PlayerRelativeControl targetS;
		
		 private Vector3 targetDir ;
		 private Transform thisTransform;
		public RaycastHit hit ;
		public Ray ray;
		
		
		
		/* ----- For Rmove  ----- */
		 private Vector3 rayPos ;
		 private Vector3 targetPos ;
		 private CharacterController charCtrl ;
		 /// <summary>
		 /// World-space directions for the boss's local forward, forward-right and forward-left at
		 /// height 1; initForRmove rebuilds them each frame and checkObstacle casts along them.
		 /// </summary>
		 private Vector3 rayForward ;
		 private Vector3 rayFr ;
		 private Vector3 rayFl ;
		
		/* ----- For Find Path ----- */
		private Array noneBlockDirArray;
		/// <summary>
		/// Entry order fixes which direction findPath writes to each index.
		/// </summary>
		private Array obsInfoArray;
		// 구조체, 외부파일 배열에 넣어서 사용
		
		/* ----- For Animation ----- */
		private Animation animPlayer;
		
		/* ----- For Move to new Dir ----- */
		private Vector3 rDir;
		
		private  float smooth = 5.0f;
		private  float targetDist ;
		/// <summary>
		/// Shared by the one-second hold after a near obstacle turn and by the far wander interval;
		/// it is not reset when the boss crosses 20 units.
		/// </summary>
		private float dirChangTimer;
		/// <summary>
		/// Start sets 1 or 2; later rerolls give 3 to 6, since integer Random.Range excludes its
		/// maximum.
		/// </summary>
		private float rChangTime = 3;
		
		/* ----- For CrawlWalk To Obstacle Down ----- */
		private bool[] Obsflags = new bool[3];
		private bool isCrawl;
		private bool isCrawlChang;
		private float crawlcTime;
		/* ----- For Shift Move To Back ----- */
		private bool fallBackFlag;
		private int fallBackranNum;
		private float fallBackTime;
		
		//  -----------  변수  -------------
		public Transform centerPos;
		public _TopScript TopS;
		 public EnemyAIScript EnemyAIS;
		public EnemySound SoundS;
		/// <summary>
		/// The chosen club attack, 0 to 2; it is kept between frames and rerolled at most once a
		/// second while in range.
		/// </summary>
		int ranNum;
		float tempSpeed;
		//  ---------------------------------
		bool flag;
		public bool ViewTargetFlag=false;
		float eSpeed;
		
		//  ---------------------------------------------
		float atChangeTimer;
		bool attack3Flag=true;
		/// <summary>
		/// Lets each attack clip deal damage only once per pass through its hit window.
		/// </summary>
		bool attackFlag=true;
		
		public virtual void Start () 
		{
			charCtrl = GetComponent<CharacterController>();
			Obsflags[0] = false;
			Obsflags[1] = false;
			Obsflags[2] = false;
			
			// Entry order must match findPath: 0 forward, 1 back, 2 right, 3 left, 4
			// forward-right, 5 back-left, 6 forward-left, 7 back-right.
			obsInfoArray= new Array();
			obsInfoArray.Add(new  ObstacleInfo("forword",true,Vector3.zero)); //false 장애물이 있다.
			obsInfoArray.Add(new  ObstacleInfo("back",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("right",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("left",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("fr",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("bl",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("fl",true,Vector3.zero));
			obsInfoArray.Add(new  ObstacleInfo("br",true,Vector3.zero));
			thisTransform = transform;
			rChangTime = Mathf.Abs(Random.Range(1,3));
		}
		
		public virtual void OnEnable()
		{
			 // Looks up the object named "_controll" only when no reference was assigned.
			 if(TopS == null) TopS= GameObject.Find("_controll").GetComponent<_TopScript>();
			if(noneBlockDirArray == null) noneBlockDirArray= new Array();
			
			/* ----- Animation ilde 상설 loop , Run 설정 ----- */
			animPlayer = animation;
			animPlayer["Walk_holding_Club"].wrapMode = WrapMode.Loop;			
			animPlayer["Charge"].wrapMode = WrapMode.Loop;			
			animPlayer["Dodge_Backwards"].wrapMode = WrapMode.Loop;			
			animPlayer["DyingA"].wrapMode = WrapMode.ClampForever;			
			// The attack clips are optional; they loop, so Update stops each one itself once it is
			// past 0.97 of its length.
			if(animPlayer["Club_High_Straight_down"] != null) animPlayer["Club_High_Straight_down"].wrapMode = WrapMode.Loop;			
			if(animPlayer["Club_Thrust_Mid"] != null) animPlayer["Club_Thrust_Mid"].wrapMode = WrapMode.Loop;			
			if(animPlayer["Club_Swing_Mid_Right"] != null) animPlayer["Club_Swing_Mid_Right"].wrapMode = WrapMode.Loop;	
			animPlayer["Dodge_Backwards"].speed=2.5f;
			// EnemyAIS must be assigned before enable; its speed becomes the base for eSpeed.
			tempSpeed=EnemyAIS.speed;		
		}
		
		public virtual void Update () 
		{
			// Only the boss-view, play, win and fail states animate; every other state stops the
			// animation.
			switch(TopS.pState)
				{				
					 case PlayState.bossView:
					{
							if(EnemyAIS.enemyAnistate == EnemyAniState0.bossView)
							{
								if(!animPlayer.IsPlaying("idle")) eAniCtrl("idle");
							}
							else animPlayer.Stop();
					}
				 	break;
					case PlayState.play :
					case PlayState.clear_Win :
					case PlayState.fail_Die:
		
						if(EnemyAIS.enemyAnistate == EnemyAniState0.hit)
						{
							// A hit starts a backward dodge unless an attack clip is playing, in
							// which case the hit state is dropped and the swing finishes.
							if(!animPlayer.IsPlaying("Dodge_Backwards"))
							{
								if(!animPlayer.IsPlaying("Club_High_Straight_down" )&&
								   !animPlayer.IsPlaying("Club_Thrust_Mid")&&
								   !animPlayer.IsPlaying("Club_Swing_Mid_Right"))
								eAniCtrl("Dodge_Backwards");
								else	EnemyAIS.enemyAnistate = EnemyAniState0.play; 
							}
					 		if(animPlayer.IsPlaying("Dodge_Backwards") && animPlayer["Dodge_Backwards"].normalizedTime>= 0.95f)
							{	
								EnemyAIS.enemyAnistate = EnemyAniState0.play; 
					 		}
						}
						else  if(EnemyAIS.enemyAnistate == EnemyAniState0.die)
						{					
							if(!animPlayer.IsPlaying("DyingA"))	eAniCtrl("DyingA");							
						}	
						else {  if(EnemyAIS.enemyAnistate != EnemyAniState0.play)return;
						if(targetS == null)
						{
							target  = GameObject.FindGameObjectWithTag ("Player") ;
							targetS = target.GetComponent <PlayerRelativeControl>( );						
						}						
						if(!SoundS.thisAudio.isPlaying) SoundS.playIdle();
						// Must run before checkObstacle, findTarget and findPath, which all cast
						// from the origin and directions it refreshes.
						initForRmove();						
						// Movement uses rDir, the facing at the start of this frame; a later
						// facing change moves the boss from the next frame, except a near obstacle
						// turn, which also replaces rDir now.
						rDir = rayForward;				
						if(targetDist<20)
						{								
							// Obstacles are avoided only while the player was not in sight on the
							// previous check.
							if(!ViewTargetFlag && checkObstacle())
							{						
								rDir = findPath(1,true);
								thisTransform.forward= rDir;
								flag=true;
							}		
							if(flag) //방향 변경 유지
							{
									dirChangTimer += Time.deltaTime;
									if(dirChangTimer>1) //1초간만 유지후 플레이어 찾기 시작
									{
										flag=false;
										 dirChangTimer=0;
									}	
							}
							else	
							{
								if(!findTarget())
									ViewTargetFlag=false;	
								else ViewTargetFlag=true;
								// Faces the player whether or not it is visible; the facing
								// includes any height difference between the two raised points.
								thisTransform.forward= ray.direction;
							}							
						}
						else 
						{
							// Beyond 20 units a near obstacle triggers a turn chosen from 1.5-unit
							// probes; otherwise the heading changes at random every rChangTime
							// seconds, chosen from 2-unit probes.
							if(checkObstacle())
							thisTransform.forward = findPath (1.5f,false);
							else {
							dirChangTimer += Time.deltaTime;		
							if(rChangTime< dirChangTimer)
							{			dirChangTimer=0;	rChangTime=Random.Range(3,7);thisTransform.forward=findPath(2,false); }
							}
						}
						
						// Example: at 15 units the boss walks at base speed, at 6 it charges at
						// base speed plus 1, and at 2 or less it stops and attacks.
						if(targetDist>10)
						{
							eSpeed = tempSpeed;
							EnemyAIS.isCharge=0;
							eAniCtrl("Walk_holding_Club");
						}
						else if(targetDist>2)
						{
							EnemyAIS.isCharge=1;
							eSpeed=tempSpeed+1;
							eAniCtrl("Charge");
						}						
						else
						{
							eSpeed=0;
							atChangeTimer+=Time.deltaTime;
							if(atChangeTimer>1){atChangeTimer=0; ranNum=Random.Range(0,3);}		
							switch(ranNum)
							{
							case 0:
								eAniCtrl("Club_High_Straight_down");
								break;
							case 1:
								eAniCtrl("Club_Thrust_Mid");
								break;
							case 2:
								eAniCtrl("Club_Swing_Mid_Right");
								break;
							}
						}
						
						// Damage lands when normalizedTime is strictly between 0.5 and 0.55; this
						// clip deals double damage.
						if(animPlayer.IsPlaying("Club_High_Straight_down"))
						{
							float n=animPlayer["Club_High_Straight_down"].normalizedTime;
							if(!(n>=0.55f) && !(n<=0.5f) && attackFlag)
							{		SoundS.AttackPlay(Random.Range(0,2)); Attack((EnemyAIS.damage*2));	attackFlag=false;}					
				
							// Past 0.97 the clip is stopped and attackFlag re-armed, so the next
							// looping pass can deal damage again; it is re-armed before the window
							// too, for a swing cut short after its hit.
							if(n <= 0.5f) attackFlag=true;
							if(n > 0.97f)  {attackFlag=true; animPlayer.Stop();			}
						}
						if(animPlayer.IsPlaying("Club_Thrust_Mid"))
						{
							float n=animPlayer["Club_Thrust_Mid"].normalizedTime;
							// Damage times 1.5 is cast to int, so a damage of 5 gives 7.
							if(!(n>=0.55f) && !(n<=0.5f)&& attackFlag) {SoundS.AttackPlay(Random.Range(0,2)); Attack((int)(EnemyAIS.damage*1.5f));attackFlag=false;}					
							if(n <= 0.5f) attackFlag=true;
							if(n > 0.97f) {attackFlag=true; animPlayer.Stop();		}
						}
						if(animPlayer.IsPlaying("Club_Swing_Mid_Right"))
						{
							float n=animPlayer["Club_Swing_Mid_Right"].normalizedTime;
							if(!(n>=0.55f) && !(n<=0.5f)&& attackFlag) {SoundS.AttackPlay(Random.Range(0,2)); Attack(EnemyAIS.damage);attackFlag=false;} 					
							if(n <= 0.5f) attackFlag=true;
							if(n > 0.97f) {	attackFlag=true; animPlayer.Stop();
								}
						}
						MovetoDir(rDir,eSpeed);
			}
				break;
					default:
						animPlayer.Stop();
				break;
			}
		}
		
		
		public virtual void eAniCtrl(string str)
		{
			animPlayer.CrossFade(str);
		}
		
		public virtual void  MovetoDir ( UnityEngine.Vector3 dir ,  float speed   )
		{
			dir.Normalize();
			
			// Gravity is added after normalizing and scaling by speed, so the downward push is
			// not reduced by the normalize and is the same at any speed; at speed 0 only
			// gravity moves the boss.
			dir = dir*speed + Physics.gravity;
			
			// Example: speed 5 forward with default gravity (0,-9.81,0) over 0.02 s moves
			// (0,-0.196,0.1).
			dir *= Time.deltaTime;
 			charCtrl.Move(dir);
			
		}
		
		public virtual void initForRmove()
		{
			// The ray starts one unit above centerPos in its local space and aims at a point one
			// unit up in the player's local space.
			rayPos = centerPos.TransformPoint(Vector3.up);
			targetPos = target.transform.TransformPoint (Vector3.up);
			
			// Subtracting the transformed point (0,1,0) cancels the position and leaves the
			// rotated, scaled local direction; the diagonals' extra length does not change ray
			// range, which the distance argument sets.
			rayForward = thisTransform.TransformPoint(new Vector3(0,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			rayFr= thisTransform.TransformPoint(new Vector3(1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			rayFl = thisTransform.TransformPoint(new Vector3(-1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			
			ray.origin = rayPos;
			targetDir = targetPos - ray.origin;
			
			// The Ray setter normalizes, so targetDist comes from targetDir, not from
			// ray.direction.
			ray.direction = targetDir ;
			targetDist = targetDir.magnitude;
		}
		
		
	
		public virtual bool findTarget()
		{
			bool flag= false ;
			
			if(targetDist<30)
			{
				float rayR = 6.0f; //시신가능거리
				
				// Sight reaches 6 units; the first collider hit must carry the Player tag, so
				// anything in between blocks sight.
				if(Physics.Raycast( ray.origin,ray.direction,out hit,rayR )){
					if(hit.collider.tag.Equals("Player") ){
						flag = true; //범위안에 타겟이 있다
						}
				}	
			}
			return  flag ;
		}
		
		public virtual bool checkObstacle()
		{
			bool flag=false;
			
			float disRay= 0.5f;
			Obsflags[0]=false;
			Obsflags[1]=false;
			Obsflags[2]=false;
			// Masks out layer 8 only; the far probes in findPath pass no mask and do hit it.
			int layerMask = 1<<8 ;
			 	layerMask = ~(layerMask);
					
			if(Physics.Raycast(ray.origin, rayForward, out hit,  disRay,layerMask))
			{ flag = true;//장애물이 있따.
				Obsflags[0]=true;
			}
			 if(Physics.Raycast(ray.origin, rayFr, out hit,  disRay,layerMask))
			{flag= true; //장애물이 있따.
				Obsflags[1]=true;
			}
			 if(Physics.Raycast(ray.origin, rayFl, out hit, disRay,layerMask))
			{flag= true; //장애물이 있따.
				Obsflags[2]=true;
			}
			return flag;

		}
		
		public virtual  Vector3 findPath( float dist,bool flag)
		{
						
			Vector3 rDir=rayForward;
			int ranNum;
			// Front alone, front with front-right, or front-right alone turns left; front-left
			// alone or with front turns right; all three blocked picks a side at random;
			// front-right with front-left, or nothing blocked, keeps straight ahead.
			if(flag){ //가까이 
						if(Obsflags[0]&& Obsflags[1] && Obsflags[2])
							ranNum=3;
						else if(Obsflags[0]&& Obsflags[1] )
							ranNum=1;
						else if(Obsflags[0]&& Obsflags[2] )
							ranNum=2;
						else if(Obsflags[1]&& Obsflags[2] )
							ranNum=4;
						else if(Obsflags[0] )
							ranNum=1;
						else if(Obsflags[1] )
							ranNum=1;
						else if(Obsflags[2] )
							ranNum=2;
						else ranNum=5;
					
						switch(ranNum)
						{
							case 1:
								rDir = -thisTransform.right;
								break;
							case 2:
								rDir =thisTransform.right;
								break;
							case 3:
								int temp1 = Mathf.Abs(Random.Range(0,2));
								if(temp1==0)rDir = thisTransform.right;
								else rDir = -thisTransform.right;
								break;
						}
			}
			else{ //멀리 길찾기
					(obsInfoArray[0]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(0,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[1]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(0,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[2]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[3]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(-1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[4]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[5]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(-1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[6]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(-1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
					(obsInfoArray[7]as ObstacleInfo).dir= thisTransform.TransformPoint(new Vector3(1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));		
								
					for(int i=0;i< obsInfoArray.length;i++)
					{
						float disRay1 = dist;
						// Probes dist units along each of the eight directions; unblocked ones are
						// marked and collected for the random pick.
						if(!Physics.Raycast(ray.origin, (obsInfoArray[i]as ObstacleInfo).dir, out hit,  disRay1))
						{
							(obsInfoArray[i]as ObstacleInfo).flag=true;
							noneBlockDirArray.Add( (obsInfoArray[i]as ObstacleInfo).dir);
						}
						else  (obsInfoArray[i]as ObstacleInfo).flag=false;	
					}
					
					
					// The random pick is truncated to int to index the list; with every
					// direction blocked the list is empty and rDir stays rayForward.
					float ranNum1= Random.Range(0,noneBlockDirArray.length);
					if(noneBlockDirArray.length > 0)
					rDir =(Vector3) noneBlockDirArray[(int)(ranNum1)];
					noneBlockDirArray.clear();
			}
			return rDir;
		}
		public virtual void Attack(int damage)
		{
			if(targetS == null)
			{
					target  = GameObject.FindGameObjectWithTag ("Player") ;
					targetS = target.GetComponent <PlayerRelativeControl>( );						
			}
			SoundS.AttackPlay(0);
			// This plays sound 0 in addition to the random attack sound the caller already played.
			targetS.Hit(damage);
		}
		
		public virtual void Main(){}
}
