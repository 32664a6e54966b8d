/*
 * Cover trigger: an entering collider sets its parent's MonoControl coverObject to hostObject and
 * leaving clears it, so colliders must be children of a MonoControl object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Cover : MonoBehaviour
{
    public GameObject hostObject;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Entered cover box");
        collision.gameObject.transform.parent.gameObject.Control().coverObject = hostObject;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("Exited cover box");
        collision.gameObject.transform.parent.gameObject.Control().coverObject = null;
    }
}
