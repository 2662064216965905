/*
 * Turns finger drags into a per-frame delta, deltaPos, for other code to read as rotation input.
 * Touches on any joystick button or inside the first dead zone are ignored. Began, Stationary and
 * Ended touches reset the delta to zero. With no touches at all, the delta is zeroed and an idle
 * timer runs; after 60 seconds of play without touch, it pauses the game. When several touches
 * qualify in one frame, the last one in Input.touches decides deltaPos.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationInputControl : MonoBehaviour
{
    public Vector2 deltaPos;
    public deadZone[] deadZoneArr;
    public Joystick[] Joysticks;
    public BtnChangeSc btnchange;
    private GUITexture[] Gui;

    private Touch _touch;
    private float screenWidth;
    private float screenHeight;
    private float noneTouchTime;

    public _TopScript TopS;
    private int count;
    private Vector2 selectPos;

    public virtual void Start()
    {
        if (TopS == null)
        {
            TopS = GameObject.Find("_controll").GetComponent<_TopScript>();
        }

        {
            // Moves this object's x and y to zero at start, leaving z unchanged.
            float posX = 0;
            Vector3 position = transform.position;
            position.x = posX;
            transform.position = position;
        }
        {
            float posY = 0;
            Vector3 position = transform.position;
            position.y = posY;
            transform.position = position;
        }
        // Screen size is read once here, and checkNoneTouchBtn normalizes touch positions against
        // these values.
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        deltaPos = Vector2.zero;
    }

    public virtual void ResetInputControler()
    {
        deltaPos = Vector2.zero;
        if (TopS.pState == PlayState.play) noneTouchTime += Time.deltaTime;
        // The timer sums deltaTime, so this is 60 seconds without any touch; pausing resets it so
        // the count starts over.
        if (noneTouchTime > 60)
        {
            TopS.SetState(PlayState.pause);
            noneTouchTime = 0;
        }
    }

    public virtual void Update()
    {
        if (TopS.pState != PlayState.play) return;

        int i;
        // Built on the first play frame from each joystick's getGui, so Gui[i] lines up with
        // Joysticks[i].
        if (Gui == null)
        {
            Gui = new GUITexture[Joysticks.Length];
            for (i = 0; i < Joysticks.Length; i++)
            {
                Gui[i] = Joysticks[i].getGui();
            }
        }

        count = Input.touchCount;

        if (count == 0)
        {
            ResetInputControler();
        }
        else
        {
            // Any touch, even one on a button, restarts the idle timer.
            noneTouchTime = 0;

            foreach (Touch t in Input.touches)
            {
                if (checkNoneTouchBtn(t))
                {
                    // Canceled touches match no case and leave deltaPos as it was.
                    switch (t.phase)
                    {
                        case TouchPhase.Began:
                            deltaPos = Vector2.zero;
                            break;

                        case TouchPhase.Stationary:
                            deltaPos = Vector2.zero;
                            break;

                        case TouchPhase.Moved:
                            _touch = t;
                            // Pixel movement since the previous frame.
                            deltaPos = t.deltaPosition;
                            break;

                        case TouchPhase.Ended:
                            deltaPos = Vector2.zero;
                            break;
                    }
                }
            }
        }
    }

    public virtual bool checkNoneTouchBtn(Touch pTouch)
    {
        bool result = true;
        for (int i = 0; i < Joysticks.Length; i++)
        {
            // A hit on any joystick's GUITexture excludes the touch.
            if (Gui[i].HitTest(pTouch.position))
            {
                result = false;
            }
        }

        // Converts to 0–1 screen fractions, e.g. a touch at (480, 160) on a 960×640 screen gives
        // (0.5, 0.25).
        selectPos.x = pTouch.position.x / screenWidth;
        selectPos.y = pTouch.position.y / screenHeight;

        // Only deadZoneArr[0] is checked, with strict bounds, so the array needs at least one
        // entry and touches exactly on an edge still count.
        if ((selectPos.x > deadZoneArr[0].left && selectPos.x < deadZoneArr[0].right)
            && (selectPos.y > deadZoneArr[0].botton && selectPos.y < deadZoneArr[0].top))
        {
            result = false;
        }

        return result;
    }

    public virtual void Main()
    {
    }
}
