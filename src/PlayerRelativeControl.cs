/*
 * Moves a joystick-driven third-person character. Each frame in play state, Update turns the move
 * stick into a CharacterController move and picks an animation from the stick direction, weapon
 * type and fire/ammo flags. It then adds roll, skill and knockback velocities plus gravity. The
 * flags are written by the checkState coroutine, which Update starts every frame and which samples
 * taps, ammo and weapon 0.3 s later, so behaviour lags input by that delay. When firing with ammo,
 * Update also starts AutoTargeting, which turns toward the nearest live enemy and moves the
 * crosshair onto it. Start caches components; init places the character at the stage spawn and
 * finds the model transform Update needs.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerRelativeControl : MonoBehaviour
{
	
	//*************Joystick***********
	public Joystick moveJoystick;
	public Joystick rotateJoystick;
	public Joystick jumpJoystick;
	public Joystick runJoystick;
	public RotationInputControl rotationInputCtrl;
	public weaponManager wMng;
	//*************Movement Attributes***********
	public Transform cameraPivot;                              //The object that the camera is attached to, so that it remains pointing at the character
	public float forwardSpeed = 2.0f;
	public float backwardSpeed = 2.0f;
	public float sidestepSpeed = 2.0f;
	public float jumpSpeed = 8.0f;
	public float inAirMultiplier = 0.25f;                      //How much control you have over the character while in mid air. (Percentage of max speed)
	public Vector2 rotationSpeed = new Vector2( 200, 1400 );   //How sensitive the mouse movement is.
	public GUIControl guiControl;
	public PlayerAnimationControl aniControl;
	public Texture nomalAim;
	public Texture redAim;
	public float damp = 0.5f;
	
	//*************Private properties***********
	private Transform thisTransform;
	private CharacterController character;                     //The character that this script is going to be controlling
	private Vector3 cameraVelocity;
	private Vector3 velocity;
	/// <summary>
	/// Remaining lockout after a skill use; Update counts it down while isSkillUse is set and
	/// resets it to 1.5 s when it runs out.
	/// </summary>
	private	float RunDelayTime = 1.5f;
	/// <summary>
	/// Remaining lockout after a roll; reset to 1 s once it runs out, so rolls come at most once
	/// per second.
	/// </summary>
	private	float jumpDelayTime = 1f;

	private bool isSkillUse;
	private bool isJumpChange;
	private GameObject player;
	private Vector2 tempDeltaPositon = Vector2.zero;
	private bool shotFlag;
	private bool isStanding = true;
	private GameObject stageStep;
	private Vector3 dir;
	private float dist;
	private GameObject point;
	/// <summary>
	/// Camera turn scale, 0.10 while firing with ammo and 0.25 otherwise, chosen on each grounded
	/// frame.
	/// </summary>
	private float rotateCntlNum = 0.25f;
	/// <summary>
	/// Only checkState writes these flags: checkWeaponType is true for weapon type "A", and
	/// checkWeapon is true for weapon codes starting with "D".
	/// </summary>
	private bool checkBullet;
	private bool checkFire;
	private bool checkWeapon;
	private bool checkWeaponType;

	/// <summary>
	/// Rotation captured in Start; the model is snapped back to it when a non-"A" weapon fires
	/// while moving.
	/// </summary>
	private Quaternion atdir;
	private DisplayGui aim;
	/// <summary>
	/// Crosshair position read in Start and restored whenever no target is locked.
	/// </summary>
	private Vector2 defaultAimCenter;

	/// <summary>
	/// Transform of the "dumy" object found in init; this model turns toward targets or movement,
	/// while thisTransform carries the yaw from the camera stick.
	/// </summary>
	private Transform playerTranform;
	
	private Vector3 velocityDir;
	private Vector3 movement;
	
	public _TopScript TopS;
	
	private bool rollflag;
	private bool skillflag;
	
	private Vector3 camRotation;
	
	private bool backPushFlag;
	/// <summary>
	/// Knockback direction and speed set by BackPush; Update decays the speed by 20% per frame.
	/// </summary>
	private Vector3 backDir = Vector3.zero;
	private float backSpeed;
	
	public Vector3 screenPos;
	/// <summary>
	/// Nearest-enemy distance for AutoTargeting. 11 is both the vision range and the "nothing
	/// found" value, and the field is reset to 11 after each lock.
	/// </summary>
	private float tempDist = 11;
	private GameObject enemy;
	private Vector3 tempDir;
	private GameObject[] enemies;
	private Vector3 autoDir;
	private float autoDist;
	private EnemyAIScript EnemySc;
	private Quaternion autoRotate;
	

	public void  Start (  )
	{
		if (thisTransform == null)
			thisTransform = transform;
		if (TopS == null)
			TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		character = GetComponent<CharacterController>();

		aniControl = GetComponent<PlayerAnimationControl>();
		
		// Storing the crosshair's starting position lets Update and AutoTargeting put it back
		// after it has followed an enemy.
		aim = guiControl.getGui("aiming");
    	defaultAimCenter.x = aim.image.transform.position.x;
    	defaultAimCenter.y = aim.image.transform.position.y;
    	
    	atdir = thisTransform.rotation;
    	
	}
	
	public void init(){
		if (thisTransform == null)
			thisTransform = transform;
		guiControl.setVisibleGui("aiming",true);
		guiControl.setVisibleGui("GBulletAlert",false);
		guiControl.setVisibleGui("SBulletAlert",false);
		// Spawn point is looked up by stage number, so stage 2 uses "playerSpwan/p2".
		Transform t = GameObject.Find("playerSpwan/p"+TopS.iStage).transform;
		thisTransform.position = t.position;
		thisTransform.rotation = t.rotation;
		if (player == null)
			player = GameObject.Find("dumy");
     	playerTranform = player.transform;
	
		// Resets the model's local facing so it starts aligned with the spawn rotation.
		playerTranform.localRotation = Quaternion.identity;
		
	}
	
	public void OnEndGame(){
		moveJoystick.Disable();
		rotateJoystick.Disable();
		jumpJoystick.Disable();
		runJoystick.Disable();
		
		this.enabled = false;
		this.gameObject.active = false;
		
	}
	
	public void Update (  ) {
		// Outside play state only the pause animation is set; no movement, camera or targeting
		// happens.
		if( TopS.pState != PlayState.play){
			aniControl.setAniState(AnimaState.Pause);
		}else{
			//*************Calculate movement velocity as a 3D vector***********
			
			movement = Vector3.zero;
			// 	find an axis relative to our player
			if (thisTransform != null)
				movement = thisTransform.TransformDirection( new Vector3( moveJoystick.position.x, 0.0f, moveJoystick.position.y ) );
			// 	Make it such you are moving the same speed diagonally as left to right
			movement.y = 0;
			// Normalizing drops the stick's magnitude, and speed is reapplied per axis below.
			// Stick (0.3, 0.8) gives a unit vector times forwardSpeed 2 × 0.8 = 1.6.
			movement.Normalize();
			
			Vector3 move = Vector3.zero;
			
			// The larger absolute axis picks the branch; a tie, including a centred stick, goes to
			// the sidestep branch.
			Vector2 temp = new Vector2(Mathf.Abs(moveJoystick.position.x), Mathf.Abs(moveJoystick.position.y));
			
			// Started every frame; its flags change only after its 0.3 s wait, so this frame reads
			// values set by earlier coroutines.
			StartCoroutine(checkState());
			
			// Animation is chosen only on the ground; in the air the last state stays.
			if (character.isGrounded) {	 
				if (temp.y > temp.x) {				
					if (moveJoystick.position.y > 0) {					
						movement *= forwardSpeed * temp.y;
						// Type "A" weapons use the S animation set: AttackS1 for "D" codes and
						// AttackS2 otherwise, when firing with ammo.
						if (checkWeaponType) {				
							if ((checkFire) && (!checkBullet) && (checkWeapon))
								aniControl.setAniState(AnimaState.AttackS1);
							else if ((checkFire) && (!checkBullet))
								aniControl.setAniState(AnimaState.AttackS2);
							else
								aniControl.setAniState(AnimaState.RunS);
						}
						else {
							if ((checkFire) && (!checkBullet)) {
								// While TopS.reRoad is true, firing falls back to the plain run
								// animation and the model is not snapped to atdir.
								if (!TopS.reRoad) {
									aniControl.setAniState(AnimaState.RunAG);
									playerTranform.rotation = atdir;
								}
								else
									aniControl.setAniState(AnimaState.RunG);
							}
								
							else
								aniControl.setAniState(AnimaState.RunG);
						}		
						
						isStanding = false;
					}
					else {
						// When backing up, speed is backwardSpeed × |y| except for a non-"A"
						// weapon firing with ammo, which keeps the unit-length vector.
						if( checkWeaponType) {
							movement *= backwardSpeed * temp.y;
							if ((checkFire) && (!checkBullet))
								if ( checkWeapon)
									aniControl.setAniState(AnimaState.AttackS1);
								else
									aniControl.setAniState(AnimaState.AttackS2);	
							else  
								aniControl.setAniState(AnimaState.RunS);
						}
						else {
							if ((checkFire) && (!checkBullet)) {
								if (!TopS.reRoad){
									aniControl.setAniState(AnimaState.BackAG);
									playerTranform.rotation = atdir;
								} else
									aniControl.setAniState(AnimaState.BackG);
							}
							else {
								movement *= backwardSpeed * temp.y;
								aniControl.setAniState(AnimaState.BackG);
							}								
						}
						
						// Backing up shifts the camera pivot by 1% of the stick, so y = -0.6 gives
						// a target of -0.006.
						move.z = moveJoystick.position.y * 0.01f;
						isStanding = false;
					}
				}
				else {
					// With x = 0 the movement stays zero and the idle states below are used.
					movement *= sidestepSpeed * temp.x;
				
					if (temp.x > 0) {
						if( checkWeaponType ) {
							if ((checkFire) && (!checkBullet))
								if ( checkWeapon && !checkBullet)
									aniControl.setAniState(AnimaState.AttackS1);
								else
									aniControl.setAniState(AnimaState.AttackS2);	
							else
								aniControl.setAniState(AnimaState.RunS);
						}
						else {
							if ((checkFire) && (!checkBullet)) {
								if (!TopS.reRoad) {
									aniControl.setAniState(AnimaState.RunAG);
									playerTranform.rotation = atdir;
								}
								else
									aniControl.setAniState(AnimaState.BackG);
							}
							else
								aniControl.setAniState(AnimaState.BackG);
						}
							
						
						isStanding = false;
					}
					else {
						isStanding = true;
						if (checkWeaponType) {
							if ((checkFire) && (!checkBullet))
								if (checkWeapon)
									aniControl.setAniState(AnimaState.AttackS1);
								else
									aniControl.setAniState(AnimaState.AttackS2);
							else {
								// An ongoing Hit animation is not overridden by idle.
								if (aniControl.getAniState() != AnimaState.Hit) {							
									aniControl.setAniState(AnimaState.IdleS);
								}
							}	
						}
						else {
							if ((checkFire) && (!checkBullet)) {
							
								if (!TopS.reRoad) {
									aniControl.setAniState(AnimaState.AttackG);
									playerTranform.rotation = atdir;
								}
								else
									aniControl.setAniState(AnimaState.IdleG);
							}
							else {
								if (aniControl.getAniState() != AnimaState.Hit) {
									aniControl.setAniState(AnimaState.IdleG);
								}
							}
						}
					}
					// Sidestepping shifts the camera opposite to the stick, so x = 0.5 targets
					// -0.005.
					move.x = -moveJoystick.position.x * 0.01f;
				}
			}
			
			// Stick movement is cancelled while either S attack animation plays.
			if(aniControl.getAnimation().IsPlaying("AttackS1") || aniControl.getAnimation().IsPlaying("AttackS2")) {
				movement *= 0;
			}

 			// A roll needs more than 15 spirit and costs 15; isJumpChange then blocks another roll
 			// for 1 s.
 			if(rollflag && aniControl.getAniState() != AnimaState.Roll && TopS.GetSpirit() > 15 && !isJumpChange) {
		    	TopS.SetSpirit(-15);		    	
		    	aniControl.setAniState(AnimaState.Roll);
		    	isJumpChange = true;

    		}

			
   			// During a roll, velocity becomes a horizontal push of jumpSpeed. It follows the
   			// model's facing when standing and the stick direction otherwise, and stick input is
   			// cut to inAirMultiplier.
   			if (aniControl.getAnimation().IsPlaying("Roll")) {

				velocity = character.velocity;			    			    
				if (isStanding)
					velocityDir = playerTranform.forward;
				else
					velocityDir = movement.normalized;
					
				velocityDir.y = 0;
	    		velocityDir.x *= jumpSpeed;
	    		velocityDir.z *= jumpSpeed;
				velocity = velocityDir;
     			movement.x *= inAirMultiplier;
     			movement.z *= inAirMultiplier;

   			}	

   			// Knockback replaces velocity and decays 20% per frame; from speed 10 it takes 21
   			// frames to reach 0.1 or less.
   			if(backPushFlag) {
   				velocity = character.velocity;
   				velocity = backDir * backSpeed;
   				
   				backSpeed -= backSpeed * 0.2f;
   				if(backSpeed <= 0.1f) {
   					backPushFlag = false;
   				}
   			}
			
			if (isJumpChange) {
				jumpDelayTime -= Time.deltaTime;
				if(jumpDelayTime < 0) {
					isJumpChange = false;
					jumpDelayTime = 1f;
				}
			}
			
			if (isSkillUse) {
				RunDelayTime -= Time.deltaTime;
				if(RunDelayTime < 0) {
					isSkillUse = false;
					RunDelayTime = 1.5f;
				}
			}

    		// A skill needs more than 60 spirit and costs 60; isSkillUse then blocks reuse for 1.5
    		// s.
    		if(skillflag && !isSkillUse && TopS.GetSpirit() > 60) {
		    	TopS.SetSpirit(-60);
		    	
		    	aniControl.setAniState(AnimaState.Skill);
    			isSkillUse = true;
    		}
    		
			// Firing with a non-"A" weapon points the model along the camera; otherwise the model
			// turns to the movement direction when there is any.
			if (character.isGrounded) {
				if(checkFire) {
	    			if(!checkWeaponType)
	    				playerTranform.forward = ((Component)Camera.main).transform.forward;
	    		}
	    		else {
	    			if( movement != Vector3.zero )
	    				playerTranform.forward = movement;
	    		}			
			}

 			// Velocity and the full gravity vector are added before scaling by deltaTime, so
 			// gravity acts as a constant speed and does not accumulate.
 			movement += velocity;
 			movement += Physics.gravity;
 			movement *= Time.deltaTime;
	
			character.Move( movement );  

 			// Because velocity is cleared on the ground, roll and knockback pushes last only while
 			// their branches refresh it each frame.
 			if( character.isGrounded ) 
 				velocity = Vector3.zero;
	
			//*************Move camera***********
			Vector3 camPos = cameraPivot.localPosition;
			// The pivot eases toward the move offset over about 0.25 s, and cameraVelocity holds
			// SmoothDamp's running state.
			camPos.x = Mathf.SmoothDamp(camPos.x, move.x, ref cameraVelocity.x, 0.25f);
			camPos.z = Mathf.SmoothDamp(camPos.z, move.z, ref cameraVelocity.z, 0.25f);
			cameraPivot.localPosition = camPos;
 
			//*************Second touch moves Camera (rotate)***********
			if (character.isGrounded) {
				rotateCntlNum = (checkFire && !checkBullet) ? 0.10f: 0.25f;

 				// Stick delta x = 10 gives 10 × 0.25 × 200 = 500 degrees per second, so about 10°
 				// at deltaTime 0.02; the firing factor of 0.10 gives 4°.
 				camRotation = rotationInputCtrl.deltaPos;	
 				camRotation.x *= rotateCntlNum;
				camRotation.y *= rotateCntlNum;				

				camRotation.x *= rotationSpeed.x;
				camRotation.y *= rotationSpeed.y;

				camRotation *= Time.deltaTime;	


 				// Auto-aim runs only when firing with ammo and TopS.thisVal is below 2; otherwise
 				// the crosshair returns to its normal texture and starting position.
 				if( ((checkFire) && (!checkBullet)) && (TopS.thisVal < 2) ) {
 					StartCoroutine(AutoTargeting()); 			
 				}
 				else {
					aim.image.texture = nomalAim;
					aim.image.transform.position = new Vector3(defaultAimCenter.x, aim.image.transform.position.y, aim.image.transform.position.z);
					aim.image.transform.position = new Vector3(aim.image.transform.position.x, defaultAimCenter.y, aim.image.transform.position.z);
 				}
				
				// Yaw turns the whole body, while pitch turns only the camera pivot; upward stick
				// gives a negative x rotation.
				thisTransform.Rotate ( 0, camRotation.x, 0 );
				cameraPivot.Rotate ( -camRotation.y, 0, 0 );					

			}
 		}
	}



	
	/// <summary>
	/// After 0.3 s, turns double-taps into fire, roll and skill flags, reads ammo and weapon, and
	/// syncs the crosshair with the empty-ammo alerts (S for type "A", G otherwise).
	/// </summary>
	public IEnumerator checkState() {
		yield return new WaitForSeconds(0.3f);
 		if (TopS.GetBall() == 0)
			checkBullet = true;
		else
			checkBullet = false;
			
		if (rotateJoystick.tapCount == 2) 
			checkFire = true;
		else
			checkFire = false;
			
		if (jumpJoystick.tapCount == 2) 
			rollflag = true;
		else
			rollflag = false;
			
		if (runJoystick.tapCount == 2)
			skillflag = true;
		else
			skillflag = false;
			
 		if (TopS.GetWeapon().code.Substring(0, 1).Equals("D"))
			checkWeapon = true;
		else
			checkWeapon = false;
			
		if (TopS.wType == "A") {
			// Visibility is changed only when it differs from the wanted state.
			if(guiControl.getGui("aiming").visible)
				guiControl.setVisibleGui("aiming",false);
			checkWeaponType = true;
		}else {
			if(!guiControl.getGui("aiming").visible)
				guiControl.setVisibleGui("aiming",true);
			checkWeaponType = false;
		}

		if(checkBullet) {
			if(checkWeaponType) {
				if(guiControl.getGui("GBulletAlert").visible)
					guiControl.setVisibleGui("GBulletAlert",false);
				if(!guiControl.getGui("SBulletAlert").visible)
					guiControl.setVisibleGui("SBulletAlert",true);					
			}else {		
				// The empty-click sound plays only for non-"A" weapons when fire is tapped with no
				// ammo.
				if(checkFire && checkBullet)
					aniControl.emptyBulletSound();
				if(!guiControl.getGui("GBulletAlert").visible)
					guiControl.setVisibleGui("GBulletAlert",true);
				if(guiControl.getGui("SBulletAlert").visible)
					guiControl.setVisibleGui("SBulletAlert",false);		
			}
		}else {
			if(guiControl.getGui("GBulletAlert").visible)
				guiControl.setVisibleGui("GBulletAlert",false);
			if(guiControl.getGui("SBulletAlert").visible)
				guiControl.setVisibleGui("SBulletAlert",false);			
		}
	}

	
	
	/// <summary>
	/// Starts a knockback that Update plays out, sets the Hit animation and subtracts Demage from
	/// health.
	/// </summary>
	public void BackPush(Vector3 dir, float speed, int Demage) {
			backDir = dir;
			backSpeed = speed;

			backPushFlag = true;
			aniControl.setAniState(AnimaState.Hit);
			TopS.SetHealth(Demage * -1);
	}
	
	/// <summary>
	/// After 0.2 s, scans "enemys" objects within 11 units whose AI is in play or hit state;
	/// non-"A" weapons also require a target within 20° of the body's forward. The closest one
	/// wins, so of enemies at 8 and 5 units the one at 5 is picked.
	/// </summary>
	public IEnumerator AutoTargeting() {

		yield return new WaitForSeconds(0.2f);
		enemies = GameObject.FindGameObjectsWithTag("enemys");
		
		foreach(GameObject obj in enemies) {
			

			autoDir = obj.transform.position - thisTransform.position;
			autoDist = autoDir.magnitude;
			EnemySc = obj.GetComponent<EnemyAIScript>();
			if(autoDist < 11) { //비전범위
				if(checkWeaponType) {
					if(EnemySc)
						if((EnemySc.enemyAnistate == EnemyAniState0.play)||(EnemySc.enemyAnistate == EnemyAniState0.hit))
							if( !(tempDist <= autoDist)) {
								tempDist = autoDist;
								enemy = obj;
								tempDir = autoDir;
							}
				
				}else {
					if(Vector3.Angle(autoDir,thisTransform.forward) < 20)  //가시범위
						if(EnemySc)
							if((EnemySc.enemyAnistate == EnemyAniState0.play)||(EnemySc.enemyAnistate == EnemyAniState0.hit))
								if( !(tempDist <= autoDist)) {
									tempDist = autoDist;
									enemy = obj;
									tempDir = autoDir;
								}
				}
			}
		}
		
    	if(tempDist != 11) {
			// Type "A" snaps the model to face the target; otherwise the body turns a damp ×
			// deltaTime fraction toward it on each call.
			autoRotate = Quaternion.LookRotation(tempDir);
    		if(checkWeaponType)
    			playerTranform.forward = tempDir;
    		else
				thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, autoRotate, Time.deltaTime * damp);
			
			
			// Aims 1 unit above the enemy's origin. Dividing by screen size gives 0..1 crosshair
			// coordinates, so x = 400 on an 800-wide screen gives 0.5, while the weapon ray gets
			// raw pixels.
			screenPos = Camera.main.WorldToScreenPoint(new Vector3(enemy.transform.position.x, enemy.transform.position.y + 1, 
															       enemy.transform.position.z));
			wMng.setCameraRayPos(screenPos);
			aim.image.texture = redAim;
			aim.image.transform.position = new Vector3(screenPos.x / Screen.width, aim.image.transform.position.y, aim.image.transform.position.z);
			aim.image.transform.position = new Vector3(aim.image.transform.position.x, screenPos.y / Screen.height, aim.image.transform.position.z);
			tempDist = 11;
    	}
    	else {
			aim.image.texture = nomalAim;
			aim.image.transform.position = new Vector3(defaultAimCenter.x, aim.image.transform.position.y, aim.image.transform.position.z);
			aim.image.transform.position = new Vector3(aim.image.transform.position.x, defaultAimCenter.y, aim.image.transform.position.z);
			// Without a target, the weapon ray falls back to the screen centre in pixels.
			wMng.setCameraRayPos(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
    	}
    	
    	
		
	}
	

 	/// <summary>
 	/// Damage is ignored while TopS.invincibleState is set.
 	/// </summary>
 	public void  Hit( int Demage  )
	{
 		if( TopS.invincibleState == false ) {
			aniControl.setAniState(AnimaState.Hit);


			TopS.SetHealth(Demage * -1);
		}
	}
		
}
