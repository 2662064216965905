/*
 * Plays a looping story screen that cross-fades between two background GUITextures and slides a
 * text transform upward. A child button named "skip" fires the ShowStage event on a PlayMaker FSM.
 * The fade cycle runs in four steps: hold for delay, fade in over chang seconds, hold again, then
 * fade out and repeat. Buttons respond to a touch ending over their enabled GUITexture.
 */
using System;
using UnityEngine;

[Serializable]
public class storyScript : MonoBehaviour
{
    private float alpha;
    private int step = 0;
    public PlayMakerFSM behavior;
    public GUITexture[] BGTexture = new GUITexture[2];
    public float delay = 5.0f;
    public float chang = 1.5f;
    private float time;
    public Transform TxtTexture;
    /// <summary>
    /// Starts at -1 and rises by 0.5 per second until it passes -0.5, which takes about one second.
    /// </summary>
    private float posY = -1;

    /// <summary>
    /// Puts the text back at its start height so the slide replays when the screen is shown again;
    /// step, time and alpha are left as they were.
    /// </summary>
    public virtual void OnDisable()
    {
        posY = -1;
        Vector3 pos = TxtTexture.localPosition;
        pos.y = posY;
        TxtTexture.localPosition = pos;
    }

    public virtual void Update()
    {
        time += Time.deltaTime;
        if (step == 0 || step == 2)
        {
            if (time > delay)
            {
                step++;
                time = 0;
            }
        }
        else if (step == 1)
        {
            // Adding deltaTime/chang each frame gives a total change of about 1 over chang
            // seconds; with chang 1.5, alpha reaches 0.5 after 0.75 s.
            alpha += Time.deltaTime / chang;

            if (time > chang)
            {
                step++;
                time = 0;
            }
        }
        else if (step == 3)
        {
            alpha -= Time.deltaTime / chang;

            if (time > chang)
            {
                step = 0;
                time = 0;
            }
        }
        // The clamp absorbs frame overshoot past 0 or 1.
        alpha = Mathf.Clamp(alpha, 0, 1);
        Color color0 = BGTexture[0].color;
        // The first background fades out as the second fades in, so their alphas always add up to
        // 1.
        color0.a = 1 - alpha;
        BGTexture[0].color = color0;
        Color color1 = BGTexture[1].color;
        color1.a = alpha;
        BGTexture[1].color = color1;

        if (posY < -0.5f) posY += Time.deltaTime * 0.5f;
        Vector3 pos = TxtTexture.localPosition;
        pos.y = posY;
        TxtTexture.localPosition = pos;
        TouchUpdate();
    }

    public virtual void MouseUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            foreach (Transform OBJ in transform)
            {
                if (OBJ.tag == "Button")
                {
                    if (OBJ.guiTexture.enabled == true)
                    {
                        if (OBJ.guiTexture.HitTest(Input.mousePosition))
                        {
                            ClickButton(OBJ);
                        }
                    }
                }
            }
        }
    }

    public virtual void TouchUpdate()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 Touchpos = touch.position;
            // Buttons fire on release, not on press.
            if (touch.phase == TouchPhase.Ended)
            {
                // Only direct children tagged "Button" whose GUITexture is enabled are hit-tested.
                foreach (Transform OBJ in transform)
                {
                    if (OBJ.tag == "Button")
                    {
                        if (OBJ.guiTexture.enabled == true)
                        {
                            if (OBJ.guiTexture.HitTest(Touchpos))
                            {
                                ClickButton(OBJ);
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void ClickButton(Transform OBJ)
    {
        string tagname = OBJ.name;

        // Buttons are matched by object name, and only "skip" has an action.
        switch (tagname)
        {
            case "skip":
                AudioScript.ClickPlay();
                behavior.Fsm.Event("ShowStage");
                break;
        }
    }

    public virtual void Main()
    {
    }
}
