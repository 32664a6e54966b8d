/*
 * Keeps one persistent scene switcher that moves between the planet map and combat scenes and sets
 * Master's scale to match each load. Before combat loads, the position of the object named Player
 * is saved in the static playerPosition. Backquote toggles scenes directly, while RequestLoad maps
 * a scene name to its scale first. StartFight stores the combatants, and EndFight later clears up
 * the map side from that same list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugSceneHandler : MonoBehaviour
{
    public static DebugSceneHandler handler;
    public static List<GameObject> fightBelligerents = new List<GameObject>();

    public static Vector3 playerPosition = new Vector3(16, 16, -0.01f);

    void Awake()
    {
        // The first instance stays; any later one deletes itself.

        if (handler == null)
        {
            handler = this;
            // Persisting the object keeps this Update, and its backquote toggle, alive across
            // scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    

    public static DebugSceneHandler Instance { get { return handler; } }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            if (Master.GetScale() == Master.GameScale.planet)
            {
                // The position is read before LoadScene, while the Player object is still in the
                // current scene.
                PsuedoSerialize();
                SceneManager.LoadScene("CombatScene");
                Master.SetScale(Master.GameScale.combat);
            }
            else if (Master.GetScale() != Master.GameScale.planet)
            {
                SceneManager.LoadScene("PlanetMap");
                Master.SetScale(Master.GameScale.planet);
            }
        }
    }

    public static void RequestLoad(string sceneName)
    {

        if (sceneName == "PlanetMap")
        {
            Master.SetScale(Master.GameScale.planet);
        }
        else if (sceneName == "CombatScene")
        {
            PsuedoSerialize();
            Master.SetScale(Master.GameScale.combat);
        }
        else if (sceneName == "SpaceScene")
        {
            Master.SetScale(Master.GameScale.space);
        }
        else Debug.LogError("SceneHandler::Request load: No such scene! " + sceneName);

        SceneManager.LoadScene(sceneName); // stealth unload occurs
    }

    private static void PsuedoSerialize()
    {
        GameObject playerObject = GameObject.Find("Player");
        playerPosition = new Vector3(playerObject.transform.position.x, playerObject.transform.position.y, playerObject.transform.position.z);
    }

    // combat results logic
    private void StartFight(List<GameObject> combatants)
    {
        new CombatFaction();
        fightBelligerents = combatants;
    }

    /// <summary>Combat winding down. Remove remaining combatants from world.</summary>
    private void EndFight(short condition)
    {
        // condition: 1=victory 2=defeat
        if (condition == 1) // victory
        {
            foreach (GameObject combatant in fightBelligerents)
            {
                if (combatant.Control().campaignParty.partyLeader != CampaignMaster.staticCampaignMaster.playerCharacter)
                {
                    // Every combatant whose party leader is not the player character is removed,
                    // leaving only the player's side.
                    Destroy(combatant);
                }
            }
        }
        // defeat
        else if (condition == 2)
        {
            foreach (GameObject combatant in fightBelligerents)
            {
                if (combatant.Control().campaignParty.partyLeader == CampaignMaster.staticCampaignMaster.playerCharacter)
                {
                    // On defeat the player's party stays on the map, but its collider is turned
                    // off for two seconds so the MapBumpScript trigger does not load combat again
                    // at once.
                    combatant.GetComponent<MapBumpScript>().DisableCollider();
                }
            }
        }
    }
}
