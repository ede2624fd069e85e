/*
 * Payload structs and matching handler delegates for controller clicks, gaze distance and pointer
 * hits; every handler takes the sender and its struct, which is passed by value.
 */
using UnityEngine;
using Valve.VR;

public struct ClickedEventArgs
{
    public uint controllerIndex;
    public uint flags;
    public float padX, padY;
}
public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);

public struct GazeEventArgs
{
    public float distance;
}
public delegate void GazeEventHandler(object sender, GazeEventArgs e);

public struct PointerEventArgs
{
    public uint controllerIndex;
    public uint flags;
    public float distance;
    public Transform target;
}
public delegate void PointerEventHandler(object sender, PointerEventArgs e);
