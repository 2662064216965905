/*
 * Scales a GUITexture's pixelInset from a design layout to the current screen each time it is
 * enabled. It scales from the inset captured once in Awake, so repeated enables do not compound. A
 * joystick's init runs after its inset changes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class a_subGUIScript : MonoBehaviour
{
	private Rect sPixelInset;
	
	private Joystick jSc;
	
	public a_subGUIScript()
	{
	}
	
	public virtual void Awake()
	{
		if ((transform.guiTexture != null))
		{
			this.sPixelInset = transform.guiTexture.pixelInset;
		}
		this.jSc = this.GetComponent<Joystick>();
	}
	
	public virtual void OnEnable()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.sPixelInset, null))
			return;
		float new_W = 0;
		float new_H = 0;
		if (((this.jSc != null) 
					|| (this.transform.name == "LeftJoystickBg")))
		{
			// Joysticks on iPhone, or in the OS X editor at any size but 800 by 480 or 480 by 320,
			// use a 960 by 640 base with extra factors 1.3 and 1.2; everything else uses 800 by
			// 480.
			if ((Application.platform == RuntimePlatform.IPhonePlayer)
				 || ((Application.platform == RuntimePlatform.OSXEditor) 
						&& (((Screen.width == 800) == false) 
								|| ((Screen.height == 480) == false))
						&& (((Screen.width == 480) == false) 
								|| ((Screen.height == 320) == false))))
			{
				new_W = ((Screen.width * 1f) / 960);
				new_H = ((Screen.height * 1f) / 640);
				new_W *= 1.3f;
				new_H *= 1.2f;
			}
			else
			{
				new_W = ((Screen.width * 1f) / 800);
				new_H = ((Screen.height * 1f) / 480);
			}
		}
		else
		{
			new_W = ((Screen.width * 1f) / 800);
			new_H = ((Screen.height * 1f) / 480);
		}
		float cWidth = 0;
		float cHeight = 0;
		float cX = 0;
		float cY = 0;
		if ((transform.guiTexture != null))
		{
			// E.g. at 1920 by 1080 on the 800 by 480 base, the factors 2.4 and 2.25 turn a 100 by
			// 100 inset at 10,10 into 240 by 225 at 24,22.5.
			cWidth = (sPixelInset.width * new_W);
			cHeight = (sPixelInset.height * new_H);
			cX = (sPixelInset.xMin * new_W);
			cY = (sPixelInset.yMin * new_H);
			transform.guiTexture.pixelInset = new Rect(cX, cY, cWidth, cHeight);
			if ((jSc != null))
			{
				jSc.init();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
