/*
 * Removes its object after destroyTime seconds. If isHidden is false the object is destroyed
 * outright; otherwise it is deactivated at Start and again each time it stays re-enabled for
 * destroyTime seconds.
 */
using UnityEngine;

[System.Serializable]
public class destroyThisTimed : MonoBehaviour {
	
	public float destroyTime = 5;
	public bool isHidden = false;
	private float dTime;
	// Use this for initialization
	void Start () {
		if(!isHidden) GameObject.Destroy (this.gameObject, destroyTime);
		else this.gameObject.SetActiveRecursively(false);
	}
	
	void OnEnable () {
		dTime = 0;
	}
	// Update is called once per frame
	void Update () {
		if(isHidden){
			dTime += Time.deltaTime;
			if(dTime >= destroyTime){
				this.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
