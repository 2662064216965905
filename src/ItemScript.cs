/*
 * Runs pickup items on top of the game state in TopS. CallItem picks an item type from the
 * player's current stats, and View places the hidden items of that type at a position with a
 * countdown. While the game is playing, Update shows them and ticks the countdown, then hides each
 * one when its time runs out. When the player comes within 1 unit, objDestroy plays an effect and
 * gives every visible item's value to TopS. Awake needs scene objects named "_controll" and
 * "Player".
 */
using UnityEngine;

[System.Serializable]
public class ItemScript : MonoBehaviour {
	public float term=30f;
	public ItemOBJ[] iObj;		// 아이템 정보구조체
	public GameObject itemhit;		// 아이템 획득시 이펙트
	private GameObject player;
	private float _time;
	public _TopScript TopS;
	// Use this for initialization
	public virtual void Awake () {
		if (TopS==null) TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (TopS.pState!=PlayState.play)
		{
			// Outside play state every item is hidden, but isView and vTime are kept, so items
			// reappear with their remaining time when play resumes.
			foreach(ItemOBJ ua in iObj)
			if (ua.obj.active)	ua.obj.SetActiveRecursively(false);
			
		}
		else
		{
			foreach(ItemOBJ ua in iObj)
			if (ua.isView)
			{
				if (!ua.obj.active)	ua.obj.SetActiveRecursively(true);
				ua.vTime -= Time.deltaTime;
				// objDestroy collects every visible item, not only the one the player touched.
				if (Vector3.Distance(ua.obj.transform.position, player.transform.position) < 1f)	objDestroy();
				if (ua.vTime<=0)
				{
					ua.isView = false;
					ua.obj.SetActiveRecursively(false);
					ua.vTime = 0;
				}
			}
		}
		
	}
	
	// 아이템
	public virtual void CallItem(Vector3 pos)
	{
		// The first stat under its threshold decides the type, e.g. health 80 with gballs 150
		// gives "B" even if spirit is low.
		if (TopS.GetHealth()<50) View("P",pos);		// =================  능력치 낮을시 체력
		else if(TopS.gballs<200) View("B",pos);
		else if(TopS.sballs <50) View("D",pos);		// 볼
		else if(TopS.GetSpirit()<50) View("S",pos);	// 정신력
		else View("G",pos);							// 돈
	}
	
	public virtual void View(string type, Vector3 pos)
	{
		foreach(ItemOBJ ua in iObj)
		{
			if (ua.type==type && !ua.isView)
			{
				AudioScript.Item2Play();
				ua.isView = true;
				// The countdown only runs during play, so this means 30 seconds of play time.
				ua.vTime = 30f;
				ua.obj.transform.position = pos;
			}
		}
	}
	
	
	public virtual void objDestroy()
	{
		GameObject obj = (GameObject)Instantiate(itemhit, player.transform.position, itemhit.transform.rotation);// 터지는 모션
		obj.transform.parent = player.transform;
		Destroy(obj,5);
		obj = null;
		
		foreach(ItemOBJ ua in iObj)
		{
			if (ua.isView)
			{
				ua.isView = false;
				ua.obj.SetActiveRecursively(false);
				ua.vTime = 0;
				string str = ua.type;
				if(str=="P")
				{		// 체력
					AudioScript.Item1Play();   // 아이템 먹을때 소리
					TopS.SetHealth(ua.val);
				}
				else if(str=="B")
				{		// 공
					AudioScript.Item1Play();   // 아이템 먹을때 소리
					TopS.SetBall("B",ua.val);
				}
				else if(str=="D")
				{		// 호박
					AudioScript.Item1Play();   // 아이템 먹을때 소리
					// "D" items add to ball type "A".
					TopS.SetBall("A",ua.val);
				}
				else if(str=="S")
				{		// 정신력
					AudioScript.Item1Play();   // 아이템 먹을때 소리
					TopS.SetSpirit(ua.val);
				}
				else if(str=="G")
				{		// 돈
					AudioScript.Item1Play();   // 아이템 먹을때 소리
					// Gold is scaled by the controllScript.GetType() result plus one, e.g. val 10
					// with a result of 2 gives 30.
					TopS.SetGold(ua.val*(controllScript.GetType() +1));
				}
			}
		}
	}
	
	public virtual void init()
	{
		foreach(ItemOBJ ua in iObj)
		{
			ua.obj.SetActiveRecursively(false);
			ua.isView = false;
		}	
		_time = 0;
	}
}
