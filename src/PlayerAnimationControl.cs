/// <summary>
/// Drives the player's legacy Animation clips from two inputs: the game phase held by a _TopScript
/// and an AnimaState set through setAniState. Start caches the Animation on the "dumy" child and
/// marks some clips as one-shot. Update then runs every frame. It plays the win and death sequences
/// first and idles or stops outside play. During play it picks a clip for the current state without
/// cutting off a roll, a sword swing or the skill effect. Sounds, skill events and hit reactions go
/// out as messages to the weaponManager object or up the hierarchy, and flags keep each message to
/// once per swing, skill or hit.
/// </summary>
[System.Serializable]
public class PlayerAnimationControl : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Requested state, read by Update every frame; outside play only Update itself changes it, to
    /// Win, Die or IdleS.
    /// </summary>
    public AnimaState aniState;
	public UnityEngine.GameObject weaponManager;
		
	public UnityEngine.Animation thisAnimation;
	public UnityEngine.Transform thisTransform;
	public UnityEngine.GameObject skillObj;
	/// <summary>
	/// Countdown in seconds between footstep messages; see runWalkSound.
	/// </summary>
	private float rueTimer = 0;
	private float fireTimer = 0;
	/// <summary>
	/// Set when a sword swing's sound has been sent and cleared once the clip passes 0.5 s, so each
	/// swing sends swordSound at most once.
	/// </summary>
	private bool swordFlag = false;
	private float skillTime = 3F;
	private float emptyTime;
	private weaponManager weaponSc;

	protected float t = 0.033f;
	protected float timeScale  = 1;

	/// <summary>
	/// Both skill flags are set while the skill effect clip advances and cleared together when it
	/// stops, so each skill use sends its start and hit messages once.
	/// </summary>
	private bool skillStartFlag = false;
	private bool skillHitFlag = false;

	private float firePreTime = 0.3f;//射撃モーション中に弾がでる秒
	
	public _TopScript TopS;
	
	private float playTime = 0;        
	private float playTime2 = 0;        
	private float nomalTime = 0;
	
	/// <summary>
	/// Raised by setAniState(Hit) and consumed by Update, so one hit request plays the reaction and
	/// sends OnBeHit only once.
	/// </summary>
	private bool isHit = false;


    public virtual void Start () 
	{
		// Needs a scene object named "_controll" carrying _TopScript, unless TopS was assigned
		// beforehand.
		if (TopS == null)TopS = UnityEngine.GameObject.Find("_controll").GetComponent<_TopScript>();
		
		thisTransform = transform;
		
		// All player clips live on the "dumy" child; Update also looks this child up again to turn
		// it or message it.
		thisAnimation = thisTransform.FindChild("dumy").animation;
		// Loop is the default, and the clips below are set to Once. Once makes IsPlaying return
		// false when the clip ends, and the guards in Update depend on that to tell when an
		// attack, roll or hit has finished.
		thisAnimation.wrapMode = UnityEngine.WrapMode.Loop;
		
        aniState = AnimaState.IdleS;
        weaponSc = this.weaponManager.GetComponent<weaponManager>();
			
		thisAnimation["Die"].wrapMode = UnityEngine.WrapMode.Once;
		thisAnimation["AttackS1"].wrapMode = UnityEngine.WrapMode.Once;
		thisAnimation["AttackS2"].wrapMode = UnityEngine.WrapMode.Once;
		
		thisAnimation["AttackS1"].speed = 1.6f;
		thisAnimation["AttackS2"].speed = 1.6f;
		
		thisAnimation["Roll"].wrapMode = UnityEngine.WrapMode.Once;
		thisAnimation["Roll"].speed = 1.2f;
		
		thisAnimation["Hit"].wrapMode = UnityEngine.WrapMode.Once;
		

	}
    
    
    public virtual void Update () 
	{
		// Scaled frame time, clamped to 0–0.066 s: at 20 fps, 0.05 s with timeScale 1 passes
		// through, while a 0.1 s frame becomes 0.066.
		t = UnityEngine.Mathf.Clamp(UnityEngine.Time.deltaTime * this.timeScale, 0,0.066f);
		
		// On the first win frame Win is played once and the model turned to face the camera. Later
		// frames wait for the clip to end, then move the game to clear, which leaves this branch.
		if(TopS.pState == PlayState.clear_Win)
		{
			if(aniState != AnimaState.Win)
			{
				weaponSc.changedWeapon(2);
				
				aniState = AnimaState.Win;
				thisAnimation.wrapMode = UnityEngine.WrapMode.Once;
				thisAnimation.Play("Win");
				fireSound(false);
				
				UnityEngine.Vector3 dir = UnityEngine.Camera.main.transform.position - transform.position;
				// Zeroing y keeps the model upright by turning it only around the vertical axis.
				dir.y = 0f;
				thisTransform.FindChild("dumy").forward = dir;
				
			}else
			{

				if(!thisAnimation.IsPlaying("Win"))
				{
					thisTransform.FindChild("dumy").SendMessage("OnSucceseBgm",UnityEngine.SendMessageOptions.DontRequireReceiver);
					TopS.SetState(PlayState.clear);
					thisAnimation.Stop();
				}
			}

		}else if(TopS.pState == PlayState.fail_Die)
		{
			
			// Same pattern as the win branch: play Die once, then switch the phase to fail when
			// the clip ends.
			if(aniState != AnimaState.Die)
			{
				weaponSc.changedWeapon(2);
				
				SendMessageUpwards("OnDie",UnityEngine.SendMessageOptions.DontRequireReceiver);
				aniState = AnimaState.Die;
				thisAnimation.wrapMode = UnityEngine.WrapMode.Once;
				thisAnimation.Play("Die");
				fireSound(false);
			}else
			{

				if(!thisAnimation.IsPlaying("Die"))
				{
					thisTransform.FindChild("dumy").SendMessage("OnFailBgm",UnityEngine.SendMessageOptions.DontRequireReceiver);
					TopS.SetState(PlayState.fail);
					thisAnimation.Stop();
				}
			}
		}else if(TopS.pState != PlayState.play)
		{
			// While the game is in ready, this resets to IdleS with weapon 0 every frame; other
			// non-play phases just stop the animation and skip the switch below.
			if(TopS.pState == PlayState.ready)
			{
				weaponSc.changedWeapon(0);
				
				aniState = AnimaState.IdleS;
				thisAnimation.Play("IdleS");
				
			}else
			{

				thisAnimation.Stop();
			}
			return;
		}else
		{
			if(thisAnimation.IsPlaying("AttackS1"))
			{
				playTime = thisAnimation["AttackS1"].time;
				
				// The swing sound is sent during the first 0.5 s of the clip. At speed 1.6 that is
				// about 0.31 s of real time.
				if(playTime <= 0.5f)
				{
					
					if(!swordFlag)
					{
						swordSound(true);
						swordFlag = true;
					}
				}else
				{
					swordFlag = false;
				}
				
			}
			
			if(thisAnimation.IsPlaying("AttackS2"))
			{
				playTime2 = thisAnimation["AttackS2"].time;
				
				if(playTime2 <= 0.5f)
				{
					if(!swordFlag)
					{
						swordSound(true);
						swordFlag = true;
					}
				}else
				{
					swordFlag = false;
				}
			}
			
			if(skillObj.active)
			{
				if(skillObj.animation.IsPlaying("Take 001"))
				{
					// normalizedTime runs from 0 to 1 over the effect clip. The start message goes
					// out as soon as it moves, and the hit messages go out past 30% of the clip.
					nomalTime = skillObj.animation["Take 001"].normalizedTime;
					if(nomalTime > 0)
					{
						if(!skillStartFlag)
						{
							SendMessageUpwards("OnStartSkill",UnityEngine.SendMessageOptions.DontRequireReceiver);
							skillStartFlag = true;
						}
					}
					
					if(nomalTime > 0.3f){
						if(!skillHitFlag)
						{
							weaponManager.SendMessage("skillHit",UnityEngine.SendMessageOptions.DontRequireReceiver);
							
							SendMessageUpwards("OnHitSkill",UnityEngine.SendMessageOptions.DontRequireReceiver);
							skillHitFlag = true;
						}
					}

				}else
				{
					
					if(skillHitFlag)skillHitFlag = false;
					if(skillStartFlag)skillStartFlag = false;
					// Once the effect clip stops, the flags are reset and the effect hidden, so
					// the Skill state can show it again.
					skillObj.SetActiveRecursively(false);
					
				}
			}
			switch(aniState)
			{
				case AnimaState.IdleS:
					fireSound(false);
					// Each case below switches clips only if the target clip isn't already playing
					// and no higher-priority clip such as Roll or a sword attack is still running.
					// The lists differ per state, and changing them changes what can interrupt
					// what.
					if(!thisAnimation.IsPlaying("IdleS") && 
					   !thisAnimation.IsPlaying("AttackS1") && 
					   !thisAnimation.IsPlaying("AttackS2") && 
					   !thisAnimation.IsPlaying("Roll"))
                    thisAnimation.CrossFade("IdleS");
                break;
				case AnimaState.IdleG:
					fireSound(false);
                    if (!thisAnimation.IsPlaying("IdleG") &&
					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("IdleG");
                break;
				case AnimaState.BackS:
					runWalkSound();
					fireSound(false);
                    if (!thisAnimation.IsPlaying("BackS")&&
					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("BackS");
                break;
				case AnimaState.BackG:
					runWalkSound();
					fireSound(false);
                    if (!thisAnimation.IsPlaying("BackG")&&
									        !thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("BackG");
                break;
				case AnimaState.AttackG:
					fireSound(true);
                    if (!thisAnimation.IsPlaying("AttackG") && 
						!thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("AttackG");
                break;
				case AnimaState.AttackS1:
                    if (!thisAnimation.IsPlaying("AttackS1") && 
						!thisAnimation.IsPlaying("Roll"))
					thisAnimation.Play("AttackS1");
                break;
				case AnimaState.AttackS2:
                    if (!thisAnimation.IsPlaying("AttackS2") && 
						!thisAnimation.IsPlaying("Roll"))
					thisAnimation.Play("AttackS2");
                break;
				case AnimaState.Hit:
					fireSound(false);
					// The reaction clip only starts when nothing blocking is playing. OnBeHit and
					// the clearing of isHit happen whether or not it started.
					if(isHit)
					{
                    	if (!thisAnimation.IsPlaying("Hit") &&
					    	!thisAnimation.IsPlaying("Roll") &&
    				    	!thisAnimation.IsPlaying("AttackS1") &&
    				    	!thisAnimation.IsPlaying("AttackS2") &&
					        !skillObj.animation.IsPlaying("Take 001"))
						thisAnimation.CrossFade("Hit");
						
						SendMessageUpwards("OnBeHit",UnityEngine.SendMessageOptions.DontRequireReceiver);
						isHit = false;
					}else
					{
						
                    	// After the reaction, once no blocking clip remains, the state falls back
                    	// to gun idle.
                    	if (!thisAnimation.IsPlaying("Hit") &&
					    	!thisAnimation.IsPlaying("Roll") &&
    				    	!thisAnimation.IsPlaying("AttackS1") &&
    				    	!thisAnimation.IsPlaying("AttackS2") &&
					        !skillObj.animation.IsPlaying("Take 001"))
						    setAniState(AnimaState.IdleG);
					}
                break;
				case AnimaState.Roll:
					fireSound(false);
                    if (!thisAnimation.IsPlaying("Roll")&&
    				    !thisAnimation.IsPlaying("AttackS1")&&
    				    !thisAnimation.IsPlaying("AttackS2")&&
					    !skillObj.animation.IsPlaying("Take 001"))
					thisAnimation.CrossFade("Roll");
                break;
				case AnimaState.RunS:
					runWalkSound();
					fireSound(false);
                    if (!thisAnimation.IsPlaying("RunS")&&
					    !thisAnimation.IsPlaying("AttackS1")&&
					    !thisAnimation.IsPlaying("AttackS2")&&
					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("RunS");
                break;
				case AnimaState.RunG:
					runWalkSound();
					fireSound(false);
                    if (!thisAnimation.IsPlaying("RunG")&&
   					    !thisAnimation.IsPlaying("AttackS2")&&
					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.CrossFade("RunG");
                break;
				case AnimaState.RunAG:
					runWalkSound();
					fireSound(true);
                    if (!thisAnimation.IsPlaying("RunAG")&&
    					!thisAnimation.IsPlaying("AttackS2")&&
   					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.Play("RunAG");
                break;
                case AnimaState.BackAG:
					runWalkSound();
					fireSound(true);
                    if (!thisAnimation.IsPlaying("BackAG") &&
    					!thisAnimation.IsPlaying("AttackS2")&&
					    !thisAnimation.IsPlaying("Roll"))
					thisAnimation.Play("BackAG");
                break;
                case AnimaState.Pause:
					fireSound(false);
					thisAnimation.Stop();
                break;
				case AnimaState.Skill:
                    // The skill waits for any roll to finish; Update then drives and hides the
                    // effect.
                    if ( !thisAnimation.IsPlaying("Roll") && !skillObj.active)skillObj.SetActiveRecursively(true);
                break;
			}
		}
	}
	
	/// <summary>
	/// Sends at most one footstep every 0.3 s: at 60 fps the timer reaches zero after about 18
	/// calls and is then refilled.
	/// </summary>
	public virtual void runWalkSound()
	{
		rueTimer -= UnityEngine.Time.deltaTime;
		if(rueTimer > 0)
		{
			return;
		}
		rueTimer = 0.3f;
		SendMessageUpwards("OnFootStrike",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
    

	public virtual void fireSound(bool flag)
	{
		this.weaponManager.SendMessage("fireAction",flag,UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void swordSound(bool flag)
	{
		this.weaponManager.SendMessage("swordAction",flag,UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Same 0.3 s throttle as footsteps. emptyTime starts at 0, so the first call sends at once.
	/// </summary>
	public virtual void emptyBulletSound()
	{
		
		emptyTime  -= UnityEngine.Time.deltaTime;
		if(emptyTime > 0)
		{
			return;
		}
		emptyTime = 0.3f;
		this.weaponManager.SendMessage("emptyBulletSound",UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
  public virtual void setAniState(AnimaState state)
  {
	  // Requests outside play are dropped, so Hit cannot be queued before play starts.
	  if(TopS.pState != PlayState.play)return;
	  
      aniState = state;
	  
	  if(state == AnimaState.Hit)isHit = true;
  }
  public virtual AnimaState getAniState()
  {
	  return aniState;
  }
    public virtual UnityEngine.Animation getAnimation()
    {
        return thisAnimation;
    }
}
