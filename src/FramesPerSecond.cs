/*
 * Shows a frames-per-second figure in this object's GUIText, averaging the per-frame rate over
 * each updateInterval seconds and printing it with two decimals.
 */
using System;
using UnityEngine;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;
    private int frames;

    private float timeleft;

    public virtual void Start()
    {
        if (!((bool) guiText))
        {
            print("FramesPerSecond needs a GUIText component!");
            // Disables the component so Update never runs without a GUIText to write to.
            enabled = false;
        }
        else
        {
            timeleft = updateInterval;
        }
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale/deltaTime; at timeScale 1 and 0.02 s frames that is 50, and
        // after 25 frames over 0.5 s the average shown is 50.00.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        if (timeleft <= 0)
        {
            guiText.text = string.Empty + (accum/frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }

    public virtual void Main()
    {
    }
}
