using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns the zombies of a step through the Spawner, shows the boss before a boss step and
/// clears the stage when every zombie is killed.
/// </summary>
[System.Serializable]
public class EnemyManagerScript : MonoBehaviour {
	
	public EnemyList enemyList = new EnemyList();		// zb1..zb3: one prefab per step 1-5, boss: one per stage
	public EnemyPoints[] stagePoints = new EnemyPoints[4];	// spawn points per stage
	public Enemy[] enemyStats = new Enemy[3];			// per difficulty
	public Enemy buff = new Enemy();					// what one buff adds: damage, Hp, speed
	public float bossViewTime = 3f;
	
	private _TopScript TopS;
	private List<GameObject> enemies = new List<GameObject>();
	private EnemyAIScript boss;
	private bool bossViewFlag;
	private float bossViewTimer;
	private bool clearFlag;
	
	public virtual void init()
	{
		if(TopS == null)	TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		
		// Put away what is still out from the last try.
		foreach(GameObject enemy in enemies)	Spawner.Destroy(enemy);
		enemies.Clear();
		
		boss			= null;
		bossViewFlag	= false;
		clearFlag		= false;
		
		Transform[] points	= stagePoints[TopS.iStage - 1].point;
		GameObject	obj;
		
		if(TopS.iStep < 6)
		{
			Enemy stats	= enemyStats[controllScript.GetType()];
			
			for(int i = 0; i < points.Length; i++)
			{
				obj	= Spawner.Spawn(enemyList.GetZombie(TopS.iStep - 1, (TopS.iStage - 1)*3 + i%3 + 1), points[i].position, points[i].rotation);
				EnemyAIScript ai	= obj.GetComponent<EnemyAIScript>();
				ai.Set(stats.Hp, stats.speed, stats.damage);
				// Step n buffs its first n-1 zombies, one buff each: damage, health, speed in turn.
				if(i < TopS.iStep - 1)	ai.BuffUp(i%3, i%3 == 0 ? buff.damage : buff.Hp, buff.speed);
				enemies.Add(obj);
			}
		}
		else
		{
			obj	= Spawner.Spawn(enemyList.GetZombie(0, 12 + TopS.iStage), points[0].position, points[0].rotation);
			boss			= obj.GetComponent<EnemyAIScript>();
			bossViewFlag	= true;
			enemies.Add(obj);
		}
		
		TopS.totalEnemys	= enemies.Count;
	}
	
	public virtual void Update()
	{
		if(bossViewFlag)
		{
			if(TopS.pState == PlayState.play)
			{
				TopS.SetState(PlayState.bossView);
				boss.enemyAnistate	= EnemyAniState0.bossView;
				TopS.playbgctrl.OnbossBgm();
				bossViewTimer	= bossViewTime;
			}
			else if(TopS.pState == PlayState.bossView)
			{
				bossViewTimer	-= Time.deltaTime;
				if(bossViewTimer <= 0)
				{
					bossViewFlag		= false;
					boss.enemyAnistate	= EnemyAniState0.play;
					TopS.SetState(PlayState.play);
				}
			}
			return;
		}
		
		if(!clearFlag && TopS.pState == PlayState.play && TopS.GetEnemys() >= TopS.totalEnemys)
		{
			clearFlag	= true;
			TopS.ClearStage();
		}
	}
}
