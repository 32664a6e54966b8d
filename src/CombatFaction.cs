/*
 * Combat-side faction record: a display name copied from a campaign Faction and a flag marking the
 * player's side, read by PlayerFriendly.
 */
using UnityEngine;

[System.Serializable]
public class CombatFaction
{
    public bool isPlayer;

    public string name = "FactionName";

    public CombatFaction() {}
    public CombatFaction(Faction campaignFaction)
    {
        name = campaignFaction.name;
    }
    /// <summary>
    /// True for the player's own faction.
    /// </summary>
    public static bool PlayerFriendly(CombatFaction testedFaction)
    {
        return testedFaction.isPlayer;
    }
}
