/*
 * Fades the material's _TintColor alpha from 1 to 0 over e_showTime seconds after each OnEff call,
 * then disables the renderer; with e_showTime 2, alpha is 0.75 half a second in.
 */
using UnityEngine;

[System.Serializable]
public class eff_alpha_fade : MonoBehaviour {
	
	public float e_showTime = 2.0F;
	private float e_Time;
	
	private Color _color;
	
	void Start () {
		e_Time = 0.0F;
		_color = this.gameObject.renderer.material.GetColor("_TintColor");
	}
	
	void Update () {
		if(e_Time < 0.0F) {
			if(this.gameObject.renderer.enabled) this.gameObject.renderer.enabled = false;
			return;
		}
		
		 if(this.gameObject.renderer.enabled == false) this.gameObject.renderer.enabled = true;
			
		e_Time -= Time.deltaTime;
		
		_color.a = e_Time/e_showTime;
	
		this.gameObject.renderer.material.SetColor("_TintColor", _color);
	}
	public void OnEff () {
		e_Time = e_showTime;
	}
}
