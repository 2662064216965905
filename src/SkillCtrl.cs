/*
 * Drives a skill effect from the progress of its "Take 001" animation. OnEnable resets every
 * effect's tint alpha to 1. Update hides effects 3 and 4 once the clip passes 50% and 70% of its
 * length, then lowers every tint alpha by 0.2 per frame. skillObj needs at least five entries
 * whose materials expose _TintColor.
 */
using UnityEngine;

[System.Serializable]

public class SkillCtrl : MonoBehaviour {
		
		
	private AnimationState thisAniState;
	private float nomalTime;
	private Color _tmp;
	
	public GameObject[] skillObj;


 	public void Awake (  ) {
		thisAniState = this.animation["Take 001"];
    }
        
    public void OnEnable () {
	    for(int i=0; i < skillObj.Length; i++) {
			_tmp = skillObj[i].renderer.material.GetColor("_TintColor");
			if(_tmp != null) {
				_tmp.a = 1.0f;
				skillObj[i].renderer.material.SetColor("_TintColor", _tmp);
			}
		}
    }
        
 	public void  Update (  )
	{
		if( !this.gameObject.active) return;
		
		nomalTime = thisAniState.normalizedTime;
		
		if(nomalTime > 0.5f)
			if(skillObj[3].active)
				skillObj[3].active = false;
		
		if(nomalTime > 0.7f)
			if(skillObj[4].active)
				skillObj[4].active = false;
	
		
		if(nomalTime > 0.7f) {
			for(int i=0; i < skillObj.Length; i++) {
				_tmp = skillObj[i].renderer.material.GetColor("_TintColor");
				if(_tmp != null) {
					_tmp.a = _tmp.a - 0.2f;
					skillObj[i].renderer.material.SetColor("_TintColor", _tmp);
				}
			}
		}
	}
	
	public float getTime() {
		return nomalTime;
	}
	
	public AnimationState getAniState() {
		return thisAniState;
	}

}
