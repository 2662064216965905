/*
 * Serializable edge values that RotationInputControl compares against touch positions as screen
 * fractions.
 */
using System;

[Serializable]
public class deadZone
{
    public float left;
    public float right;
    public float top;
    public float botton;
}
