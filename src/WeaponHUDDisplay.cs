/*
 * Refreshes the weapon HUD every frame from the player token's primary weapon: its name, reserve
 * rounds and a magazine readout. The token is read from BattleMaster each time the panel is
 * enabled, so BattleMaster.playerToken must be set first.
 */
using UnityEngine;
using TMPro;

public class WeaponHUDDisplay : MonoBehaviour
{
    public TextMeshProUGUI weaponLabel;
    public TextMeshProUGUI ammoCount;
    public TextMeshProUGUI reserveReadout;
    public GameObject playerToken;

    void OnEnable()
    {
        playerToken = BattleMaster.playerToken;
    }

    // Update is called once per frame
    void Update()
    {
        //1st line
        weaponLabel.text = playerToken.Control().actor.primaryWeapon.weaponName;

        //2nd line
        reserveReadout.text = playerToken.Control().actor.primaryWeapon.reserveRounds.ToString();
        ReloadingCheck();
    }

    void ReloadingCheck()
    {//Compose the readout string, and then paste it in the box
        string magRead = playerToken.Control().actor.primaryWeapon.magazineRounds.ToString();
        string magCapRead = playerToken.Control().actor.primaryWeapon.magazineCap.ToString();
        string format = "[ {0} of {1} ]";
        // For 12 rounds in a 30-round magazine, this gives "[ 12 of 30 ]".
        string record = string.Format(format, magRead, magCapRead);
        // While the weapon is reloading, "--Reload--" replaces the magazine count, even though the
        // count string has already been built.
        if (playerToken.Control().actor.primaryWeapon.isReloading == true)
        {
            ammoCount.text = "--Reload--";
        }
        else
        {
            ammoCount.text = record;
        }
    }
}
