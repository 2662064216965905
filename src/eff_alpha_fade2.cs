/*
 * Each call to OnEff plays a fade-in, a hold and a fade-out on the material's _TintColor alpha,
 * and the renderer stays hidden before the sequence and after the fade-out ends. A small state
 * machine in Update moves through the phases and restarts its timer at each one.
 */
using UnityEngine;

[System.Serializable]
public class eff_alpha_fade2 : MonoBehaviour {
	
	public float e_showTimeIn = 2.0F;
	public float e_showTimeDelay = 2.0F;
	public float e_showTimeOut = 2.0F;
		private int _State; // 0 wait, 1 fade in, 2 delay, 3 fade out
	private float _Time;
	
	private Color _color;
	
	void Start () {
		_Time = 0.0F;
		_color = this.gameObject.renderer.material.GetColor("_TintColor");
		if(this.gameObject.renderer.enabled) this.gameObject.renderer.enabled = false;
	}
	
	void Update () {
		
		switch(_State) {
			case 1:
				_Time += Time.deltaTime*1.0F;							
				// Alpha rises linearly: with e_showTimeIn 2, one second in gives 0.5.
				_color.a = _Time/e_showTimeIn;
				this.gameObject.renderer.material.SetColor("_TintColor", _color);
				
				if(_Time >= e_showTimeIn) {
					_Time = 0;
					_State = 2;
				}
				
				break;
			
			case 2:
				_Time += Time.deltaTime*1.0F;
				
				if(_Time > e_showTimeDelay) {
					_Time = 0;
					_State = 3;
				}
				break;
				
				case 3:
				_Time += Time.deltaTime*1.0F;
				
				// Mirrors the fade-in, falling from 1 toward 0.
				_color.a = 1-(_Time/e_showTimeOut);
				this.gameObject.renderer.material.SetColor("_TintColor", _color);
				
				if(_Time > e_showTimeOut) {
					if(this.gameObject.renderer.enabled) this.gameObject.renderer.enabled = false;
					_State = 0;
				}
				break;
		}
		
	}
	public void OnEff () {
		if(this.gameObject.renderer.enabled == false) this.gameObject.renderer.enabled = true;
		_State = 1;
		_Time = 0;
	}
}
