/*
 * Lets the player order troops with the N key. When N is released, the mouse position is converted
 * to world space and sent through the static MoveToCoordinateBroadcast event to every subscribed
 * handler.
 */
using UnityEngine;

public class TroopCommand : MonoBehaviour
{
    public delegate void CoordinateEvent(Vector3 location);
    /// <summary>
    /// Because the event is static, a subscriber receives orders no matter which TroopCommand
    /// instance raises them.
    /// </summary>
    public static event CoordinateEvent MoveToCoordinateBroadcast;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0;

        if (Input.GetKeyUp(KeyCode.N))
        {
            Debug.Log("Sending moveto command");
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            // A static event with no subscribers is null, so invoking it without this check would
            // throw.
            if (MoveToCoordinateBroadcast != null)
            {
                Debug.Log("Broadcasting moveto command");
                MoveToCoordinateBroadcast(mousePos);
            }
        }
    }
}
