/*
 * On spawn, sets its audio volume from the stored option and, if the player stands within 1.5
 * units, deals 30 damage once.
 */
using UnityEngine;

[System.Serializable]
public class Boss3ultSc : MonoBehaviour {
	private GameObject target;
	private PlayerRelativeControl targetS;

	public void Start () {
	
		if( targetS == null ){
			target = GameObject.FindGameObjectWithTag("Player");
			targetS = target.GetComponent("PlayerRelativeControl") as PlayerRelativeControl;
		}

		audio.volume = controllScript.getOption("E");	//사운드 볼륨 설정
		
		var distance = (target.transform.position - transform.position).magnitude;
		if(distance < 1.5f){
			targetS.Hit(30);
		}
	}
}
