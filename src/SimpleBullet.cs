/*
 * Moves a bullet along its forward axis each frame and hands it to Spawner.Destroy once lifeTime
 * passes or dist runs out.
 */
using UnityEngine;

// 미사일
// 주인공이 쐈을때
[System.Serializable]
public class SimpleBullet : MonoBehaviour {
	
    public float speed=10;      		//  날라가는 속도
    public float lifeTime=0.5f;        	// 날라가는 시간
	public float dist=10000;      // 날라가는 거리
	
    private float spawnTime;
    private Transform tr;
	private float _dist;
	
	public virtual void Awake()
	{
		_dist=dist;
	}
	
	public virtual void OnEnable () 
	{
        tr = transform;
        spawnTime = Time.time;
		// Restores the distance saved in Awake, so a reused pooled bullet gets its full range
		// again.
		dist=_dist;
    }

    public virtual void Update () 
	{
        tr.position += tr.forward*speed*Time.deltaTime;
		
		dist -= speed*Time.deltaTime;
		if (Time.time>spawnTime + lifeTime || dist<0) Spawner.Destroy(gameObject);
        //destroyed by system
    }
}
