/*
 * Drives a boss enemy each frame: Update reads the shared play state from TopS and the enemy state
 * from EnemyAIS, then picks an animation, a facing and a speed, and moves through the
 * CharacterController. In the play state, initForRmove first rebuilds the ray toward the player
 * and targetDist, which the ultimate roll, the obstacle checks and the speed bands all read. Close
 * in, checkObstacle fills Obsflags so findPath can steer sideways; far away, findPath picks random
 * unblocked directions to wander. A looping Attack_1 calls Attack once per swing, and an armed
 * ultimate plays Attack_2 and then spawns ultEffect along a line ahead of the boss.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Boss3Script : MonoBehaviour {

	public float attackRange = 1.2f;

	/// <summary>
	/// Found by the Player tag the first time the play state runs with targetS unset; initForRmove
	/// reads its transform every play frame.
	/// </summary>
	private GameObject target;
	private PlayerRelativeControl targetS;
	private Vector3	targetDir;
	private Transform thisTransform;

	public RaycastHit hit;
	public Ray ray;

	//레이 검색시 위치값
	private Vector3	rayPos;
	private Vector3	targetPos;

	//회전값
	private float smooth = 5.0f;

	//캐릭터 컨트롤
	private CharacterController charCtrl;

	//레이 방향
	private Vector3	rayForward;
	private Vector3	rayFr;
	private Vector3	rayFl;

	//장애물을 피하기 위한(멀리 볼 수 있음) 레이의 배열
	private Array noneBlockDirArray;
	private Array obsInfoArray;

	private Animation animPlayer;

	private Vector3 rDir;			// 랜덤방향 보정하기 위해, 멤버변수

	public _TopScript TopS;
	public EnemyAIScript EnemyAIS;
	public EnemySound SoundS;
	private bool flag;
	public bool ViewTargetFlag = false;
	/// <summary>
	/// Seconds counted toward either ending a 1-second avoidance turn or the next random wander
	/// turn; both paths share this one timer.
	/// </summary>
	private float dirChangTimer;
	private float rChangTime = 3.0f;

	private float eSpeed;

	private bool[] Obsflags = new bool[3];

	//적 공격 변수
	private bool attackFlag;
	private float atChangeTimer;

	private bool attack3Flag = true;
	private bool isCrawl = false;
	private bool isCrawlChang;
	private float crawlcTime;

	private bool fallBackFlag = false;
	private int fallBackranNum = 0;
	private float fallBackTime = 0;
	private float targetDist;

	//Ultimate
	private bool isUlt = false;
	private bool ultPlay = false;
	public float ultDelay = 0.5f;
	public GameObject ultEffect;
	private float ultPlayTime;
	private float ultTime;
	private Array ultDirPosArray;
	private int ultStep;
	public int ultNum = 4;
	public float ultDist = 1;
	private float tempSpeed;

	public Animation orora;		//구울 신

	public void Start(){
		charCtrl = GetComponent<CharacterController>() as CharacterController;

		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;

		// Eight probe directions in a fixed order; findPath overwrites each dir before casting, so
		// only the order matters here.
		obsInfoArray = new Array();

		obsInfoArray.Add( new ObstacleInfo("forword", true, Vector3.zero) ); 
		obsInfoArray.Add( new ObstacleInfo("back", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("right", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("left", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("fr", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("bl", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("fl", true, Vector3.zero) );
		obsInfoArray.Add( new ObstacleInfo("br", true, Vector3.zero) );

		thisTransform = transform;

		// Int Random.Range excludes the upper bound, so the first wander turn comes after 1 or 2
		// seconds.
		rChangTime = Random.Range(1, 3);

	}
	public void OnEnable() {
		if( TopS == null )
			TopS = GameObject.Find("_controll").GetComponent("_TopScript") as _TopScript;
		
		if( noneBlockDirArray == null )
			noneBlockDirArray = new Array();

		if( ultDirPosArray == null )
			ultDirPosArray = new Array();

		animPlayer = animation;
		
		// Hit plays once at 2.5 times speed; Update ends the hit state when it passes 95%.
		animPlayer["Hit"].wrapMode = WrapMode.Once;
		animPlayer["Hit"].speed = 2.5f;

		animPlayer["Attack_1"].wrapMode = WrapMode.Loop;

		orora["Take 001"].wrapMode = WrapMode.Loop;
		animPlayer["Attack_2"].wrapMode = WrapMode.Once;
		animPlayer["Death"].wrapMode = WrapMode.ClampForever;

		// Base speed from EnemyAIS; Update derives the walk, charge and stop speeds from it
		// instead of changing EnemyAIS.speed.
		tempSpeed = EnemyAIS.speed;

	}
	public void Update(){
		if( TopS.pState == PlayState.bossView && EnemyAIS.enemyAnistate == EnemyAniState0.bossView){
			if( !animPlayer.IsPlaying("idle") )
				eAniCtrl("idle");
		}else if(TopS.pState == PlayState.play || TopS.pState == PlayState.clear_Win || TopS.pState == PlayState.fail_Die){
			if(EnemyAIS.enemyAnistate == EnemyAniState0.die){
				if(!animPlayer.IsPlaying("Death"))
					eAniCtrl("Death");
			}
			else{
				//Ultimate -------------------------------------------
				//일정 확률로 추적시 Ultimate애니메이션 플레이
				if(!isUlt && targetDist < 8 && targetDist > 1){
					// Rolled once per second while the player is between 1 and 8 units away, with
					// a 50% chance to arm the ultimate. targetDist is the value from the last play
					// frame, 0 before the first one.
					ultTime += Time.deltaTime;
					if(ultTime > 1){
						int ultRan = Random.Range(0, 2);
						
						if(ultRan==1)
							isUlt=true;
						else
							isUlt=false;
						ultTime = 0;
					}
				}
				//시간되면 플레이
				if(animPlayer.IsPlaying("Attack_2"))
				{
					float aniTime = animPlayer["Attack_2"].normalizedTime;
					// Attack_2 plays once; past 60% of it the armed ultimate turns into ultPlay,
					// which then runs every frame until all effects are spawned.
					if(aniTime>0.6f && isUlt){
						SoundS.AttackPlay(0);
						isUlt = false;
						ultPlay = true;
					}
				}
				//Ultimate 플레이
				if(ultPlay)
					ultPlayfuntion();
				//-------------------------------------------------------

				if(EnemyAIS.enemyAnistate == EnemyAniState0.hit){
					if(!animPlayer.IsPlaying("Hit")){
						// A hit does not cut the ultimate swing short: during Attack_2 the state
						// simply returns to play.
						if(!animPlayer.IsPlaying("Attack_2"))
							eAniCtrl("Hit");
						else
							EnemyAIS.enemyAnistate = EnemyAniState0.play;
					}
					//히트 애니메이션이 끝나면
					if(animPlayer.IsPlaying("Hit") && animPlayer["Hit"].normalizedTime > 0.95f)
						EnemyAIS.enemyAnistate = EnemyAniState0.play;

				}else if(EnemyAIS.enemyAnistate == EnemyAniState0.play){
					if( targetS == null ){
						target = GameObject.FindGameObjectWithTag("Player");
						targetS = target.GetComponent("PlayerRelativeControl") as PlayerRelativeControl;
					}
	
					//쉐도우 사운드
					if(!SoundS.thisAudio.isPlaying)
						SoundS.playIdle();

					// Must run before checkObstacle, findTarget and the speed bands, which all
					// read its ray, directions and targetDist.
					initForRmove();
					// Movement this frame follows the facing from before any turn below, unless
					// the obstacle branch replaces rDir.
					rDir = rayForward;
	
					if(targetDist < 20){
						//장애물을 바라보고 있으면 처리
						if(!ViewTargetFlag && checkObstacle()){
							rDir = findPath(1, true);							
							thisTransform.forward = rDir;	//회전값 처리
							flag = true;
						}
						// After an avoidance turn the boss keeps that heading for at least 1
						// second before looking back at the target.
						if(flag){
							dirChangTimer += Time.deltaTime;
		
							if( dirChangTimer > 1){
								flag = false;
								dirChangTimer = 0;
							}
						}else{
							//장애물에서 벗어나면 타겟을 쳐다보고 처리
							if(findTarget())
								ViewTargetFlag = true;
							else
								ViewTargetFlag = false;
							
							thisTransform.forward = ray.direction;
						}
					}else{
						//랜덤 방향으로 걷기 처리
	
						if(checkObstacle()){
							thisTransform.forward = findPath(1.5f, false);
						}else{
							dirChangTimer += Time.deltaTime;
							
							// A new heading every 3 to 6 whole seconds, since int Random.Range
							// excludes 7.
							if(rChangTime < dirChangTimer){
								dirChangTimer = 0;
								rChangTime = Random.Range(3, 7);
								thisTransform.forward = findPath(2, false);
							}
						}
					}
	
					//돌진
					if(targetDist > 10){
						// Bands by distance: over 10 walk at base speed, above 1 up to 10 charge
						// at base plus 3 (base 2 gives 5), at 1 or less stand and swing; an armed
						// ultimate overrides all three with a stop and Attack_2.
						eSpeed = tempSpeed;
						EnemyAIS.isCharge = 0;
						eAniCtrl("Walk");
					}
					else if(targetDist > 1){
						eSpeed = tempSpeed + 3;
						EnemyAIS.isCharge = 1;
						eAniCtrl("Run_Axe");
					}
					else{
						eSpeed = 0;
						eAniCtrl("Attack_1");
					}
					if(isUlt){
						eSpeed = 0;
						eAniCtrl("Attack_2");
					}
					
					//공격력
					if(animPlayer.IsPlaying("Attack_1"))
					{
						float aniTime = animPlayer["Attack_1"].normalizedTime;
						
						// Attack_1 loops, so normalizedTime keeps growing; keeping only the
						// fraction maps 2.52 to 0.52, inside the damage window.
						aniTime = aniTime - Mathf.Floor(aniTime);
						// The 0.5 to 0.55 window can hold more than one frame, so attackFlag lets
						// Attack deal damage once a swing; it is set again before the window.
						if((aniTime<0.55f) && (aniTime>0.5f) && attackFlag)
						{	Attack(); attackFlag = false;	}
						if(aniTime <= 0.5f) attackFlag = true;
					}

					MovetoDir(rDir, eSpeed);
					
					
				}
			}
	
		}else{
			// In any other play state every animation is stopped and the boss neither moves nor
			// attacks.
			animPlayer.Stop();
		}
	}
	/// <summary>
	/// The first call fills ultNum points; after that one ultEffect is spawned every ultDelay
	/// seconds in list order, and after the last one the list, step and flag are reset so the next
	/// ultimate computes fresh points.
	/// </summary>
	public void ultPlayfuntion(){
		if(ultDirPosArray.length < ultNum)
			getUltPos();
		else{
			ultPlayTime += Time.deltaTime;
			if(ultPlayTime > ultDelay){
				if(ultDirPosArray.length > ultStep){
					Instantiate(ultEffect.transform, (Vector3)ultDirPosArray[ultStep++], Quaternion.identity);
					ultPlayTime = 0;
				}else{
					ultStep = 0; 
					ultPlayTime = 0;
					ultPlay = false;
					ultDirPosArray.clear();
				}
			}
		}
	}
	/// <summary>
	/// Points lie on the boss's forward line at 0, ultDist, 2 times ultDist and so on: with ultNum
	/// 4 and ultDist 1 they sit at local z 0 to 3, fixed at this frame's position and facing.
	/// </summary>
	public void getUltPos(){
		for(int i=0; i<ultNum; i++)
			ultDirPosArray.Add(thisTransform.TransformPoint(new Vector3(0,0,i*ultDist)));
	}
	public void eAniCtrl(string str){
		animPlayer.CrossFade(str);
	}
	public void MovetoDir(Vector3 dir, float speed){
		dir.Normalize();	
		// Gravity is added after normalizing and scaling by speed, so the boss falls at gravity
		// whatever its speed, also when speed is 0.
		dir	= dir * speed + Physics.gravity;
		dir *= Time.deltaTime;

		charCtrl.Move( dir );
	}
	/// <summary>
	/// Both ray points sit one local unit up; the three direction vectors are local forward,
	/// forward-right and forward-left turned into world space, so they follow the boss's rotation
	/// and scale.
	/// </summary>
	public void initForRmove(){
		rayPos = thisTransform.TransformPoint(Vector3.up);
		targetPos = target.transform.TransformPoint(Vector3.up);

		rayForward = thisTransform.TransformPoint(new Vector3(0,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		rayFr = thisTransform.TransformPoint(new Vector3(1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		rayFl = thisTransform.TransformPoint(new Vector3(-1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));

		ray.origin = rayPos;
		targetDir = targetPos - ray.origin;
		ray.direction = targetDir;
		targetDist = targetDir.magnitude;
	}
	public bool findTarget(){
		bool flag = false;
		// Sees the target only if the first collider within 6 units along the ray is tagged
		// Player, so a wall in between or a player farther than 6 units gives false.
		if(targetDist < 30){
			float dist = 6;
			
			if(Physics.Raycast(ray.origin, ray.direction, out hit, dist))
				if(hit.collider.tag.Equals("Player")){
					flag = true;
					
				}
			
		}
		return flag;
	}
	/// <summary>
	/// Casts three 0.5-unit rays forward, front-right and front-left from the raised point,
	/// ignoring layer 8, and records each hit in Obsflags for findPath with flag true in the same
	/// frame.
	/// </summary>
	public bool checkObstacle(){
		bool flag = false;
		float dist = 0.5f;
		
		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;


		int layerMask = 1 << 8;		//8번 레이어는 제외
		layerMask = ~layerMask;

		if(Physics.Raycast(ray.origin, rayForward, out hit, dist, layerMask)){
			flag = true;
			Obsflags[0] = true;
		}
		if(Physics.Raycast(ray.origin, rayFr, out hit, dist, layerMask)){
			flag = true;
			Obsflags[1] = true;
		}
		if(Physics.Raycast(ray.origin, rayFl, out hit, dist, layerMask)){
			flag = true;
			Obsflags[2] = true;
		}
		
		return flag;
	}
	public Vector3 findPath(float dist, bool flag){
		Vector3 nextRayDir = rayForward;

		if(flag){
			int flagNum;
			//자신이 장애물에 막무가내로 돌진해 들어가서 수정함 
			if (Obsflags[0] && Obsflags[1] && Obsflags[2])
				flagNum = 3;
			else if (Obsflags[0] && Obsflags[1])
				flagNum = 1;
			else if (Obsflags[0] && Obsflags[2])
				flagNum = 2;
			else if (Obsflags[1] && Obsflags[2])
				flagNum = 4;	//이경우는 발생하지 않음
			else if (Obsflags[0])
				flagNum = 1;
			else if (Obsflags[1])
				flagNum = 1;
			else if (Obsflags[2])
				flagNum = 2;
			else flagNum = 5;
			
			// Forward, front-right or both blocked turns left; front-left alone or with forward
			// turns right; all three blocked picks a side at random; cases 4 and 5 match no branch
			// and keep rayForward.
			switch(flagNum){
				case 1:
					nextRayDir = -thisTransform.right;
					break;
				case 2:
					nextRayDir = thisTransform.right;
					break;
				case 3:
					int randF = Random.Range(0,2);

					if(randF == 0)
						nextRayDir = thisTransform.right;	//우선적으로 right로 변환
					else
						nextRayDir = -thisTransform.right;
					break;
			}
		}else{
			(obsInfoArray[0] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[1] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[2] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[3] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[4] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[5] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[6] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			(obsInfoArray[7] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
			
			// Any ray that hits nothing within dist adds its direction to the candidates; unlike
			// checkObstacle, these rays use no layer mask.
			for(int i=0; i< obsInfoArray.length; i++){
				float r = dist;
				if(Physics.Raycast(ray.origin, (obsInfoArray[i] as ObstacleInfo).dir, out hit, r)){
					(obsInfoArray[i] as ObstacleInfo).flag = false;
				}
				else{
					(obsInfoArray[i] as ObstacleInfo).flag = true;
					noneBlockDirArray.Add((obsInfoArray[i] as ObstacleInfo).dir);
				}
			}
			// If all eight rays hit something the list is empty and nextRayDir stays rayForward;
			// Random.Range with ints never returns the length itself.
			int num = Random.Range(0,noneBlockDirArray.length);
			if(noneBlockDirArray.length > 0)
				nextRayDir = (Vector3)noneBlockDirArray[num];
			noneBlockDirArray.clear();
		}
		return 	nextRayDir;
	}
	public void Attack(){
		if( targetS == null ){
			target = GameObject.FindGameObjectWithTag("Player");
			targetS = target.GetComponent("PlayerRelativeControl") as PlayerRelativeControl;
		}

		// Measured between transform positions, not the raised ray points, against attackRange.
		float distance = Vector3.Distance(target.transform.position, transform.position);
		if(distance < attackRange){
			targetS.Hit(EnemyAIS.damage);
		}
	}
}
