/*
 * Holds one combatant's stats: weapons, armor, two-slot hp and movement values, along with damage
 * intake and weapon cycling. Damage goes from GetHit to CalcDamage, which hands it to the armor
 * when one is fitted, and then lowers hp[0]. Initialize sets primaryWeapon from the first list
 * entry, so it must run before that weapon is read.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CombatEntity
{
    public enum EntityArchetype
    {
        Infantry,
        Vehicle,
        Equipment,
        CoverObject,
        VehicleInteractPoint
    }
    public EntityArchetype archetype;

    public string name = "debug";
    public string factionOwnerName;

    /// <summary>
    /// Index into secondaryWeapons of the current primaryWeapon; CycleWeapons advances it and wraps
    /// from the last index back to 0.
    /// </summary>
    public ushort weaponSlot;
    // primary weapon is the one being fired or reloaded
    public Weapon primaryWeapon;
    public List<Weapon> secondaryWeapons = new List<Weapon>();

    public Armor armor;

    /// <summary>
    /// hp[0] is the value damage lowers and the death check reads; the index sets hp[1] and copies
    /// it into hp[0].
    /// </summary>
    public short[] hp = new short[2] { 10, 10 };

    public float baseSpeed = 3;
    public float speedModifier = 0;

    public bool sprinting;
    public bool embarked;
    public VehicleMono vehicleStuff;

    public void GetHit(Weapon gun, CombatEntity shooter)
    {
        float damage = CalcDamage(gun.damage);
        // The cast truncates toward zero, so 2.9 damage removes 2 hp.
        hp[0] -= (short)damage;
    }
    private float CalcDamage(short damageIn)
    {
        if (armor != null)
        {
            return armor.TakeDamage(damageIn);
        }
        return damageIn;
    }
    public void Initialize()
    {
        primaryWeapon = secondaryWeapons[0];
    }
    /// <summary>
    /// A copy with its own hp, armor and weapons, so wear on one battlefield object never reaches
    /// the index entry it was copied from.
    /// </summary>
    public CombatEntity Clone()
    {
        CombatEntity copy = (CombatEntity)MemberwiseClone();
        copy.hp = (short[])hp.Clone();
        copy.armor = armor?.Clone();
        copy.primaryWeapon = primaryWeapon?.Clone();
        copy.secondaryWeapons = secondaryWeapons?.ConvertAll(gun => gun.Clone());
        return copy;
    }
    public void CycleWeapons()
    {
        Debug.Log("CombatEntity: cycle weapon called");
        if (secondaryWeapons is not null)
        {
            if (weaponSlot == secondaryWeapons.Count - 1)
            {
                weaponSlot = 0;
                primaryWeapon = secondaryWeapons[weaponSlot];
                Debug.Log("Weapon is now" + primaryWeapon.weaponName);
            }
            else
            {
                weaponSlot++;
                primaryWeapon = secondaryWeapons[weaponSlot];
                Debug.Log("Weapon is now" + primaryWeapon.weaponName);
            }
        }
    }

}
