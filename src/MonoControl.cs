/*
 * Per-object component that pairs a scene object with its CombatEntity and with the interact,
 * carry and cover objects set by trigger scripts. Start marks vehicle interact points and may
 * create a map party. Update records the first child's rotation for infantry and checks for death
 * each frame.
 */
using UnityEngine;

public class MonoControl : MonoBehaviour
{
    public GameObject sprite; //decal
    public CombatEntity actor = new CombatEntity();

    public GameObject interactObject;
    public GameObject carriedObject;
    public GameObject coverObject; // this is where player governor gets object

    public Quaternion independentRotate;

    public CampaignParty campaignParty;
    public Address worldLoc;

    public void Initialize()
    {
        // An attached VehicleMono marks the entity as a vehicle interact point unless vehicleStuff
        // already holds one that still exists.
        if ((actor.vehicleStuff == null) && (gameObject.GetComponent<VehicleMono>() != null))
        {
            actor.vehicleStuff = gameObject.GetComponent<VehicleMono>();
            actor.archetype = CombatEntity.EntityArchetype.VehicleInteractPoint;
        }
    }

    private void Start()
    {
        Initialize();
        DebugInitMapParty();
    }

    private void Update()
    {
        if (actor.archetype == CombatEntity.EntityArchetype.Infantry)
        {
            independentRotate = gameObject.transform.GetChild(0).rotation;
        }
        // death checker
        DebugCheckDead();
    }


    private void DebugCheckDead()
    {
        // At zero hp or below, the player is deactivated and flags defeat on the first objective,
        // while any other object is destroyed and counted as a kill.
        if (actor.hp[0] <= 0)
        {
            if (gameObject.name == "Player")
            {
                BattleMaster.staticBattleMaster.objectives[0].playerDefeated = true;
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so this call still runs.
                DebugKillCount();
            }
        }
    }

    private void DebugKillCount()
    {
        BattleMaster.staticBattleMaster.objectives[0].kills++;

    }

    private void DebugInitMapParty()
    {
        // A new CampaignParty is made only at the planet scale or when the scope holds the enum's
        // zero value.
        if (Master.staticMaster.currentScope is Master.GameScale.planet || (Master.staticMaster.currentScope is 0))
        {
            campaignParty = new CampaignParty();
            Debug.Log("Map Party object created");
        }
    }
}
