/*
 * Serializable data record holding an item's type, object, value, visibility flag and time.
 */
using UnityEngine;

[System.Serializable]
public class ItemOBJ  {
	
	public string type;        
	public GameObject obj; 
	public int val; 
	public bool isView;
	public float vTime;
		
}
