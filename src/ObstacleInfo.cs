/*
 * Record of one named probe direction plus a flag that findPath sets true when that probe's cast
 * hits nothing.
 */
using UnityEngine;
#pragma warning disable 436

[System.Serializable]
public class ObstacleInfo {
	public string name;
	[HideInInspector() ]
	public bool flag = true;
	[HideInInspector() ]
	public Vector3 dir;
	
	public ObstacleInfo(string name, bool flag, Vector3 dir) {
		this.name = name;
		this.flag = flag;
		this.dir = dir;
	}
}
