/*
 * Shared tuning values and helpers that turn a 2D object toward a point or move it along its own
 * axes at the standard speed.
 */
using UnityEngine;

public class Rules : MonoBehaviour
{
    public static float standardMoveSpeed = 5f;
    public static float standardProjectSpeed = 10f;
    public static float rotationAdjust = -90f;

    public static void RotateTo(GameObject rotatee, Vector3 lookHere)
    {
        Vector3 startPoint = rotatee.transform.position;
        float ang = Mathf.Atan2(lookHere.y - startPoint.y, lookHere.x - startPoint.x) * Mathf.Rad2Deg;
        // Atan2 measures from the x axis; the -90 adjust makes local up face the point, e.g. a
        // point to the right gives 0 - 90 = -90 degrees.
        ang += rotationAdjust;
        rotatee.transform.rotation = Quaternion.Euler(new Vector3(0, 0, ang));
    }

    public static void ScootForwardBackward(GameObject scooter, int direction)
    {
        // direction 1 moves along local up and -1 back, at 5 units per second.
        scooter.transform.Translate(new Vector3(0, direction * standardMoveSpeed * Time.deltaTime, 0));
    }

    public static void SlideLeftRight(GameObject scooter, int direction)
    {
        scooter.transform.Translate(new Vector3(direction * standardMoveSpeed * Time.deltaTime, 0, 0));
    }
}
