using UnityEngine;

/// <summary>
/// A touch pad on a GUITexture. It latches the first finger that begins on it and follows only
/// that finger until it is lifted.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {
	
	[HideInInspector]
	public Vector2 position;		// -1..1 on each axis, from the pad's centre
	[HideInInspector]
	public int tapCount;
	[HideInInspector]
	public bool isPress;
	
	private GUITexture gui;
	private Boundary guiBoundary = new Boundary();	// pixelInset corners, relative to the transform
	private int lastFingerId = -1;
	private bool weaponChange = false;
	
	public virtual void Awake()
	{
		init();
	}
	
	/// <summary>
	/// Reads the pad's rectangle; called again by a_subGUIScript after it rescales the pixelInset.
	/// </summary>
	public virtual void init()
	{
		Rect inset	= getGui().pixelInset;
		guiBoundary.min	= new Vector2(inset.x, inset.y);
		guiBoundary.max	= new Vector2(inset.x + inset.width, inset.y + inset.height);
	}
	
	public virtual GUITexture getGui()
	{
		if(gui == null)	gui = GetComponent<GUITexture>();
		return gui;
	}
	
	public virtual bool getisTouch(){	return isPress;	}
	
	public virtual bool getweaponChange(){	return weaponChange;	}
	
	public virtual void Disable()
	{
		ResetJoystick();
		enabled	= false;
	}
	
	// An inactive pad sees no lifted finger, so it lets go when switched off.
	public virtual void OnDisable()
	{
		ResetJoystick();
	}
	
	public virtual void ResetJoystick()
	{
		lastFingerId	= -1;
		position		= Vector2.zero;
		tapCount		= 0;
		isPress			= false;
	}
	
	public virtual void Update()
	{
		foreach(Touch touch in Input.touches)
		{
			if(lastFingerId == -1 && touch.phase == TouchPhase.Began && getGui().HitTest(touch.position))
			{
				lastFingerId	= touch.fingerId;
				isPress			= true;
				weaponChange	= !weaponChange;
			}
			
			if(touch.fingerId != lastFingerId)	continue;
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				ResetJoystick();
			}
			else
			{
				tapCount	= touch.tapCount;
				
				// Offset from the pad's centre in screen pixels, over half the pad's size.
				Vector2 center	= new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height)
								+ (guiBoundary.min + guiBoundary.max) * 0.5f;
				Vector2 half	= (guiBoundary.max - guiBoundary.min) * 0.5f;
				position.x	= Mathf.Clamp((touch.position.x - center.x) / half.x, -1, 1);
				position.y	= Mathf.Clamp((touch.position.y - center.y) / half.y, -1, 1);
			}
		}
	}
}
