using System;
using UnityEngine;

/// <summary>
/// One part of a puzzle: its picture, and its place and size on the table.
/// </summary>
[Serializable]
public class puzzlePart
{
    public Sprite partImage;
    public float x;
    public float y;
    public float width;
    public float height;
}
