/*
 * Serializable party data: name, leader, location, roster and planet index; Roster holds a troop
 * count.
 */
using System;
using UnityEngine;

[Serializable]
public class CampaignParty
{
    public string partyName;
    public NamedCharacter partyLeader;
    public Address location;
    public Roster squads;
    public ushort planetIndex;
}

[Serializable]
public class Roster
{
    short troopCount;
}
