using UnityEngine;

[System.Serializable]
public class destroyThisTimed2 : MonoBehaviour {
	
	public float destroyTime = 5;
	
	// Use this for initialization
	void Start () {
		// Destroys the whole GameObject destroyTime seconds after it first starts.
		GameObject.Destroy (this.gameObject, destroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
