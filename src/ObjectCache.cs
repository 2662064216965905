using UnityEngine;

/// <summary>
/// One pool of the Spawner: cacheSize inactive clones of prefab, handed out in turn.
/// </summary>
[System.Serializable]
public class ObjectCache {
	
	public GameObject prefab;
	public int cacheSize = 10;
	
	private GameObject[] objects;
	private int cacheIndex = 0;
	
	public virtual void Initialize(Transform parent)
	{
		objects = new GameObject[cacheSize];
		
		for(int i = 0; i < cacheSize; i++)
		{
			objects[i] = Object.Instantiate(prefab) as GameObject;
			objects[i].SetActiveRecursively(false);
			// The clone keeps the prefab's name, which the enemy scripts compare (e.g. "boss1").
			objects[i].name = prefab.name;
			objects[i].transform.parent = parent;
		}
		cacheIndex = 0;
	}
	
	public virtual GameObject GetNextObjectInCache()
	{
		GameObject obj;
		
		for(int i = 0; i < objects.Length; i++)
		{
			obj = objects[(cacheIndex + i) % objects.Length];
			if(!obj.active)
			{
				cacheIndex = (cacheIndex + i + 1) % objects.Length;
				return obj;
			}
		}
		
		// Every clone is in use: the oldest in turn is taken again.
		obj = objects[cacheIndex];
		cacheIndex = (cacheIndex + 1) % objects.Length;
		return obj;
	}
}
