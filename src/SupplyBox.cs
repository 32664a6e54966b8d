/*
 * A crate the player can use or carry. TryUse refills ammunition while uses remain. SetFunctional
 * switches the crate between a free physics object and a carried one, toggling its sensor,
 * collider, physics and mayCarry together.
 */
using UnityEngine;

public class SupplyBox : MonoBehaviour
{
    private string category = "ammo";
    public bool mayCarry = true;
    public GameObject sensor;
    /// <summary>
    /// Ten uses to start; each ammo use takes one, and once this reaches zero TryUse does nothing.
    /// </summary>
    short uses = 10;

    private void Use(GameObject user)
    {//What it does
        if(category == "ammo")
        {//Fill up ammo
            CombatEntity usingEntity = user.Control().actor;
            Weapon primaryGun = usingEntity.primaryWeapon;

            // Reserve is set to four magazines rather than added to: a magazine cap of 30 gives
            // exactly 120 reserve rounds, whatever was there before.
            primaryGun.reserveRounds = (short)(primaryGun.magazineCap * 4);
            foreach (Weapon secondaryGun in usingEntity.secondaryWeapons)
            {
                secondaryGun.reserveRounds = (short)(secondaryGun.magazineCap * 4);
            }
            // Only the ammo branch uses up a charge.
            uses--;
        }
    }

    public void TryUse(GameObject user)
    {//Use, if applicable.
        if(uses > 0)
        {
            Use(user);
        }
    }

    public void SetFunctional(bool yayNay)
    {
        BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
        Rigidbody2D rButt = gameObject.GetComponent<Rigidbody2D>();
        if (yayNay == false)
        {
            sensor.SetActive(false);
            collider.enabled = false;
            // Kinematic while carried, so physics forces do not pull the crate away from the
            // anchor it is parented to.
            rButt.isKinematic = true;
            mayCarry = yayNay;
        }
        else
        {
            sensor.SetActive(true);
            collider.enabled = true;
            rButt.isKinematic = false;
            mayCarry = yayNay;
        }
    }

    public void DoNothing()
    {

    }
}
