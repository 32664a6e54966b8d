/*
 * Moves this object to the mouse's world position each frame, toggles the system cursor with H,
 * and scales itself by the player's current weapon recoil.
 */
using UnityEngine;

public class Reticle : MonoBehaviour
{
    private Vector3 mouse;

    public bool showMouse = true;


    public float scaleDisplayFactor = 4; // for recoil management

    private void Start()
    {
        Cursor.visible = showMouse;
    }
    private void Update()
    {
        Follow();
        ToggleMouse();
        DebugRecoilScale();
    }
    private void Follow()
    {
        mouse = Input.mousePosition;
        mouse.z = 0;
        // The screen position, with z set to 0, is converted through the main camera, and z is
        // zeroed again so the reticle sits at world z 0.
        Vector3 target = Camera.main.ScreenToWorldPoint(mouse);
        target.z = 0;
        gameObject.transform.position = target;
    }
    private void ToggleMouse()
    {
        if (Input.GetKeyUp(KeyCode.H))
        {
            if (showMouse is true)
            {
                showMouse = false;
            }
            else if (showMouse is false)
            {
                showMouse = true;
            }
            Cursor.visible = showMouse;
        }
    }
    private void DebugRecoilScale()
    {
        float baseScale = 1;
        float currentShotRecoil = BattleMaster.playerToken.Control().actor.primaryWeapon.currentRecoil;
        // Scale is 1 plus 4 times the recoil, so four rifle shots at 0.025 give 0.1 recoil and a
        // scale of 1.4.
        float adjustedScale = baseScale + (scaleDisplayFactor * currentShotRecoil);
        gameObject.transform.localScale = new Vector3(adjustedScale, adjustedScale, adjustedScale);
    }
}
