/*
 * Holds one enemy's health, damage, speed and state, which Boss4Script reads each frame. Hit
 * subtracts health and then either marks the enemy as hit or calls Die. Die hides buffs, disables
 * the CharacterController, reports to TopS and starts a two-second wait; Update counts that down,
 * may drop an item, then deactivates the object. OnEnable resets health and state so the object
 * can be reused, and BuffUp raises one stat.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(EnemySound))]

public class EnemyAIScript : MonoBehaviour {
	
	
	[HideInInspector]
	public EnemyAniState0 enemyAnistate = EnemyAniState0.play;
	[HideInInspector]
	public int isCharge = 0;
	[HideInInspector]
	public int  damage = 2;
	private float enemyHp = 100;
	private float maxenemyHp = 100;
	public float speed = 2;	
	private Transform thisTrasform;
	private Transform body;
	
	
	public GameObject bloodPticle;
	public _TopScript TopS;
	public EnemySound SoundS;
	public ItemScript ItemS;
	
	public GameObject[] BuffObj = new GameObject[3];
	private GameObject[] _BuffObj = new GameObject[3];
	
	
	private float _waitTime;
	
	public virtual void OnEnable()
	{
		if(TopS == null)
			TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		if(ItemS == null)
			ItemS = GameObject.Find("item").GetComponent<ItemScript>();
		
		if(!GetComponent<CharacterController>().enabled)
			GetComponent<CharacterController>().enabled = true;
		
		enemyHp = maxenemyHp;
		isCharge = 0;
		enemyAnistate = EnemyAniState0.play;
		if(thisTrasform == null)
			thisTrasform = transform;
		body = thisTrasform.FindChild("objFemaleBaseMesh");
		if(body == null)
			body = thisTrasform.FindChild("zombie");
	}

	public virtual void OnDisable()
	{
		if(thisTrasform)
			thisTrasform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Health restarts at the new maximum, so calling Set also heals.
	/// </summary>
	public virtual void Set(int hp, float s, int d)
	{
		maxenemyHp = hp;
		speed = s;
		damage = d;
		enemyHp = maxenemyHp;
	}

	public virtual void Hit( float val, bool flag)
	{	
		enemyHp -= val;
		
		// Death needs health below zero, so a hit leaving exactly 0 takes the hit branch; the
		// state check keeps Die from running twice.
		if(enemyHp < 0)
		{
			
			if(enemyAnistate != EnemyAniState0.die)
				Die();
		}
		else
		{
			if(TopS.wType == "A")
				Instantiate( bloodPticle, thisTrasform.Find("EFF_Hit").transform.position,Quaternion.identity);
			
			if(enemyAnistate != EnemyAniState0.hit)				
				enemyAnistate = EnemyAniState0.hit;
			
			SoundS.HitPlay();
		}
		
		
	}

	public virtual void Die()//몬스터의 죽음을 나타낸디다.
	{
		
		for(int i  = 0; i < _BuffObj.Length; i++)
		{
			if( _BuffObj[i] != null && _BuffObj[i].active)
			{
				_BuffObj[i].SetActiveRecursively(false);
			}
		}
		
		
		
		enemyAnistate = EnemyAniState0.die;
		SoundS.DiePlay();
		isCharge = 2;
		GetComponent<CharacterController>().enabled = false;
		
		
		TopS.SetEnemys();
		// Update counts this down only while TopS is in the play state.
		_waitTime = 2;
	}

	public virtual void Update()
	{

		if(TopS.pState != PlayState.play)
			return;
		if(enemyAnistate == EnemyAniState0.die)
		{
			if(_waitTime <= 0)
			{
				int ranNum = Random.Range(0,3);
				// Range(0,3) yields 0, 1 or 2, so an item drops one time in three.
				if(ranNum == 0)
					ItemS.CallItem(thisTrasform.position);
				
				
				if(body)
					body.renderer.material.color = Color.white;
					
				
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				_waitTime -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// idx picks both the buff object and the stat (0 damage, 1 health, 2 speed). The object is
	/// created and parented on first use and reactivated on later calls. Buffs stack: damage 2 with
	/// point 3 becomes 5.
	/// </summary>
	public virtual void BuffUp(int idx, int point, float point2)
	{
		Vector3 pos;
		//type = 0 공격력
		//type = 1 체력
		//type = 2 스피드
		
		if(_BuffObj[idx] == null)
		{
			pos = thisTrasform.position;
			pos.y = pos.y-0.5f;
			
			_BuffObj[idx] = (GameObject)Instantiate(BuffObj[idx], pos, Quaternion.identity);
			_BuffObj[idx].transform.parent = thisTrasform;
		}
		else
		{
			_BuffObj[idx].SetActiveRecursively(true);
		}
		
		switch(idx)
		{
			case 0:
				damage += point;
				if(body)
					body.renderer.material.color = new Color(124f/255f, 124f/255f, 255f/255f);
					
				break;
			case 1:
				maxenemyHp += point;
				enemyHp = maxenemyHp;
				if(body)
					body.renderer.material.color = new Color(255f/255f, 124f/255f, 124f/255f);
				break;
			case 2:
				speed += point2;
				if(body)
					body.renderer.material.color = new Color(255f/255f, 197f/255f, 67f/255f);
				break;			
		}
	}
	
}
