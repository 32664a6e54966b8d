/*
 * Holds the state of a tactical battle: whether the player has been defeated and how many kills
 * have been made.
 */
using UnityEngine;

public class TactObjective
{
    public bool playerDefeated = false;
    public ushort kills = 0;
}
