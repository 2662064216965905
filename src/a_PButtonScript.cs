/*
 * Works as a button on a 3D object: the first touch is raycast from the main camera. When the ray
 * hits this transform, the material switches to ButtonTexture[1] until the touch ends. When isUse
 * is false, the optional ButtonTexture[2] is shown and input is ignored.
 */
using System;
using UnityEngine;

[System.Serializable]
public class a_PButtonScript : MonoBehaviour
{
	public Texture2D[] ButtonTexture;
	
	public bool isUse;
	
	private bool isSelect;
	
	private Transform this_transform;
	
	private RaycastHit hit;
	
	public a_PButtonScript()
	{
		isUse = true;
	}
	
	public virtual void OnEnable()
	{
		this_transform = this.transform;
	}
	
	public virtual void OnDisable()
	{
		this_transform = null;
	}
	
	public virtual void Update()
	{
		if (isUse == false)
		{
			// Casting a Unity object to bool tests that it exists, so without a third texture the
			// material is left unchanged.
			if (((ButtonTexture.Length >= 3) 
						&& ((bool)ButtonTexture[2])))
			{
				this_transform.renderer.material.mainTexture = ButtonTexture[2];
			}
		}
		else
		{
			// While the button is usable and not pressed, the up texture is reapplied each frame
			// if a disabled texture exists; this undoes the disabled look once isUse turns true.
			if (((ButtonTexture.Length >= 3) 
						&& ((bool)ButtonTexture[2]) 
						&& isSelect == false))
			{
				this_transform.renderer.material.mainTexture = ButtonTexture[0];
			}
			TouchUpdate();
		}
	}
	
	public virtual void MouseUpdate()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if ((Physics.Raycast(ray, out hit) 
						&& (hit.transform == this_transform)))
			{
				isSelect = true;
				this_transform.renderer.material.mainTexture = ButtonTexture[1];
			}
		}
		if ((Input.GetMouseButtonUp(0) 
					&& isSelect))
		{
			isSelect = false;
			this_transform.renderer.material.mainTexture = ButtonTexture[0];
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
				Ray ray = Camera.main.ScreenPointToRay(touchPosition);
				if ((Physics.Raycast(ray, out hit) 
							&& (hit.transform == this_transform)))
				{
					isSelect = true;
					this_transform.renderer.material.mainTexture = ButtonTexture[1];
				}
			}
			if (((touch.phase == TouchPhase.Ended) 
						&& isSelect))
			{
				isSelect = false;
				this_transform.renderer.material.mainTexture = ButtonTexture[0];
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
