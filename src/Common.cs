/*
 * Shared static helpers: an event that other code subscribes to for camera anchor requests, fired
 * only when it has subscribers, and integer dice rolls over Unity's random generator.
 */
using UnityEngine;
using System;

public delegate void Basic();

public static class Common
{
    public static event Basic CameraAnchorRequest;

    public static void FireCameraAnchorFlare()
    {
        if (CameraAnchorRequest != null)
        {
            Debug.Log("Camera anchor request flare fired");
            CameraAnchorRequest();
        }
    }

    public static short Roll(short min, short max)
    {
        return (short)UnityEngine.Random.Range(min, max);
    }
    // overloads
    public static ushort Roll(ushort max)
    {
        // Integer Random.Range excludes max, so Roll(4) gives 0 to 3.
        return (ushort)UnityEngine.Random.Range(0, (short)max);
    }
    public static ushort RollTen()
    {
        return (ushort)UnityEngine.Random.Range(1, 10);
    }

}
