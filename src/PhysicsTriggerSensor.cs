using UnityEngine;

public class PhysicsTriggerSensor : MonoBehaviour
{
    public GameObject host;

    // An object enters the trigger zone
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The interact object is set on the parent of the entering collider, which must carry
        // MonoControl.
        collision.gameObject.transform.parent.gameObject.Control().interactObject = host.gameObject;
    }

    // An object exits the trigger zone
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Exiting clears the slot even if another sensor still overlaps.
        collision.gameObject.transform.parent.gameObject.Control().interactObject = null;
    }
}
