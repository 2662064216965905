/*
 * Runs one enemy each frame: it picks animation clips from the state held in EnemyAIS (hit, die or
 * play), steers with short raycasts, and moves the CharacterController. Each play frame first
 * calls initForRmove to refresh the ray toward the player, the distance and three probe
 * directions. checkObstacle then fills Obsflags, which findPath reads when its flag argument is
 * true. Damage goes through Attack, and only inside a narrow window of the attack1 and attack2
 * clips. EnemyList, declared below, maps an index and a value to a prefab from four arrays.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyAnimation : MonoBehaviour {

    public int viewRange = 15;
    public float attackRange = 1.2f;
	private GameObject target;
    private PlayerRelativeControl targetS;
    private Vector3 targetDir;
    private Transform thisTransform;
	
	/// <summary>
	/// initForRmove rebuilds ray every play frame, from one unit above the enemy toward one unit
	/// above the player; hit is overwritten by every raycast in this class.
	/// </summary>
	public RaycastHit hit;
    public Ray ray;

    Vector3 rayPos;
    Vector3 targetPos;

    private CharacterController charCtrl;

    Vector3 rayForward;
    Vector3 rayFr;
    Vector3 rayFl;

    /// <summary>
    /// Gathers the unblocked directions during a single findPath call and is cleared before that
    /// call returns.
    /// </summary>
    UnityScript.Lang.Array noneBlockDirArray;

    /// <summary>
    /// Eight ObstacleInfo entries in the fixed order forward, back, right, left, fr, bl, fl, br;
    /// findPath writes them by index 0 to 7, so the order added in Start must stay the same.
    /// </summary>
    UnityScript.Lang.Array obsInfoArray;

    Animation animPlayer;

	Vector3 rDir;
	float smooth = 5f;
	float targetDist;
    /// <summary>
    /// Shared by two timers: in chase mode it counts the one-second hold after a sidestep, and in
    /// wander mode it counts toward rChangTime.
    /// </summary>
    float dirChangTimer;
	float rChangTime = 3f;
    /// <summary>
    /// Blocked flags for forward, front-right and front-left, in that order, written by
    /// checkObstacle and read by findPath.
    /// </summary>
    bool[] Obsflags = new bool[3];

    /// <summary>
    /// A random roll picks this value and it is then held for five seconds, using isCrawlChang and
    /// crawlcTime.
    /// </summary>
    bool isCrawl; // if false walk else crawl
    bool isCrawlChang;
    float crawlcTime;

    bool fallBackFlag;
    int fallBackranNum;
    float fallBackTime;

    public _TopScript TopS;
    public EnemyAIScript EnemyAIS;
    public EnemySound SoundS;

    /// <summary>
    /// Base speed copied from EnemyAIS.speed in OnEnable; the distance bands in Update add to it or
    /// replace it.
    /// </summary>
    float tempSpeed;

    /// <summary>
    /// True while a sidestep direction from findPath is being held, so the enemy does not turn back
    /// toward the player yet.
    /// </summary>
    bool flag;

    /// <summary>
    /// Last result of findTarget; while it is true, chase mode skips obstacle sidestepping.
    /// </summary>
    public bool ViewTargetFlag;
    float eSpeed;


    bool attackFlag;
    /// <summary>
    /// Lets one swing deal damage only once; it is reset when the clip is before the damage window
    /// again.
    /// </summary>
    bool NotBreakFlag = true;
    float atChangeTimer;
    bool attack3Flag = true;

    public virtual void Start()
    {
        charCtrl = GetComponent<CharacterController>();

        Obsflags[0] = false;
        Obsflags[1] = false;
        Obsflags[2] = false;

        // Entries start unblocked with a zero direction; findPath overwrites dir and flag each
        // time it scans.
        this.obsInfoArray = new UnityScript.Lang.Array();
        this.obsInfoArray.Add(new ObstacleInfo("forword", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("back", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("right", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("left", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("fr", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("bl", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("fl", true, Vector3.zero));
        this.obsInfoArray.Add(new ObstacleInfo("br", true, Vector3.zero));

        thisTransform = this.transform;
        // Random.Range with int arguments excludes the maximum, so the first wander turn comes
        // after 1 or 2 seconds.
        rChangTime = Mathf.Abs(UnityEngine.Random.Range(1, 3));
    }
	
	/// <summary>
	/// Unity calls OnEnable before Start and again on every re-enable, so the fields built lazily
	/// here are guarded with null checks.
	/// </summary>
	public virtual void OnEnable()
    {
        if (TopS == null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();

        if (noneBlockDirArray == null) noneBlockDirArray = new UnityScript.Lang.Array();

        if (thisTransform == null) thisTransform = transform;

        // The legacy Animation component; clips are looked up by name through its indexer.
        animPlayer = animation;
        animPlayer["hit1"].wrapMode = WrapMode.Once;
        animPlayer["hit2"].wrapMode = WrapMode.Once;

        // ClampForever keeps the last frame of the death clip on screen instead of stopping the
        // clip or looping it.
        animPlayer["fallBack"].wrapMode = WrapMode.ClampForever;

        // attack3 may be absent on some models, so the indexer result is checked before use.
        if (animPlayer["attack3"] != null)
            animPlayer["attack3"].wrapMode = WrapMode.Once;

        // The base speed is read once per enable, so later changes to EnemyAIS.speed take effect
        // only after the next enable.
        tempSpeed = EnemyAIS.speed;

        // The object named boss1 plays both hit reactions at 2.5 times normal speed.
        if (this.transform.name.Equals("boss1"))
        {
            animPlayer["hit1"].speed = 2.5f;
            animPlayer["hit2"].speed = 2.5f;
        }
        else
        {
            animPlayer["hit1"].speed = 1.0f;
            animPlayer["hit2"].speed = 1.0f;
        }
    }

    /*==========================================================*/
    /*------------------------main program-------------------------*/
    /*==========================================================*/
    public virtual void Update()
    {
        // Outside the play, clear_Win and fail_Die states every clip is stopped and the enemy
        // neither turns nor moves.
        if (TopS.pState != PlayState.play && TopS.pState != PlayState.clear_Win && TopS.pState != PlayState.fail_Die)
        {
            animPlayer.Stop();
        }
        else
        {
            // boss anim
            if (this.transform.name.Equals("boss1"))
            {
                // For the boss, a hit reaction starts only when no attack clip is playing;
                // otherwise the state goes back to play, so a swing is never cut short.
                if (EnemyAIS.enemyAnistate == EnemyAniState0.hit) // enemy get attack processing
                {
                    if (!animPlayer.IsPlaying("hit1") && !animPlayer.IsPlaying("hit2")) // no hit action processing
                    {
                        if (!animPlayer.IsPlaying("attack1") && !animPlayer.IsPlaying("attack2")) // no attack action processing
                        {
                            // Range(0, 2) returns 0 or 1, so each hit clip has an even chance.
                            int val = UnityEngine.Random.Range(0, 2);
                            if (val == 1)
                                eAniCtrl("hit1");
                            else
                                eAniCtrl("hit2");

                        }
                        else EnemyAIS.enemyAnistate = EnemyAniState0.play;    // when attack animation processing change back to state: play 
                    }

                    // when hit action finished go into play state
                    if ((animPlayer.IsPlaying("hit1") && animPlayer["hit1"].normalizedTime > 0.9f) || (animPlayer.IsPlaying("hit2") && animPlayer["hit2"].normalizedTime > 0.9f))
                        EnemyAIS.enemyAnistate = EnemyAniState0.play; // hit action finished go into play state
                    // Returning here skips movement and attack checks, so the enemy stands still
                    // until the hit clip passes 90 percent.
                    return;
                }
            }
            else
            {
                // Other enemies start a hit clip whatever is playing, which can cut off an attack.
                if (EnemyAIS.enemyAnistate == EnemyAniState0.hit) // enemy be hurt processing
                {
                    if (!animPlayer.IsPlaying("hit1") && !animPlayer.IsPlaying("hit2"))
                    {
                        int val = UnityEngine.Random.Range(0, 2);
                        if (val == 1)
                            eAniCtrl("hit1");
                        else
                            eAniCtrl("hit2");
                    }

                    // when hit action finished go into play state
                    if ((animPlayer.IsPlaying("hit1") && animPlayer["hit1"].normalizedTime > 0.9f) || (animPlayer.IsPlaying("hit2") && animPlayer["hit2"].normalizedTime > 0.9f))
                        EnemyAIS.enemyAnistate = EnemyAniState0.play;
                    return;
                }
            }


            /********************* state controll *************************/
            if (EnemyAIS.enemyAnistate == EnemyAniState0.die) // if enemy died
            {
                // Started only once, because the clamped clip keeps reporting as playing.
                if (!animPlayer.IsPlaying("fallBack")) { eAniCtrl("fallBack"); }
            }
            else if (EnemyAIS.enemyAnistate == EnemyAniState0.play) // enemy is still alive
            {
                // An idle sound starts only when the enemy's audio source is silent.
                if (!SoundS.thisAudio.isPlaying) SoundS.playIdle(); // random to play idle sound
                // The player object and its script are looked up once and cached; initForRmove
                // needs target to be set.
                if (targetS == null) // get the player script cache
                {
                    target = GameObject.FindGameObjectWithTag("Player");
                    targetS = target.GetComponent<PlayerRelativeControl>();
                }

                // begin pepration for player tracking
                initForRmove();

                // The default is to keep moving along the forward direction from the start of this
                // frame.
                rDir = rayForward; // position where enemy going to move

                // Within 20 units the enemy is in chase mode; farther away it wanders.
                if (targetDist < 20)  // when enemy find player in 20 meter
                {
                    // Obstacles are only avoided while the player was not in sight; once seen, the
                    // enemy walks straight toward it.
                    if (!ViewTargetFlag && checkObstacle()) // not in player view and have obstacle ahead of enemy position 
                    {
                        // With flag true, findPath picks a side from the Obsflags that
                        // checkObstacle has just set.
                        rDir = findPath(1, true);

                        // rDir now holds the sidestep direction, and MovetoDir below moves the
                        // enemy along it this frame.
                        thisTransform.forward = rDir;
                        flag = true;
                    }

                    // After a sidestep, turning toward the player waits until dirChangTimer passes
                    // one second, which gives the enemy time to clear the obstacle.
                    if (flag)
                    {
                        dirChangTimer += Time.deltaTime;
                        if (dirChangTimer > 1)
                        {
                            flag = false;
                            dirChangTimer = 0;
                        }
                    }
                    else
                    {
                        if (findTarget()) // when enemy find player
                            ViewTargetFlag = true; // in enemy view
                        else
                            ViewTargetFlag = false;

                        // Turning here changes only the facing; movement this frame still uses
                        // rDir, the forward direction taken before the turn.
                        thisTransform.forward = ray.direction; // facing the player
                    }

                }
                else // if enemy not find player
                {

                    if (checkObstacle())  //if have obstacle
                    {
                        // findPath with flag false picks at random among the eight directions that
                        // are clear for 1.5 units.
                        thisTransform.forward = findPath(1.5f, false); // circle to find avaible way to move on
                    }
                    else// if no obstacle
                    {
                        dirChangTimer += Time.deltaTime;
                        // Example: if rChangTime is 4, a new random heading is taken once the
                        // timer passes 4 seconds, and the next interval is a whole number from 3
                        // to 6.
                        if (rChangTime < dirChangTimer)  //enemy will start to random it's direction per "rChangTime" times
                        {
                            dirChangTimer = 0;
                            rChangTime = UnityEngine.Random.Range(3, 7);

                            thisTransform.forward = findPath(2, false);
                        }
                    }
                }

                if (targetDist > 1) // if not very close to player
                {
                    int rk = 0;
                    if (!isCrawlChang) // set the rk each 5 seconds
                    {
                        // The roll gives a whole number from 3 to 8, and only 8 passes rk > 7, so
                        // there is a one in six chance of crawling.
                        rk = (int)UnityEngine.Random.Range(3, 9);
                        if (rk > 7) isCrawl = true; else isCrawl = false;
                        isCrawlChang = true;
                    }
                    else
                    {
                        // The five-second hold only advances while the player is farther than one
                        // unit.
                        crawlcTime += Time.deltaTime;
                        if (crawlcTime > 5)
                        {
                            crawlcTime = 0;
                            isCrawlChang = false;
                        }
                    }
                }

                // Speed bands, with a base speed of 2 as an example: 2 beyond 10 units with
                // isCharge 0, 3 between 1 and 10 with isCharge 1, and 0 within 1 unit.
                if (targetDist > 10)  // when player distance over 10 meter
                {
                    eSpeed = tempSpeed;
                    EnemyAIS.isCharge = 0;
                    if (!isCrawl)
                        eAniCtrl("walk");
                    else
                        eAniCtrl("crawl");
                }
                else if (targetDist > 1) // player distance in 1-10 meter
                {
                    EnemyAIS.isCharge = 1;
                    eSpeed = tempSpeed + 1;
                    if (!isCrawl)
                        eAniCtrl("shamble");
                    else
                        eAniCtrl("crawl");
                }
                else          // player distance less than 1
                {
                    eSpeed = 0;

                    // Within one unit the clip switches between attack1 and attack2 each second.
                    atChangeTimer += Time.deltaTime ;
                    if (atChangeTimer > 1)
                    {
                        atChangeTimer = 0;
                        attackFlag = !attackFlag;
                    }
                        

                    if(attackFlag)
                        eAniCtrl("attack1");
                    else
                        eAniCtrl("attack2");
                }

                #region * attack 1-2,1-3
                if (animPlayer.IsPlaying("attack1"))
                {
                    float num = animPlayer["attack1"].normalizedTime;
                    // Damage is applied only when normalizedTime is strictly between 0.5 and 0.55
                    // in the attack clip, once a swing: NotBreakFlag is kept between frames and set
                    // again when a swing is before the window.
                    if (!(num >= 0.55f || num <= 0.5)){if (NotBreakFlag){Attack(); NotBreakFlag = false;}}
                    if (num <= 0.5f) NotBreakFlag = true;
                    
                }
                // Same damage window as attack1, and both clips share NotBreakFlag.
                if (animPlayer.IsPlaying("attack2"))
                {
                    float num = animPlayer["attack2"].normalizedTime;
                    if (!(num >= 0.55f || num <= 0.5)){if (NotBreakFlag) { Attack(); NotBreakFlag = false; }}
                    if (num <= 0.5f) NotBreakFlag = true;
                }
                #endregion
                

                // rotate to the target dir & move to it
                MovetoDir(rDir, eSpeed);
            }
            
        }
    }

    /*-----------------------------used to play animation------------------------------*/
    public virtual void eAniCtrl(string str)
    {
        // CrossFade blends from the current clip toward the named one over Unity's default fade
        // time.
        animPlayer.CrossFade(str);
    }


    /*-----------------------------enemy used to move to a dir------------------------------*/
    public virtual void MovetoDir(Vector3 dir, float speed)
    {
        // Normalizing makes speed the distance covered per second whatever the length of dir; a
        // zero vector stays zero.
        dir.Normalize();
        // Gravity is added after normalizing and scaling by speed, so it pulls the same at any
        // speed, also when speed is 0 during an attack.
        dir = dir * speed + Physics.gravity;
        // Example: forward (0,0,1), speed 3, gravity (0,-9.81,0) and a 0.02 s frame give a step of
        // (0, -0.196, 0.06).
        dir *= Time.deltaTime;
        // CharacterController.Move applies the step with collision, so walls stop the enemy
        // instead of letting it pass through.
        charCtrl.Move(dir);
    }


    public virtual void initForRmove()
    {
        // Rays start one local unit above the pivot so they are cast above ground level.
        rayPos = thisTransform.TransformPoint(Vector3.up);
        targetPos = target.transform.TransformPoint(Vector3.up);

        // The difference of two transformed points gives the local offset as a world direction;
        // rayFr and rayFl are the forward-right and forward-left diagonals.
        rayForward = thisTransform.TransformPoint(new Vector3(0, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
        rayFr = thisTransform.TransformPoint(new Vector3(1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
        rayFl = thisTransform.TransformPoint(new Vector3(-1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));

        ray.origin = rayPos;
        // targetDist is the length of this vector, so every distance band in Update is measured
        // between the two raised points.
        targetDir = targetPos - ray.origin;
        ray.direction = targetDir;
        targetDist = targetDir.magnitude;
    }

    public virtual bool findTarget()
    {
        bool flag = false;
        if (targetDist < 30)
        {
            // The cast is capped at 6 units, so the player counts as seen only within 6 units and
            // only if it is the first collider the ray hits.
            float maxDst = 6f;
            if (Physics.Raycast(ray.origin, ray.direction, out hit, maxDst))
                if (hit.collider.tag.Equals("Player"))
                    flag = true;
        }

        return flag;
    }

    public virtual bool checkObstacle()
    {
        bool flag = false;
        // The probes are only 0.5 units long, so only obstacles right in front of the enemy count.
        float dist = 0.5f;
        Obsflags[0] = false; ;
        Obsflags[1] = false;
        Obsflags[2] = false;

        // The mask covers every layer except layer 8, so colliders on layer 8 never count as
        // obstacles.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        if (Physics.Raycast(ray.origin, rayForward, out hit, dist, layerMask))
        {
            flag = true;
            Obsflags[0] = true;
        }

        if (Physics.Raycast(ray.origin, rayFr, out hit, dist, layerMask))
        {
            flag = true;
            Obsflags[1] = true;
        }

        if (Physics.Raycast(ray.origin, rayFl, out hit, dist, layerMask))
        {
            flag = true;
            Obsflags[2] = true;
        }

        return flag;
    }

    public virtual Vector3 findPath(float dist, bool flag)
    {
        // If no case applies, the enemy keeps its current forward direction.
        Vector3 rDir = rayForward;
        int c;
        if (flag)
        {
            // Obsflags order is forward, front-right, front-left. A blocked front-right side with
            // an open front-left side steers left, and the mirrored case steers right. Forward and
            // both diagonals blocked picks a side at random. Code 4, code 5 and the no-hit case
            // fall through the switch and keep rayForward.
            if (Obsflags[0] && Obsflags[1] && Obsflags[2])
                c = 3;
            else if (Obsflags[0] && Obsflags[1] && !Obsflags[2])
                c = 1;
            else if (Obsflags[0] && !Obsflags[1] && Obsflags[2])
                c = 2;
            else if (!Obsflags[0] && Obsflags[1] && Obsflags[2])
                c = 4;
            else if (Obsflags[0] && !Obsflags[1] && !Obsflags[2])
                c = 1;
            else if (!Obsflags[0] && Obsflags[1] && !Obsflags[2])
                c = 1;
            else if (!Obsflags[0] && !Obsflags[1] && Obsflags[2])
                c = 2;
            else
                c = 5;

            switch (c)
            {
                case 1: 
                    // The negated right vector is the enemy's left.
                    rDir = -thisTransform.right;
                    break;
                case 2: 
                    rDir = thisTransform.right;
                    break;
                case 3:
                    // Range(0, 2) returns 0 or 1, so turning right or left is equally likely.
                    int val = (int)Mathf.Abs(UnityEngine.Random.Range(0, 2));
                    if (val == 0) 
                        rDir = thisTransform.right;
                    else
                        rDir = -thisTransform.right;

                    break;
            }
        }
        else
        {
            //fetch out each ray's direction

            (obsInfoArray[0] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[1] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(0, 1, -1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[2] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, 0)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[3] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, 0)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[4] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[5] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, - 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[6] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(-1, 1, 1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));
            (obsInfoArray[7] as ObstacleInfo).dir = thisTransform.TransformPoint(new Vector3(1, 1, -1)) - thisTransform.TransformPoint(new Vector3(0, 1, 0));

            //find available directions
            for (int i = 0; i < obsInfoArray.length; i++)
            {
                float dis = dist;
                // This scan passes no layer mask, so colliders on any layer block a direction,
                // unlike checkObstacle.
                if (Physics.Raycast(ray.origin, (obsInfoArray[i] as ObstacleInfo).dir, out hit, dis))
                {
                    (obsInfoArray[i] as ObstacleInfo).flag = false;
                }
                else
                {
                    (obsInfoArray[i] as ObstacleInfo).flag = true;
                    noneBlockDirArray.Add((obsInfoArray[i] as ObstacleInfo).dir);
                }

            }

            //random directions
            float aa = UnityEngine.Random.Range(0, noneBlockDirArray.length);
            // With int bounds Range returns 0 to length minus 1; when every direction is blocked
            // the length is 0, the check fails and rDir stays forward.
            if (aa >= 0 && aa < noneBlockDirArray.length)
                rDir = (Vector3)noneBlockDirArray[(int)aa];

            // Clearing the array keeps directions from one call out of the next.
            noneBlockDirArray.clear();
        }

        return rDir;
    }

    /*-------------when enemy attack player -------------------------------*/
    public virtual void Attack()
    {
        // Attack can run before Update has cached the player, so it repeats the lookup.
        if (targetS == null)
        {
            target = GameObject.FindGameObjectWithTag("Player");
            targetS = target.GetComponent<PlayerRelativeControl>();
        }
        SoundS.AttackPlay(0);
        // The amount of damage comes from EnemyAIS.damage, not from the Enemy data class.
        targetS.Hit(EnemyAIS.damage);
    }

    public virtual void Main()
    {
    }
	

}


[System.Serializable]
public class EnemyList  {
    public  GameObject[] zb1;
    public  GameObject[] zb2;
    public  GameObject[] zb3;
    public  GameObject[] boss;

    /// <summary>
    /// Sizes are fixed here: five entries for each regular kind and four for bosses.
    /// </summary>
    public EnemyList() {
        zb1 = new GameObject[5];
        zb2 = new GameObject[5];
        zb3 = new GameObject[5];
        boss = new GameObject[4];
    }

    public virtual GameObject GetZombie(int index, int val)
    {
        GameObject zombie = null;
        // A val above 12 picks a boss and ignores index, for example 13 gives boss[0] and 16 gives
        // boss[3].
        if (val > 12) zombie = boss[val - 13];
        
        else
        {
            // Values 1 to 12 cycle through the three arrays: 1, 4, 7 and 10 give zb1, 2, 5, 8 and
            // 11 give zb2, and 3, 6, 9 and 12 give zb3. A val of 0 gives a remainder of -1,
            // matches no case and returns null.
            int num = (val - 1) % 3;
            switch (num)
            {
                case 0:
                    zombie = zb1[index];
                    break;
                case 1:
                    zombie = zb2[index];
                    break;
                case 2:
                    zombie = zb3[index];
                    break;
            }
        }
        return zombie;
    }
}
