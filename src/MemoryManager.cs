/*
 * Forces a full garbage collection on every thirtieth frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MemoryManager : MonoBehaviour {
	
	void Update ()
	{
			if (Time.frameCount % 30 == 0)
			{
					GC.Collect();
			}
	}
}
