/*
 * Drives one boss enemy each frame. Update reads the game state from TopS and the enemy state from
 * EnemyAIS, then does one of three things: it plays the idle or death animation, runs the timed
 * attack sequence in Attack, or steers and moves. Steering begins with initForRmove, which
 * rebuilds the eye-level ray to the player, the distance and the forward, forward-right and
 * forward-left probe vectors. findTarget, checkObstacle and findPath read those fields, so
 * initForRmove must run first. The distance then either picks a walk speed or starts an attack,
 * and MovetoDir moves the CharacterController.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Boss4Script : MonoBehaviour {
	public int viewRange;//몬스터 검출 거리
	public float attackRange;// Zombie의 공격 거리
	private GameObject target;//몬스터가 찾아갈 타겟
	private PlayerRelativeControl targetS;
	private Vector3 targetDir;//타겟방향
	private Transform thisTransform;
	private RaycastHit hit;
	private Ray ray;
	private Vector3 rayPos;
	private Vector3 targetPos;
	private CharacterController charCtrl;
	private Vector3 rayForward;
	private Vector3 rayFr;
	private Vector3 rayFl;
	/// <summary>
	/// Scratch list of unblocked directions, filled and emptied within a single findPath call.
	/// </summary>
	private Array noneBlockDirArray;
	private Array obsInfoArray;
	private Animation animPlayer;
	private Vector3 rDir; //임시 변수
	private float smooth;//회전 속도
	private float targetDist;//타겟과 몬스터 거리
	/// <summary>
	/// Shared by the far-range wander timer and the near-range one-second pause after a sidestep in
	/// Update.
	/// </summary>
	private float dirChangTimer;//타이머
	private float rChangTime;//방향 변경 시간
	/// <summary>
	/// Index 0 is the straight probe, 1 forward-right and 2 forward-left, as set by checkObstacle
	/// and read by findPath.
	/// </summary>
	private bool[] Obsflags = new bool[3];//장애물을 검출해 내는 변수
	private bool isCrawl;//몬스터가 엎드려 있는가?
	private bool isCrawlChang;//몬스터가 엎드리기 시작했는가?
	private float crawlcTime;//엎드린 상태를 해제하는 시간
	private bool fallBackFlag;
	private int fallBackranNum;
	private float fallBackTime;
	public _TopScript TopS;
	public EnemyAIScript EnemyAIS;
	public EnemySound SoundS;
	/// <summary>
	/// Copied from EnemyAIS.speed only in OnEnable, so later changes such as a speed buff reach
	/// movement only after the next enable.
	/// </summary>
	private float tempSpeed;
	private float _delay;
	
	/// <summary>
	/// 0 means not attacking; 1 to 4 step the Action01 attack and 11 to 14 the Action02 attack, one
	/// step per Attack call.
	/// </summary>
	public int attack_state = 0;
	
	public GameObject[] attack_eff1;
	public GameObject[] attack_eff2;
	public GameObject death_eff;
	public Renderer skin_Renderer;
	
	/// <summary>
	/// Serialized inspector values for the public fields replace these defaults; Start overwrites
	/// rChangTime again.
	/// </summary>
	public Boss4Script()
	{
		viewRange = 15;
		attackRange = 1.2f;
		smooth = 5;
		rChangTime = 3;
	   
	}

	public virtual void Start()
	{
		charCtrl = GetComponent<CharacterController>();
		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;		
		// findPath fills directions by index, so this order (forward, back, right, left,
		// forward-right, back-left, forward-left, back-right) must stay as it is.
		obsInfoArray = new Array();
		obsInfoArray.Add(new ObstacleInfo("forword",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("back",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("right",true,Vector3.zero));	
		obsInfoArray.Add(new ObstacleInfo("left",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("fr",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("bl",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("fl",true,Vector3.zero));
		obsInfoArray.Add(new ObstacleInfo("br",true,Vector3.zero));
		thisTransform = transform;
		// The int overload excludes its upper bound, so the first wander turn comes after 1 or 2
		// seconds.
		rChangTime = Mathf.Abs(Random.Range(1,3));
		
	}

	/// <summary>
	/// Runs on every activation: the lookups happen only while unset, but ViewFireFlag and
	/// tempSpeed are reset for each new life.
	/// </summary>
	public virtual void OnEnable()
	{
		if(TopS == null)
			TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		if(target == null)
			target = GameObject.FindGameObjectWithTag("Player");
		if(noneBlockDirArray == null)
			noneBlockDirArray = new Array();
		
		animPlayer = animation;
		animPlayer["Idle"].wrapMode = WrapMode.Loop;
		animPlayer["Walk"].wrapMode = WrapMode.Loop;
		// Once-mode clips let Attack watch normalizedTime pass 0.95 before crossfading back to
		// Idle.
		animPlayer["Action01"].wrapMode = WrapMode.Once;
		animPlayer["Action02"].wrapMode = WrapMode.Once;
		// ClampForever keeps Death playing with its time still rising after the clip ends, which
		// the 0.5 and 4 second checks in Update depend on.
		animPlayer["Death"].wrapMode = WrapMode.ClampForever;
		tempSpeed = EnemyAIS.speed;
		ViewFireFlag = false;		
	}
	
	public virtual void eAniCtrl(string str)
	{
		animPlayer.CrossFade(str);			
	}

	/// <summary>
	/// Gravity is added after normalising and scaling by speed, so the downward move is 9.81 units
	/// per second at any speed.
	/// </summary>
	public virtual void MovetoDir(Vector3 dir, float speed)
	{
		// Example: speed 3 gives a step of 3 units per second along dir plus gravity, times
		// deltaTime; with speed 0, or a zero dir that Normalize leaves at zero, only gravity moves
		// the controller.
		dir.Normalize();
		dir = dir * speed + Physics.gravity;//중력 부여
		dir *= Time.deltaTime;
		charCtrl.Move(dir);		
	}


	/// <summary>
	/// findTarget, checkObstacle and findPath read ray, targetDist and the probe vectors set here,
	/// so this must run first in a frame; target must already be set.
	/// </summary>
	public virtual void initForRmove()
	{
	//타겟방향 레이 검출
		rayPos = thisTransform.TransformPoint(Vector3.up);
		//높이를 몬스터의 눈 높이로 변경
		targetPos = target.transform.TransformPoint(Vector3.up);
		//높이를 타겟의 눈 높이로 변경
		rayForward = thisTransform.TransformPoint(new Vector3(0, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
		// Each probe is the difference of two eye-height points, giving a world-space direction
		// that follows the boss's rotation and scale: rayForward above, forward-right here and
		// forward-left below.
		rayFr = thisTransform.TransformPoint(new Vector3(1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
		rayFl = thisTransform.TransformPoint(new Vector3(-1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
		ray.origin = rayPos;
		// targetDist is therefore measured eye to eye, not along the ground.
		targetDir = targetPos - ray.origin;//타겟까지의 방향
		ray.direction = targetDir;
		//초기화
		targetDist = targetDir.magnitude;
		//타겟의 대한 거리를 구한단.
		
	}

	/// <summary>
	/// Returns true only when the first collider within 6 units along the ray is tagged Player, so
	/// a wall in between, or a player farther than 6 units, gives false even inside the 30-unit
	/// check.
	/// </summary>
	public virtual bool findTarget()
	{
		bool flag = false;
		if (targetDist < 30)
		{
			float fovDist = 6f;
			if (Physics.Raycast(ray.origin, ray.direction, out hit, fovDist))
			{
				if (hit.collider.tag.Equals("Player"))//타겟이 검출
				{
					flag = true;
				
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// Clears and refills Obsflags from three 0.5-unit probes and returns true if any probe hits.
	/// </summary>
	public virtual bool checkObstacle()
	{
		bool flag = false;
		float dist;
		dist = 0.5f;
		//호출될때마다 초기화 
		Obsflags[0] = false;
		Obsflags[1] = false;
		Obsflags[2] = false;
		//장애물 검출, 레이방향, 길의 최대 거리, 갈 수 있는 최대 거리 
		int layerMask;
		// The mask keeps every layer but layer 8, so colliders on that layer never count as
		// obstacles here.
		layerMask = (1 << 8);
		layerMask = ~layerMask;
		if(Physics.Raycast(ray.origin,rayForward, out hit, dist,layerMask))
		{
		flag = true;
		Obsflags[0] = true;
		}
		if(Physics.Raycast(ray.origin,rayFr, out hit, dist,layerMask))
		{
		flag = true;
		Obsflags[1] = true;
		}
		if(Physics.Raycast(ray.origin,rayFl, out hit, dist,layerMask))
		{
	
		flag = true;
		Obsflags[2] = true;
		
		}
		return flag;

	}
	/// <summary>
	/// With flag true, picks a sideways dodge from the Obsflags of the latest checkObstacle; with
	/// flag false, picks a random free direction among eight probes of length dist. Callers assign
	/// the result to forward.
	/// </summary>
	public virtual Vector3 findPath(float dist,bool flag)
	{
		Vector3 dir = rayForward;
		int flagSum;
		if(flag)
		{
			// Example: flags (true, false, true) give 2 and a turn right; forward alone or with
			// forward-right gives 1 and a turn left; forward-right plus forward-left without
			// forward gives 4, and no flags give 5, both keeping rayForward.
			if(Obsflags[0] && Obsflags[1] && Obsflags[2])
				flagSum = 3;
			else if (Obsflags[0] && Obsflags[1])
				flagSum = 1;
			else if(Obsflags[0] && Obsflags[2])
				flagSum = 2;
			else if(Obsflags[1] && Obsflags[2])
				flagSum = 4;
			else if (Obsflags[0])
				flagSum = 1;
			else if (Obsflags[1])
				flagSum = 1;
			else if(Obsflags[2])
				flagSum = 2;			
			else			
				flagSum = 5;
			
			switch (flagSum)
			{
			case 1://오른쪽 앞장애물이 알려진 경우
				dir = -thisTransform.right;
				break;
			case 2:// 왼쪽 앞 장애물이 알려진 경우
				dir = thisTransform.right;
				break;		
			case 3://오른쪽 왼쪽 장애물 알림
				// Range(0,2) returns 0 or 1, so each side is picked half the time.
				int ranNum1 = Mathf.Abs(Random.Range(0,2));
				if(ranNum1 == 0)
					dir = thisTransform.right;
				else
					dir = -thisTransform.right;
				break;
			case 4://오른쪽 왼쪽 앞
				
				break;
			case 5:
				break;
			}
		}
		else
		{
		(obsInfoArray[0] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[1] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[2] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[3] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,0)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[4] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[5] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[6] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1,1,1)) - thisTransform.TransformPoint(new Vector3(0,1,0));
		(obsInfoArray[7] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1,1,-1)) - thisTransform.TransformPoint(new Vector3(0,1,0));	
		 
		// The directions above are rebuilt on every call so they follow the current rotation;
		// these casts use no layer mask, unlike checkObstacle, so layer 8 can block here.
		for (int i = 0; i < obsInfoArray.length; i++)
		{
			//장애물의 유무
			float distance = dist;
			if(Physics.Raycast(ray.origin,
			(obsInfoArray[i] as ObstacleInfo).dir, 
			out hit, distance))
			{
			(obsInfoArray[i] as ObstacleInfo).flag = false;
			}
			else
			{
			(obsInfoArray[i] as ObstacleInfo).flag = true;
			noneBlockDirArray.Add((obsInfoArray[i] as ObstacleInfo).dir);
			}
		}
		// The int overload excludes the upper bound, so the index stays below the list length;
		// with every direction blocked the list is empty and dir stays rayForward.
		float random = Mathf.Abs(Random.Range(0,noneBlockDirArray.length));
		 if(noneBlockDirArray.length > 0)
		 dir = (Vector3)noneBlockDirArray[(int)random];
		 // Emptying the list keeps directions from carrying over into the next call.
		 noneBlockDirArray.clear();
		}
		return dir ;
	}

	/// <summary>
	/// Update calls this every frame while attack_state is nonzero; each call does one step, and
	/// _delay, added up across frames, times the wind-up and recovery.
	/// </summary>
	public virtual void Attack()
	{
		// Fetched from the target once, then reused.
		if(targetS == null)
			targetS = target.GetComponent<PlayerRelativeControl>();
		
		
		switch(attack_state)
		{
			case 1:
				_delay = 0;
				attack_state++;
				eAniCtrl("Action01");	
				attack_eff1[0].GetComponent<eff_alpha_fade2>().OnEff();	
			break;
			case 2:
				_delay += Time.deltaTime;
				// Action01 wind-up: the strike lands about one second after the animation starts.
				if(_delay > 1){
					attack_state++;								
				}
			break;
			case 3:			
				SoundS.AttackPlay(0);
				_delay = 0;
				attack_state++;
				attack_eff1[1].GetComponent<eff_alpha_fade2>().OnEff();
				// Refreshes targetDist for the hit test. With attackRange 1.2, the player is hit
				// when closer than 2.4 units and within 60 degrees of facing.
				initForRmove();
				if(Vector3.Angle(target.transform.position - transform.position, transform.forward) < 60)
				{
					if(targetDist < attackRange*2)
					{
					targetS.Hit(EnemyAIS.damage);
						
					}
				}
			break;
			case 4:
				_delay += Time.deltaTime;
				if(animPlayer.IsPlaying("Action01"))
				{
					if(animPlayer["Action01"].normalizedTime > 0.95){
						eAniCtrl("Idle");						
					}
				}
				// After one second of recovery, Update resumes steering and may start another
				// attack.
				if(_delay > 1){ attack_state = 0;	}
			break;
			
			
			case 11:
				_delay = 0;
				attack_state++;
				eAniCtrl("Action02");	
				attack_eff2[0].GetComponent<eff_alpha_fade2>().OnEff();			
			break;
			case 12:
				_delay += Time.deltaTime;
				// Action02 winds up for 0.8 seconds.
				if(_delay  > 0.8f){
					attack_state++;					
				}
			break;
			case 13:
				SoundS.AttackPlay(1);
				_delay = 0;
				attack_state++;
				// Element 0 was fired in state 11; the remaining effects fire at impact.
				for(int i = 1; i < attack_eff2.Length;i++)
				attack_eff2[i].GetComponent<eff_alpha_fade>().OnEff();			
				initForRmove();
				// This strike checks distance only, with no facing test.
				if(targetDist < attackRange*2)
				{
				targetS.Hit(EnemyAIS.damage);						
				}
			break;
			case 14:
				_delay += Time.deltaTime;
				if(animPlayer.IsPlaying("Action02"))
				{
					if(animPlayer["Action02"].normalizedTime > 0.95){
						eAniCtrl("Idle");						
					}
				}
				// Action02 recovers for two seconds before returning to state 0.
				if(_delay > 2){ attack_state = 0;	}
			break;
		}
		
	}
	
	/// <summary>
	/// Set after a sidestep and cleared one second later; while it is set, the target check and
	/// facing update are skipped.
	/// </summary>
	private bool flag;
	/// <summary>
	/// Result of the last findTarget; while true, near-range obstacle avoidance is skipped.
	/// </summary>
	private bool ViewTargetFlag;
	/// <summary>
	/// Limits the death effect to once per life; OnEnable resets it.
	/// </summary>
	private bool ViewFireFlag;
	private float eSpeed ;
	
	public virtual void Update()
	{
		if(TopS.pState == PlayState.bossView && EnemyAIS.enemyAnistate == EnemyAniState0.bossView)
		{
			if(!animPlayer.IsPlaying("Idle")){
				eAniCtrl("Idle");			
			}
			return;
		}
		// Outside play, clear_Win and fail_Die, animation stops and nothing else runs.
		if (TopS.pState != PlayState.play && TopS.pState != PlayState.clear_Win && TopS.pState != PlayState.fail_Die)
		{
			animPlayer.Stop();
			return;
		}
		//캐릭터가 달리고 걷는것에 대한 에니메이셔
	
		if(EnemyAIS.enemyAnistate == EnemyAniState0.die)
		{
			if(!animPlayer.IsPlaying("Death")){
				eAniCtrl("Death");			
			}
			else
			{
				// From 4 seconds into Death, the skin color is scaled by 0.9 every frame,
				// darkening toward black; earlier, from 0.5 seconds, the death effect spawns once.
				if(animPlayer["Death"].time> 4f)
				{
				skin_Renderer.material.SetColor("_Color", skin_Renderer.material.GetColor("_Color") * 0.9f);
				}
				else if(animPlayer["Death"].time> 0.5f && !ViewFireFlag)
				{
					Instantiate(death_eff, transform.position, Quaternion.identity);
					ViewFireFlag = true;
				}
			}
		}
		else
		{
			// The hit state is cleared at once, so a hit does not interrupt steering or attacks
			// here.
			if(EnemyAIS.enemyAnistate == EnemyAniState0.hit)
			{
				EnemyAIS.enemyAnistate = EnemyAniState0.play;
			}
			if(EnemyAIS.enemyAnistate == EnemyAniState0.play)
			{
			// An attack in progress runs alone: steering, movement and gravity wait until
			// attack_state is back to 0.
			if(attack_state != 0)
			{
				Attack();
			}
			else
			{
				if(!SoundS.thisAudio.isPlaying)			
				SoundS.playIdle();
				

			initForRmove();
			
			// Movement follows rDir, taken from the facing before this frame's turn, unless a
			// sidestep below replaces it.
			rDir = rayForward;
			
			// At 20 units or more the boss wanders, turning to a free direction when blocked and
			// otherwise every 3 to 6 seconds.
			if(targetDist >= 20)
			{
				if(checkObstacle())
				{
				thisTransform.forward = findPath(1.5f,false);
				}
				else
				{
					dirChangTimer += Time.deltaTime;
				 if(rChangTime < dirChangTimer)
					{
						dirChangTimer = 0;
						rChangTime = Mathf.Abs(Random.Range(3,7));
						thisTransform.forward = findPath(2,false);
					}
				}
			}
			else 
			{
				if(!ViewTargetFlag && checkObstacle())
				{
					rDir = findPath(1, true);
					thisTransform.forward = rDir;
					//흩어진후 방향이 정해진다음에 다시 플레이어 체크
					flag = true;
					
					
				}
				if(flag)
				{
					dirChangTimer += Time.deltaTime;
					if(dirChangTimer > 1)
					{
						flag = false;
						dirChangTimer = 0;
					}
				}
				else
				{
					if(findTarget())
						ViewTargetFlag = true;
					else
						ViewTargetFlag = false;
					
					// Faces along the eye-to-eye ray, so differing eye heights tilt the boss.
					thisTransform.forward = ray.direction;
					
				}
			}
			
			// While fallBackFlag holds, the boss faces away from the player and walks 1.5 above
			// base speed until fallBackTime runs out.
			if(fallBackFlag)//후퇴
			{
				thisTransform.forward = -ray.direction;
				eSpeed = tempSpeed + 1.5f;
				eAniCtrl("Walk");
				
				fallBackTime -= Time.deltaTime;
				if(fallBackTime <= 0)
				fallBackFlag = false;
			}
			else if(targetDist > viewRange) //달리기 모션
			{
				eSpeed = tempSpeed;	
				EnemyAIS.isCharge = 0;
				eAniCtrl("Walk");
				_delay= 0;
			}
			else if(targetDist > attackRange) //달리기 모션
			{
				EnemyAIS.isCharge = 1;
				eSpeed = tempSpeed + 1;	
				eAniCtrl("Walk");
				fallBackFlag = false;
				_delay= 0;
			}
			else if(targetDist > attackRange * 0.5 ) //달리기 모션
			{
				if(Vector3.Angle(target.transform.position - transform.position, transform.forward) < 60)
				{
					eSpeed = 0;
					// ranNum 1 starts Action01 and 0 starts Action02, each half the time; eSpeed 0
					// leaves only gravity for this frame's step.
					int ranNum = Random.Range(0,2);
					if(ranNum == 1)
						attack_state = 1;
					else
						attack_state = 11;
				}
			}
			else
			{
				if(Vector3.Angle(target.transform.position - transform.position, transform.forward) < 60)
				{
					eSpeed = 0;
					attack_state = 11;
				}
			}
			
			
			MovetoDir(rDir, eSpeed);
			}
			}
		}
	}

}
