using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spawner : MonoBehaviour {
	static public Spawner spawner; // Singleton Class.
	
	public ObjectCache[] caches;
	public Hashtable activeCachedObjects;
	
	public virtual void Awake()
	{
		// The last Spawner to wake is the one all static calls use.
		spawner = this;
		int sum=0;
		for(int i=0;i<caches.Length;i++){
			caches[i].Initialize(transform);//initialize child , set child as main's child.
			
			sum+=caches[i].cacheSize;
		}
		
		activeCachedObjects = new Hashtable(sum);
	}
	
	static public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) // Return a clone from Pool.
	{
		ObjectCache objectCache = null;
		if(spawner)	// 스포너(Manager) 가 Active 되있다면..	getObj from pool
		{
			// No break, so if caches share a prefab the last one wins.
			for(var i=0;i<spawner.caches.Length;i++)
				if(spawner.caches[i].prefab == prefab)	// 매개변수로 입력해준 프리팹과 같다면
					objectCache = spawner.caches[i];
		}
		
		// Without a spawner or matching cache the clone is untracked, so Destroy later destroys it
		// outright.
		if(objectCache == null) // 해당 프리팹의 풀이 없다면..
			return Instantiate(prefab, position, rotation) as GameObject;
		else								// 해당 프리팹의 풀이 있다
		{
			var cachedObject  = objectCache.GetNextObjectInCache();	// 해당 풀에서 다음 객체
			cachedObject.transform.position = position;
			cachedObject.transform.rotation = rotation;
			cachedObject.SetActiveRecursively(true);				// 활성화
			spawner.activeCachedObjects[cachedObject] = true;		//  hashtable 에 등록
			return cachedObject;
		}
	}
	
	
	static public void Destroy(GameObject objectToDestroy) // for delete member of pool.
	{
		// is it pooled?
		if(spawner && spawner.activeCachedObjects.ContainsKey(objectToDestroy))		// hashtable에서 찾기
		{
			objectToDestroy.SetActiveRecursively(false);
			// The key stays with false, so the object still counts as pooled if destroyed again.
			spawner.activeCachedObjects[objectToDestroy] = false;		// hashtable에 비활성으로 표시
		}
		else	UnityEngine.Object.Destroy(objectToDestroy);			// 객체 파괴
	}
}
