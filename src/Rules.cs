using UnityEngine;

/// <summary>
/// Shared tuning values used by movement and aiming code.
/// </summary>
public class Rules : MonoBehaviour
{
    public static float standardMoveSpeed = 5f;
    public static float standardProjectSpeed = 10f;
    /// <summary>
    /// Added to Atan2 angles so a sprite's local up axis, rather than its right axis, faces the
    /// target.
    /// </summary>
    public static float rotationAdjust = -90f;

    public static void RotateTo(GameObject rotatee, Vector3 lookHere)
    {

    }

    public static void ScootForwardBackward(GameObject scooter, int direction)
    {

    }

    public static void SlideLeftRight(GameObject scooter, int direction)
    {

    }
}
