/*
 * Draws one beam shot: ManageBeam raycasts from a child of the shooter along its sprite's up for
 * the weapon's range, and lines to the hit point or, for the player on a miss, out to full range,
 * then enables the line.
 */
using UnityEngine;

public class BeamWeapon : MonoBehaviour
{
    public LineRenderer beam;
    float remainingRange;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ManageBeam(Weapon originWeapon, GameObject shooter)
    {
        RaycastHit2D thisHit = FireBeam(originWeapon, shooter);

        if (thisHit)
        {
            Debug.LogWarning("hit: " + thisHit.collider.name);
            beam.SetPosition(0, shooter.transform.position);
            beam.SetPosition(1, thisHit.point);
            remainingRange -= Vector2.Distance(shooter.transform.position, thisHit.transform.position);
        }
        else if (shooter == BattleMaster.playerToken)
        {
            Vector3 mouseCheck = Input.mousePosition;
            mouseCheck.z = 0f;
            Vector3 hitSpot = Camera.main.ScreenToWorldPoint(mouseCheck);
            hitSpot.z = 0f;
            beam.SetPosition(0, shooter.transform.position);
            beam.SetPosition(1, shooter.transform.position + shooter.Control().sprite.transform.up * originWeapon.range);
        }

        beam.enabled = true;
    }

    private RaycastHit2D FireBeam(Weapon originWeapon, GameObject shooter)
    {
        // Origin is the second child of the shooter's first child; direction is the sprite's up.
        return Physics2D.Raycast(shooter.transform.GetChild(0).transform.GetChild(1).transform.position, shooter.Control().sprite.transform.up, originWeapon.range);
    }
}
