using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Boss1Script : MonoBehaviour 
{


	public _TopScript TopS;
	public EnemyAIScript EnemyAIS;
	
	public EnemySound SoundS;
	
	public Transform bulletPos;
	public GameObject bulletPrefab;


	public int viewRange = 15;
	public float attackRange = 1.2f;





	private GameObject target;
	private PlayerRelativeControl targetS;
	private Vector3 targetDir;
		
	
	private float tempSpeed;
	
	private Transform thisTransform;
	private RaycastHit hit;
	private Ray ray;
	
	private Vector3 rayPos;
	private Vector3 targetPos;
	
	
	private CharacterController charCtrl;

	private Vector3 rayForward;
	private Vector3 rayFr;
	private Vector3 rayFl;
	
	private Array noneBlockDirArray;
	private Array obsInfoArray;


	private bool flag;

	public bool ViewTargetFlag;
	
	private Animation animPlayer;
	
	private Vector3 rDir;


	private float smooth = 5;	//회전 보간값
	private float targetDist;		//타켓과의 거리


	private float dirChangTimer = 0;	//랜덤 방향 타이머

	private float rChangTime = 3;		//방향 변경 시간		
	
	
	
	
	private float eSpeed;
	private bool[] Obsflags = new bool[3];
	
	
	
	//오크 움직임 제어 변수
	private bool isCrawl;
	private bool isCrawlChang;
	private float crawlcTime=0;//돌진상태 타임

	//오크 뒷걸음 제어 변수
	private bool fallBackFlag = false;
	private int fallBackranNum = 0;
	private float fallBackTime = 0;
	

	//보스 공격 제어
	public float attack2_term = 0.5f;

	public float attack_delay = 3;
	
	private eff_alpha_fade eff;
	
	float _term;//공격2 딜레이용
	int _cnt;//공격2 횟수
	float _delay;//공격 후 딜레이

	string state = "";





	void Start () 
	{
		

		charCtrl = GetComponent<CharacterController>();
		
		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;
		

		// Eight probe directions whose dir vectors are refilled on every unblocked findPath call.
		obsInfoArray = new Array();								//장애물 포인트 정보
        obsInfoArray.Add(new ObstacleInfo("forword", true ,Vector3.zero));
        obsInfoArray.Add(new ObstacleInfo("back", true, Vector3.zero));
        obsInfoArray.Add(new ObstacleInfo("right", true, Vector3.zero)) ;
        obsInfoArray.Add(new ObstacleInfo("left", true ,Vector3.zero));
        obsInfoArray.Add(new ObstacleInfo("fr", true, Vector3.zero));
        obsInfoArray.Add(new ObstacleInfo("bl", true, Vector3.zero));
        obsInfoArray.Add(new ObstacleInfo("fl", true, Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("br", true, Vector3.zero));

		thisTransform = transform;


		// Random.Range with ints excludes the top value, so the first turn time is 1 or 2 seconds.
		rChangTime = Mathf.Abs(Random.Range(1,3));						//방향 변경 시간

		
	}
	

	
	void OnEnable()
	{
		if(TopS==null)
			TopS = GameObject.Find("_controll").GetComponent<_TopScript>();

		if(noneBlockDirArray == null)
			noneBlockDirArray= new Array();

		animPlayer = animation;

		animPlayer["hit1"].wrapMode = WrapMode.Once;
		animPlayer["hit2"].wrapMode = WrapMode.Once;
		animPlayer["fallBack"].wrapMode = WrapMode.Once;

		if(animPlayer["attack3"]!=null)
			animPlayer["attack3"].wrapMode = WrapMode.Once;
	

		// The base speed is stored once per enable; the move states add to this value.
		tempSpeed = EnemyAIS.speed;
	
	}

	
	
	void Update () 
	{
			//몬스터 상태가 BossView 일때
			if(TopS.pState== PlayState.bossView && EnemyAIS.enemyAnistate == EnemyAniState0.bossView)
			{
				if (!animPlayer.IsPlaying("idle"))
				{
					eAniCtrl("idle");	
				}
			
			}
			else if(TopS.pState== PlayState.play || TopS.pState == PlayState.clear_Win || TopS.pState== PlayState.fail_Die)		//게임 상태가 플레이중일때
			{
				if(EnemyAIS.enemyAnistate == EnemyAniState0.hit)
				{
					if (!animPlayer.IsPlaying("hit1") && !animPlayer.IsPlaying("hit2"))
					{	
						int i = Random.Range(0, 2);
						
						if(i==1)
							eAniCtrl("hit1");
						else
							eAniCtrl("hit2");

					}
				
					
					// Going back to play only near the end of the hit clip lets the hit animation
					// finish before movement resumes.
					if((animPlayer.IsPlaying("hit1")&&animPlayer["hit1"].normalizedTime > 0.95f) || (animPlayer.IsPlaying("hit2")&&animPlayer["hit2"].normalizedTime > 0.95f))
						EnemyAIS.enemyAnistate =  EnemyAniState0.play;
					
				}
				else if(EnemyAIS.enemyAnistate == EnemyAniState0.die)
				{

					if (!animPlayer.IsPlaying("fallToFace"))
					{
						eAniCtrl("fallToFace");
					}
				}
				else if(EnemyAIS.enemyAnistate == EnemyAniState0.play)
				{
			

					if(targetS == null)
					{
						target = GameObject.FindGameObjectWithTag("Player");
						targetS = target.GetComponent<PlayerRelativeControl>();
					}

					// Must run before the steering below, which reads ray, rayForward and
					// targetDist.
					initForRmove();


					rDir = rayForward;
						
						

					//Ray 길이가 충분하지 않을 때
					if(targetDist < 20)
					{
						if(!ViewTargetFlag)								//타켓에 닿지 않았을때
						{
							if(checkObstacle())								//장애물 체크						
							{
								rDir = findPath(1, true);					//장애물 감지 이후 갈수있는 방향 반환
								
								thisTransform.forward = rDir;					//방향 반환벡터 만큼 몬스터 방향을 바꿈

								flag = true;
							}
						}
						
						
						if(flag)
						{
							dirChangTimer += Time.deltaTime;
							
							// After an obstacle turn, the new heading is kept for one second
							// before turning back toward the target.
							if(dirChangTimer > 1)
							{
								flag = false;
								dirChangTimer = 0;
							}
							
						}
						else
						{													
							
							if(!findTarget())							//레이를 쏴서 타겟 찾기
								ViewTargetFlag = false;	
							else
								ViewTargetFlag = true;
							
							
							thisTransform.forward = ray.direction;				//타겟쪽으로 몸을 돌림
						}
					}
					else
					{
						if(checkObstacle())									//장애물 체크
							thisTransform.forward = findPath(1.5f, false);				//갈수있는라인 찾아서 몬스터 몸돌림
						else												//장애물이 없다면
						{
							dirChangTimer += Time.deltaTime;

							if(dirChangTimer >= rChangTime)
							{
								dirChangTimer = 0;
								
								// The next wander turn comes after 3 to 6 whole seconds.
								rChangTime = Mathf.Abs(Random.Range(3,7));
								
								thisTransform.forward = findPath(2, false);
							}
						}
					}
					
					
					if(fallBackFlag)											//뒷걸음질
					{
						thisTransform.forward = -ray.direction;
						
						eSpeed = tempSpeed + 1.5f;
						
						eAniCtrl("shamble");

						fallBackTime -= Time.deltaTime;
						if(fallBackTime <= 0)
						{
							fallBackFlag = false;
						}
					}
					else if(targetDist > viewRange)		//시야보다 멀면
					{
						
						eSpeed = tempSpeed;
						EnemyAIS.isCharge = 0;
						
						eAniCtrl("walk");
						_delay = 0;
					}
					else if(targetDist > attackRange)//시야 안, 공격 범위 밖
					{
						EnemyAIS.isCharge = 1;
						eSpeed = tempSpeed +1;
						//타겟 방향으로 이동
						
						eAniCtrl("shamble");
						
						fallBackFlag = false;
						_delay = 0;
					}
					else if(targetDist < 1.5f)
					{
						_delay = 0;
						Attack2();
					}
					else
					{
						
						eSpeed = 0;
						eAniCtrl("attack3");	
						Attack();

					}

					MovetoDir(rDir,eSpeed);
				}
				else
				{
					animPlayer.Stop();
				}
				
			}
	}
	
	
	
	
	
	
	

	
	public  void eAniCtrl(string str)
	{
		animPlayer.CrossFade(str);
	}
	
	
	
	
	


	
	
	public void MovetoDir(Vector3 dir, float speed)
	{
		dir.Normalize ();
		// Gravity is added after normalising and scaling by speed, so it is not removed by
		// normalisation and pulls the same at any speed.
		dir = dir*speed + Physics.gravity;
		dir *= Time.deltaTime;

		charCtrl.Move(dir);
			
		
	}
	




	public void initForRmove()
	{
		///레이 위치
		rayPos = thisTransform.TransformPoint(Vector3.up);
       targetPos = target.transform.TransformPoint(Vector3.up);        
	   
		
		//레이 방향 벡터
	    rayForward = thisTransform.TransformPoint(new Vector3(0, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
	
		rayFr = thisTransform.TransformPoint(new Vector3(1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
	
		rayFl = thisTransform.TransformPoint(new Vector3(-1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
		
	
		
		
		///레이 위치 입력
		ray.origin = rayPos; 
		// 레이 방향벡터 입력
		targetDir = targetPos - ray.origin;				
		ray.direction = targetDir;
		
		targetDist = targetDir.magnitude;						//타겟까지 거리
	}
	
	
	//레이 방향으로 쐈을때 타켓인지 체크 : 보임 유무
	public bool findTarget()
	{
		bool flag = false;
		
		if(targetDist < 30)
		{
		
			float rayLen = 6f;
			
			// Target sight is tested only 6 units along the ray, so the player is reported seen
			// only within that length.
			if(Physics.Raycast (ray.origin,ray.direction, out hit , rayLen))
			{
				if(hit.collider.tag.Equals("Player"))
				{
					flag = true;
				}
			}
		}
		
		return flag;
		
	}
	
	//레이 방향으로 쐈을때 장애물이 있는지 체크 : 3방향 중 하나라도 장애물이 있으면 true;
	public bool checkObstacle()
	{
		bool flag = false;
		
		float rayLen2 = 0.5f;
		
		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;


		int mask = 256;		//256 : player layer
		// The player layer is skipped so the player is never taken for an obstacle.
		mask = ~mask;										//나머지 다 레이 쏨

		//전방  레이 쏘기 - 레이에 맞은게 있으면 true
		if(Physics.Raycast (ray.origin,rayForward, out hit , rayLen2,mask))
		{
			flag = true;
			Obsflags[0] = true;
		}
		
		//전방 경사진 레이 쏘기 - 레이에 맞은게 있으면 true
		if(Physics.Raycast (ray.origin,rayFr, out hit , rayLen2, mask))
		{
			flag = true;
			Obsflags[1] = true;
		}
		
		if(Physics.Raycast (ray.origin,rayFl, out hit , rayLen2, mask))
		{
			flag = true;
			Obsflags[2] = true;
		}
		
		return flag;
	}
	
	
	
	
	//이동 가능 경로 찾기
	//flag ; 장애물 체크 여부 (ture , false)
	//dist : 장애물 체크 거리 (flag : false)
	//각각 체크 선을 그어서 - 장애물이 없으면 방향 배열에 넣어줌
	public Vector3 findPath(float dist, bool flag)
	{
		Vector3 dir = rayForward;
		
		if(flag)
		{
			
			//전방 방향에 장애물이 있을 때
			int num = 0;
			
			//전방 벡터 // FL 벡터 // FR 벡터 // Else
			if(Obsflags[0] && Obsflags[1] && Obsflags[2]	)								
				num =3;
			else if(Obsflags[0] && Obsflags[1])
				num =1;
			else if(Obsflags[0] && Obsflags[2])
				num=2;
			else if(Obsflags[1] && Obsflags[2])
				num=4;
			else if(Obsflags[0])
				num=1;
			else if(Obsflags[1])
				num=1;
			else if(Obsflags[2])
				num=2; 
			else 
				num =5;
			
			switch(num)
			{
			case 1: dir = -thisTransform.right; break;	// 좌
			case 2: dir = thisTransform.right; break;	// 우
			case 3: 
				int x = Mathf.Abs(Random.Range(0,2));

				if(x==0)
				dir = thisTransform.right; 				// 좌 or 우
				else
				dir = -thisTransform.right; break;
			}
			
		}
		else
		{
			(obsInfoArray[0] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[1] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0, 1, -1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[2] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, 0)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[3] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, 0)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			
			(obsInfoArray[4] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[5] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, -1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[6] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
			(obsInfoArray[7] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, -1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));

			
				
			for(int i=0;i<obsInfoArray.length;i++)
			{
				float tdist = dist;
				
				if(Physics.Raycast (ray.origin, (obsInfoArray[i] as ObstacleInfo).dir, out hit, tdist))
				{
					(obsInfoArray[i] as ObstacleInfo).flag =false;
				}
				else
				{
					(obsInfoArray[i] as ObstacleInfo).flag =true;
					
					
					noneBlockDirArray.Add( (obsInfoArray[i] as ObstacleInfo).dir );
				}
				
				
			}


			// The index goes from 0 to count-1; if all eight probes are blocked, the list is
			// empty and dir stays rayForward.
			float findRayCast = Mathf.Abs(Random.Range(0,noneBlockDirArray.length));
			
			if(noneBlockDirArray.length > 0)
				dir = (Vector3)noneBlockDirArray[(int)findRayCast];
			
			// Emptied after each pick so directions do not pile up over calls.
			noneBlockDirArray.clear();
		}
		
		
		return dir;
	}
	
	
	public void Attack()
	{
		if(targetS == null)
		{
			target = GameObject.FindGameObjectWithTag("Player");
			targetS = target.GetComponent<PlayerRelativeControl>();
		}
		
		if(eff == null)
			eff = bulletPos.GetComponent<eff_alpha_fade>();
		
		
		// The wait after a volley runs first, then the gap between shots; a shot fires only when
		// both are spent and attack3 is playing.
		if(_delay > 0)						//공격 후 딜레이
			_delay -= Time.deltaTime;
		else if(_term > 0)	//공격2 딜레이
			_term -= Time.deltaTime;
		else if(animPlayer.IsPlaying("attack3"))
		{
			_delay = 0;
			_term = attack2_term;
			_cnt++;
			
			if(eff)
				eff.OnEff();
			
			Vector3 tp = target.transform.position;
			// The bullet aims above the player's feet at 1.2 times the muzzle's height over the
			// boss's feet, so the floor's own height does not matter.
			tp.y += (bulletPos.position.y - thisTransform.position.y)*1.2f;
			
			SoundS.AttackPlay(0);
			GameObject g = Instantiate(bulletPrefab,bulletPos.position,Quaternion.LookRotation(tp - bulletPos.position)) as GameObject;
			g.GetComponent<particleCollider>().SetDamage(EnemyAIS.damage);


		}

		// After three shots the volley ends and the boss idles for attack_delay seconds.
		if(_cnt >= 3)
		{
			_term = 0;
			_cnt = 0;
			_delay = attack_delay;
			eAniCtrl("idle");
		}

	}
	
	
	public void Attack2()
	{
		eAniCtrl("attack1");
		// Called every frame while in close range, so the push and damage repeat each frame.
		targetS.BackPush(thisTransform.forward,50, (int)(EnemyAIS.damage * 0.5f)	  );						//뒤로 밀기
	}
}
