using System;

[Serializable]
public class Weapon
{
    public enum FireType
    {
        single,
        burst,
        beam,
        semi,
        indirect
    }

    public string weaponName = "blank";
    public FireType fireMode;
    public ushort shotsPerBurst;
    public short damage;
    public short armorPen;
    /// <summary>
    /// Seconds between shots.
    /// </summary>
    public float fireRate;
    public short magazineCap;
    public short magazineRounds;
    public short reserveRounds;
    public float magazineReloadDelay;
    public float accuracy;
    public float recoilPerShot;
    public float recoilRecoveryRate;
    public float currentRecoil;
    public float range;
    public float velocity;
    public string bulletReference;
    public bool isReloading;

    /// <summary>
    /// Every field is a value or a string, so the copy shares nothing with the origin.
    /// </summary>
    public Weapon Clone()
    {
        return (Weapon)MemberwiseClone();
    }
}
