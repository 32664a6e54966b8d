/*
 * Campaign faction data: name, leader, heroes, armies, and four three-slot integer counters that
 * start at zero.
 */
using System.Collections.Generic;

[System.Serializable]
public class Faction
{
    public  string name;
    public NamedCharacter factionLeader;
    public List<NamedCharacter> factionHeroes;

    public List<CampaignParty> armies = new List<CampaignParty>();

    public int[] reserves = new int[3];
    public int[] civilians = new int[3];
    public int[] military = new int[3];
    public int[] wounded = new int[3];
}
