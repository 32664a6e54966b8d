using UnityEngine;

[System.Serializable]
public class CombatFaction
{
    public bool isPlayer;

    public string name = "FactionName";

    public CombatFaction() {}
    public CombatFaction(Faction campaignFaction)
    {
    }
    /// <summary>
    /// Always returns false for any faction.
    /// </summary>
    public static bool PlayerFriendly(CombatFaction testedFaction)
    {
        return false;
    }
}
