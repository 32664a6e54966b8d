/*
 * Serializable campaign state: the player's character, faction and party, the active star system
 * and all factions, plus a static shared instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CampaignMaster
{
    public NamedCharacter playerCharacter = new NamedCharacter();   

    public Faction playerFaction = new Faction();
    public CampaignParty playerParty = new CampaignParty();

    public SolarSystem activeSystem = new SolarSystem();
    public List<Faction> factionsList = new List<Faction>();

    public static CampaignMaster staticCampaignMaster = new CampaignMaster();
}
