/*
 * Turns the assigned effect object on or off on request.
 */
using UnityEngine;
[System.Serializable]
public class gunEffectManager : MonoBehaviour {
	
	public	GameObject	effectObjects;
	
	public virtual void showEffect ( bool flag  ){
		effectObjects.active = flag;
	}
}
