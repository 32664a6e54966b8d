/*
 * Serializable armor that absorbs hits while it has durability and can be repaired up to a cap;
 * durability[0] is the current value and durability[1] the cap.
 */
using System;
using UnityEngine;

[Serializable]
public class Armor
{
    public enum WeightClass
    {
        heavy,
        medium,
        light
    };

    public WeightClass armorClass = WeightClass.light;
    public string name = "blank";
    public float[] durability = new float[2];
    public float reduction;
    public float penalty;

    private static bool debugging = false;

     public Armor()
    {

    }

    /// <summary>
    /// Copies values into this instance's own durability array, so a clone never shares durability
    /// with its source.
    /// </summary>
    public Armor(Armor originIn)
    {
        armorClass = originIn.armorClass;
        name = originIn.name;
        durability[0] = originIn.durability[0];
        durability[1] = originIn.durability[1];
        reduction = originIn.reduction;
        penalty = originIn.penalty;
    }

    public Armor Clone()
    {
        return new Armor(this);
    }

    public float TakeDamage(float damageIn)
    {
        if (debugging)
        {
            Debug.Log("Taking unmitigated damage: " + damageIn);
        }
        // Any durability left absorbs the whole hit after flat reduction: durability 10, reduction
        // 2 and damage 5 leave durability 7 and return 0. At zero or below, the full damage is
        // returned.
        if (durability[0] > 0)
        {
            damageIn -= reduction;
            if (debugging)
            {
                Debug.Log("Armor reducing damage: " + damageIn);
            }
            if (damageIn > 0)
            {
                if (debugging)
                {
                    Debug.Log("Armor taking damage: " + damageIn);
                }
                durability[0] -= damageIn;
                damageIn = 0;
            }
            if (damageIn < 0)
            {
                damageIn = 0;
            }
        }
        return damageIn;
    }

    public float RepairDamage(float fixIn)
    {
        if (durability[0] < durability[1])
        {
            durability[0] += fixIn;
        }
        if (durability[0] > durability[1])
        {
            durability[0] = durability[1];
        }
        // Returns the amount asked for, even when the clamp used less of it.
        return fixIn;
    }
}
