/*
 * Swaps a GUITexture between an up texture, ButtonTexture[0], and a pressed one, ButtonTexture[1],
 * as the first touch begins on it and ends. Input is read only while the object is tagged Button
 * and the popup state is idle. initButton sets the starting texture on enable.
 */
using System;
using UnityEngine;

[System.Serializable]
public class a_ButtonScript : MonoBehaviour
{
	public Texture2D initTexture;
	
	public Texture2D[] ButtonTexture;
	
	private bool isSelect;
	
	private Transform this_transform;
	
	private GUITexture this_guiTexture;
	
	public a_ButtonScript()
	{
		ButtonTexture = new Texture2D[2];
	}
	
	public virtual void Update()
	{
		// The tag is checked every frame, so retagging the object turns input on or off without
		// disabling it.
		if ((this_transform.tag != "Button"))
		{
			return;
		}
		if ((m_popupscript.pstate != m_popUpState.idle))
		{
			return;
		}
		TouchUpdate();
	}
	
	public virtual void MouseUpdate()
	{
		if ((Input.GetMouseButtonDown(0) 
					&& this_guiTexture.HitTest(Input.mousePosition)))
		{
			isSelect = true;
			this_guiTexture.texture = ButtonTexture[1];
		}
		if ((Input.GetMouseButtonUp(0) 
					&& isSelect))
		{
			isSelect = false;
			this_guiTexture.texture = ButtonTexture[0];
		}
	}
	
	public virtual void TouchUpdate()
	{
		int touchCount = Input.touchCount;
		if ((touchCount > 0))
		{
			Touch touch = Input.GetTouch(0);
			Vector2 touchPosition = touch.position;
			if (((touch.phase == TouchPhase.Began) 
						&& this_guiTexture.HitTest(touchPosition)))
			{
				isSelect = true;
				this_guiTexture.texture = ButtonTexture[1];
			}
			// A release anywhere restores the up texture, but only if the press began on this
			// button.
			if (((touch.phase == TouchPhase.Ended) 
						&& isSelect))
			{
				isSelect = false;
				this_guiTexture.texture = ButtonTexture[0];
			}
		}
	}
	
	public virtual void OnEnable()
	{
		this_transform = this.transform;
		this_guiTexture = this_transform.guiTexture;
		isSelect = false;
		initButton();
	}
	
	public virtual void OnDisable()
	{
		this_transform = null;
		this_guiTexture = null;
	}
	
	public virtual void initButton()
	{
		// initTexture is shown only on objects not tagged Button; otherwise, or when it is unset,
		// the up texture is used.
		if (initTexture != null)
		{
			if ((this.gameObject.tag != "Button"))
			{
				this_guiTexture.texture = initTexture;
			}
			else
			{
				this_guiTexture.texture = ButtonTexture[0];
			}
		}
		else
		{
			this_guiTexture.texture = ButtonTexture[0];
		}
	}
	
	public virtual void Main()
	{
	}
}
