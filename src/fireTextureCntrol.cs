/*
 * Makes the object flicker by switching its x and y scale between 0 and 2 every 0.07 seconds while
 * the component stays enabled.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class fireTextureCntrol : MonoBehaviour {
	
	private	Vector3	scale;
	private	Transform	thisTransform;
	
	public virtual void Start (){
		if(thisTransform == null)	thisTransform	= transform;
	}
	
	public virtual void Update (){		StartCoroutine("setScale");	}
	
	public virtual IEnumerator setScale (){
		while(this.enabled){
			thisTransform.localScale	= new Vector3(0f, 0f, 1f);
			yield return new WaitForSeconds(0.07f);
			thisTransform.localScale	= new Vector3(2f, 2f, 1f);
			yield return new WaitForSeconds(0.07f);
		}
	}
}
