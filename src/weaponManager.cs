/*
 * Keeps the player's gun and sword objects and applies their damage. Start reads the equipped gun
 * and sword codes from _TopScript, turns on the matching objects in guns and swords, and shows the
 * gun slot first. A gun shot is a raycast from the main camera through the screen point cameraPos.
 * Sword and skill attacks scan every object tagged "enemys" by squared distance from the player.
 * fireTimer and swordTimer advance by Time.deltaTime on each call, so they act as per-frame
 * cooldowns.
 */
using UnityEngine;

[System.Serializable]
public class weaponManager : MonoBehaviour
{
	public Transform[] hitParticle;		//0 : 총탄 , 1 : 혈액


	public GameObject[] weapons;
	public GameObject[] guns;
	public GameObject[] swords;

	public int swordCountRemit;


	public b_weaponManager bweaponMgr;
	public Vector3 cameraPos;


	public int gunIdx;


	private GameObject player;
	private Transform playerTrans;
	private float fireTimer;
	private float swordTimer;
	private string gunCode;
	private string swordCode;
	private int swordCount=0;
	private gunEffectManager effectManager;
	private Transform thisTransform;

	public _TopScript TopS;



	public float fireRange = 50f;
	private RaycastHit hit;

	/// <summary>
	/// Starts as 256, bit 8 only; Start inverts it so gun raycasts hit every layer except layer 8.
	/// </summary>
	private int layerMask=256;


	private GameObject[] enemies;
	private Vector3 dir;
	private float dist;
	private GameObject target;


	void Start()
	{
		if(TopS==null)
			TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		if(thisTransform==null)
			thisTransform = transform;
		

		gunCode = TopS.currentW.Gun.code;	
		swordCode = TopS.currentW.Sword.code;
		

		// Parses the second and third characters of the gun code, so "03" there gives 3;
		// non-digits make int.Parse throw.
		gunIdx = int.Parse(gunCode.Substring(1,2));			//총 종류


		int skIdx;													//칼 종류
		// Sword index 0 for codes starting with "D", otherwise 1.
		if(swordCode.Substring(0,1).Equals("D"))
			skIdx = 0;
		else
			skIdx = 1;
			
		setGuns(gunIdx);
		setSwords(skIdx);


		player = GameObject.Find("dumy");
		if(playerTrans==null)
			playerTrans = player.transform;

		
		changedWeapon(1);
		
		cameraPos = new Vector3(Screen.width * 0.5f,Screen.height * 0.5f,0);
		

		layerMask = ~layerMask;

	}
	
	
	public  void setGuns(int flag)
	{
		// An out-of-range index changes nothing; otherwise the chosen gun fills weapons[0] and
		// supplies effectManager.
		if(guns.Length > flag)
		{
			for(int i=0;i<guns.Length;i++)
			{
				if(i==flag)
				{
					guns[i].active=true;

					weapons[0] = guns[i];
					effectManager = weapons[0].GetComponent<gunEffectManager>();
				}
				else
					guns[i].active=false;
			}
		}
	}
	
	
	
	public  void setSwords(int flag)
	{
		if(swords.Length > flag)
		{
			for(int i=0;i<swords.Length;i++)
			{
				if(i==flag)
				{
					swords[i].active=true;

					weapons[1] = swords[i];
				}
				else
					swords[i].active=false;

			}
		}
	}
	
	
	/// <summary>
	/// Flag 0 shows the gun and sends 1 to bweaponMgr, flag 1 shows the sword and sends 0; a flag
	/// at or past weapons.Length hides both slots and sends 2.
	/// </summary>
	public void changedWeapon(int flag)
	{
		if(flag==0)
			bweaponMgr.changedWeapon(1);
		if(flag==1)
			bweaponMgr.changedWeapon(0);
		
		
		if(weapons.Length > flag)
		{
			for(int i=0;i<weapons.Length;i++)
			{
				if(i==flag)
					weapons[i].active=true;
				else
					weapons[i].active=false;
			}
		}
		else
		{
			bweaponMgr.changedWeapon(2);
			
			
			weapons[0].active=false;
			weapons[1].active=false;
		}
	}


	void fireRayCast()
	{
		Ray ray = Camera.main.ScreenPointToRay(cameraPos);			//카메라 위치에서 레이 쏨
		
		if(Physics.Raycast(ray.origin,ray.direction,out hit,fireRange,layerMask))
		{
			if(hit.collider.gameObject.tag =="enemys")
			{
				//몬스터 데미지 체크
				
				
				if(hit.collider.gameObject.GetComponent<EnemyAIScript>())
					hit.collider.gameObject.GetComponent<EnemyAIScript>().Hit((float)TopS.GetWeapon().damage,false);


				Instantiate(hitParticle[1],hit.point,Quaternion.identity);		//혈액 효과

			}
			if(hit.collider.gameObject.tag =="block")
			{
				//총알구멍
			
				Instantiate(hitParticle[0],hit.point,Quaternion.identity);		//총탄 효과
			}
		}
		
	}


	/// <summary>
	/// Screen-space point for the shot ray; Start sets it to the screen centre.
	/// </summary>
	public void setCameraRayPos(Vector3 pos)
	{
		cameraPos = pos;
	}

	public void fireAction(bool flag)	//발사 애니처리
	{
		if(flag)
		{
			effectManager.showEffect(flag);
			fireTimer += Time.deltaTime;
			if(fireTimer >= TopS.GetWeapon().delay)
			{
				// Resetting to 0 gives at most one shot per weapon delay, and leftover time is
				// dropped.
				fireTimer = 0;
				SendMessageUpwards("OnFireStrike",SendMessageOptions.DontRequireReceiver);
			
				fireRayCast();
				
				TopS.SetBall(-1);
			}
		}
		else
		{
			effectManager.showEffect(flag);	
		}
			
	}

	public void EnemiesAttack_Near() //근거리 보유 적
	{
		// Throttles this first OnFireStrike to once per 0.3 s; the message at the end of the
		// method is sent on every call.
		swordTimer -= Time.deltaTime;

		if(swordTimer <= 0)
		{
			swordTimer = 0.3f;
			SendMessageUpwards("OnFireStrike",SendMessageOptions.DontRequireReceiver);
		}


		enemies = GameObject.FindGameObjectsWithTag("enemys");
		foreach(GameObject e in enemies)
		{
			dir = e.transform.position - playerTrans.position;
			dist = dir.sqrMagnitude;
			

			// A squared distance under 2 is about 1.41 units; Vector3.Angle returns degrees, so
			// under 60 means a 120-degree cone ahead.
			if(dist < 2)
			{

				dir.Normalize();
				float dot = Vector3.Angle(dir,playerTrans.forward);

				if(dot < 60)
				{
					EnemyAIScript eScript = e.GetComponent<EnemyAIScript>();
					if(eScript)
					{
						//몬스터 상태가 Play 일때
						if(eScript.enemyAnistate == EnemyAniState0.play)
						{
							// Only hits on enemies in the play state count, and SetBall(-1) runs
							// once per swordCountRemit of them, but every enemy in the cone takes
							// damage.
							swordCount ++;
							if(swordCount >= swordCountRemit)
							{
								TopS.SetBall(-1);
								swordCount = 0;
							}

						}
						eScript.Hit((float)TopS.GetWeapon().damage,false);
					}

				}
			}

			
		}

		SendMessageUpwards("OnFireStrike",SendMessageOptions.DontRequireReceiver);


	}



	//스킬 설정 데미지 - hitflag = true;
	public void skillHit()
	{
		enemies = GameObject.FindGameObjectsWithTag("enemys");
		target = GameObject.Find("Player");
		
		
		foreach(GameObject e in enemies)
		{
			dir = e.transform.position - target.transform.position;
			dist = dir.sqrMagnitude;
			

			// Squared distance under 4 is within 2 units of the object named "Player"; type "A"
			// weapons deal 1.5 times damage, others 3 times.
			if(dist < 4)
			{
				float skillDamage;
				if(TopS.wType == "A")
					skillDamage = TopS.GetWeapon().damage * 1.5f;
				else
					skillDamage = TopS.GetWeapon().damage * 3;
					

				e.GetComponent<EnemyAIScript>().Hit(skillDamage,true);

			}

			
		}
		
		
		
	}




	public void swordAction(bool flag)
	{
		if(flag)
			EnemiesAttack_Near();
	}



}
