/*
 * Sets shared screen scale factors against an 800 by 480 design size, fits the orthographic camera
 * to the screen's aspect ratio, and scales the stage objects to match. The factors are static, so
 * other scripts can read them, and they are recomputed only when the screen size changes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class a_camera : MonoBehaviour
{
	public static Vector2 ScreenWH;
	
	public static float cthisX;
	
	public static float cthisY;
	
	public GameObject[] main_stage;
	
	private Vector3 mainBG_Size;
	
	public Texture2D txt;
	
	public a_camera()
	{
	}
	
	public virtual void Awake()
	{
		Vector2 designSize;
		if (((new Vector2((float)Screen.width, (float)Screen.height)) != ScreenWH))
		{
			ScreenWH = new Vector2((float)Screen.width, (float)Screen.height);
			designSize = new Vector2(800f, 480f);
			cthisX = (ScreenWH.x / designSize.x);
			cthisY = (ScreenWH.y / designSize.y);
		}
		if ((main_stage.Length > 0))
		{
			// The camera size is height over width times 17; at 800 by 480 it is 10.2, so stages
			// get 1.02 times the first stage's scale.
			camera.orthographicSize = (((ScreenWH.y / ScreenWH.x) * 17f));
			mainBG_Size = main_stage[0].transform.localScale;
			{
				int index = 0;
				GameObject[] stages = main_stage;
				int count = stages.Length;
				while ((index < count))
				{
					if ((stages[index] != null))
					{
						// Every stage is scaled from the first stage's scale, not its own.
						stages[index].transform.localScale = ((mainBG_Size * camera.orthographicSize) * 0.1f);
					}
					index++;
				}
			}
		}
	}
	
	public virtual void OnDisable()
	{
		if ((main_stage != null && main_stage.Length > 0))
		{
			{
				int index = 0;
				GameObject[] stages = main_stage;
				int count = stages.Length;
				while ((index < count))
				{
					if ((stages[index] != null))
					{
						stages[index] = null;
					}
					index++;
				}
			}
			main_stage = null;
		}
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void OnGUI()
	{
		if (Application.isLoadingLevel)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txt);
		}
	}
	
	public virtual void Main()
	{
	}
}
