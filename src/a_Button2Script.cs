/*
 * Pulses the alpha of a child GUITexture named "press" while a touch that began on this button is
 * held. OnEnable finds the child, Update reads the first touch, and OnDisable clears the overlay.
 */
using System;
using UnityEngine;

[System.Serializable]
public class a_Button2Script : MonoBehaviour
{
	private GUITexture this_guiTexture;
	
	private Transform press;
	
	private float alpha;
	
	private bool isSelect;
	
	private bool isUpDown;
	
	private float max;
	
	public a_Button2Script()
	{
		max = 0.5f;
	}
	
	public virtual void Update()
	{
		// Without a press child, or while this texture is hidden, no input is read and the overlay
		// is left as it is.
		if ((press == null))
		{
			return;
		}
		if ((this.this_guiTexture.enabled == false))
		{
			return;
		}
		TouchUpdate();
		// After a press, alpha starts at 0.5, falls to 0 in half a second, rises back, and repeats
		// until the touch ends.
		if (isSelect)
		{
			if (isUpDown)
			{
				alpha += (Time.deltaTime * 1f);
				if ((alpha > max))
				{
					alpha = max;
					isUpDown = false;
				}
			}
			else
			{
				alpha -= (Time.deltaTime * 1f);
				if ((alpha < 0))
				{
					alpha = 0;
					isUpDown = true;
				}
			}
		}
		// Alpha is written every frame, so after release the overlay stays at 0.
		Color pressColor = press.guiTexture.color;
		pressColor.a = alpha;
		press.guiTexture.color = pressColor;
	}
	
	public virtual void MouseUpdate()
	{
		if ((Input.GetMouseButtonDown(0) 
					&& transform.guiTexture.HitTest(Input.mousePosition)))
		{
			alpha = max;
			isSelect = true;
			isUpDown = false;
		}
		if (Input.GetMouseButtonUp(0))
		{
			alpha = 0;
			isSelect = false;
		}
	}
	
	public virtual void TouchUpdate()
	{
		int touchCount = Input.touchCount;
		if ((touchCount > 0))
		{
			Touch touch = Input.GetTouch(0);
			Vector2 touchPosition = touch.position;
			if ((touch.phase == TouchPhase.Began))
			{
				if (transform.guiTexture.HitTest(touchPosition))
				{
					alpha = max;
					isSelect = true;
					isUpDown = false;
				}
			}
			else
			{
				if ((touch.phase == TouchPhase.Ended))
				{
					alpha = 0;
					isSelect = false;
				}
			}
		}
	}
	
	public virtual void OnEnable()
	{
		isSelect = false;
		alpha = 0;
		this_guiTexture = transform.guiTexture;
		press = this.transform.FindChild("press");
	}
	
	public virtual void OnDisable()
	{
		if ((press != null))
		{
			Color pressColor = press.guiTexture.color;
			pressColor.a = 0;
			press.guiTexture.color = pressColor;
		}
		press = null;
		this_guiTexture = null;
	}
	
	public virtual void Main()
	{
	}
}
