/*
 * Subclass whose own name and armor fields hide the inherited CombatEntity ones.
 */
using UnityEngine;

public class Infantry : CombatEntity
{
    public string name;
    public Armor armor;

}
