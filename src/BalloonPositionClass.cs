/*
 * Serializable x and y float pair stored as the saved balloon position.
 */
using System;
using UnityEngine;

[Serializable]
public class BalloonPositionClass
{
    public float xPosition;
    public float yPosition;

    public BalloonPositionClass(float x, float y)
    {
        xPosition = x;
        yPosition = y;
    }
}
