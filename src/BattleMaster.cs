/*
 * Runs a combat scene: Awake keeps a single static instance, and Start sets up factions and an
 * objective, spawns a test vehicle and cover wall, then builds the player's hero and shows the
 * combat UI. FixedUpdate checks the first objective and asks for the planet map scene once the
 * battle is won or lost. The static BuildBullet and BuildBeam spawn rounds and beams from a weapon
 * and its shooter, reading prefab lists on the static instance, so a BattleMaster must have woken
 * first. Other code reaches the hero through the static playerToken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleMaster : MonoBehaviour
{
    public static GameObject playerToken;    
    public static BattleMaster staticBattleMaster;

    public GameObject playerPrefab;
    public GameObject combatUI;
    public GameObject combatCamera;

    public List<TactObjective> objectives = new List<TactObjective>();
    public Dictionary<string, CombatFaction> battlefieldFactions = new Dictionary<string, CombatFaction>();
    public bool FactionBuildBandaidBool = false;

    public List<GameObject> bullets = new List<GameObject>();
    public List<GameObject> casings = new List<GameObject>();
    public List<GameObject> beamEffects = new List<GameObject>();
    public List<GameObject> vehicles = new List<GameObject>();
    public List<GameObject> coverObjects = new List<GameObject>();  

    void Awake()
    {
        Debug.Log("BattleMaster waking, establishing singleton pattern...");
        // The first BattleMaster to wake becomes the static one; any later one destroys its own
        // GameObject.
        if (staticBattleMaster == null)
        {
            Debug.Log("No static detected, assigning staticBattleMaster");
            staticBattleMaster = this;
        }
        else
        {
            Debug.Log("BattleMaster static found, destroying unnecessary BattleMaster");
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        Debug.Log("Battle Master starting");
        DebugBattleInit();
        DebugInstantiateStuff();
        BuildHero();
        combatUI.SetActive(true);
        // Runs the battle at normal speed, whatever scale was set before.
        Time.timeScale = 1f;
    }

    void FixedUpdate()
    {
        CalcWinLose();
    }

    void DebugBattleInit()
    {
        // The flag keeps the two factions from being added twice, since Dictionary.Add throws on a
        // repeated key; the objective below is added on every call.
        if (!staticBattleMaster.FactionBuildBandaidBool)
        {
            CombatFaction playerFaction = new CombatFaction();
            playerFaction.name = "player";
            playerFaction.isPlayer = true;
            staticBattleMaster.battlefieldFactions.Add(playerFaction.name, playerFaction);
            CombatFaction enemyFaction = new CombatFaction();
            enemyFaction.name = "enemyFaction";
            staticBattleMaster.battlefieldFactions.Add(enemyFaction.name, enemyFaction);
            staticBattleMaster.FactionBuildBandaidBool = true;
        }
        staticBattleMaster.objectives.Add(new TactObjective());
    }

    void CalcWinLose()
    {
        DebugCalcWinLose();
    }

    void DebugCalcWinLose()
    {
        ushort victory = 0;
        // Three kills win with code 1; a defeat gives code 2 and overrides a win in the same step.
        // Either code loads PlanetMap, and the request repeats each fixed step while it holds.
        if (objectives[0].kills >= 3)
        {
            victory = 1;
        }
        if (objectives[0].playerDefeated)
        {
            victory = 2;
        }
        if (victory > 0)
        {
            DebugSceneHandler.RequestLoad("PlanetMap");
        }
    }

    void BuildHero()
    {
        Debug.Log("Building hero function");
        playerToken = Instantiate(playerPrefab);
        // Shares the hero with Master, where CameraControl reads it.
        Master.staticMaster.playerToken = playerToken;
        SetCamera();
        playerToken.name = "Player";
        playerToken.Control().actor.factionOwnerName = "player";
        playerToken.Control().actor.secondaryWeapons.Add(Indexes.weapons["t1 standard assault rifle"].Clone());
        playerToken.Control().actor.secondaryWeapons.Add(Indexes.weapons["t1 standard pistol"].Clone());
        playerToken.Control().actor.armor = Indexes.armors["Debug Suit"].Clone();
        playerToken.Control().actor.Initialize();
        // Set after Initialize, the primary weapon is the assault rifle clone, the first of the
        // two added above.
        playerToken.Control().actor.primaryWeapon = playerToken.Control().actor.secondaryWeapons[0];
        playerToken.Activate();
    }

    void DebugInstantiateStuff()
    {
        GameObject vehicleTest = Instantiate(vehicles[0]);
        // Each battle's truck and wall get their own copy, so damage and faction never reach the
        // index entry.
        vehicleTest.Control().actor = Indexes.charactersIndex["truck"].Clone();
        vehicleTest.Control().actor.factionOwnerName = "enemyFaction";
        vehicleTest.Activate();

        GameObject coverTest = Instantiate(coverObjects[0]);
        coverTest.Control().actor = Indexes.coverObjects["debug wall"].Clone();
        coverTest.Control().actor.factionOwnerName = "alwaysHit";
        coverTest.Activate();
    }

    public void LoadIn(List<CombatFaction> combatants)
    {
        foreach (CombatFaction combatant in combatants)
        {
            // Throws on a faction name already present, such as player or enemyFaction after
            // DebugBattleInit.
            battlefieldFactions.Add(combatant.name, combatant);
        }
    }

    void SetCamera()
    {
        combatCamera.Activate();
    }

    public static void BuildBullet(Weapon originWeapon, GameObject shooter)
    {
        Debug.Log("Building bullet");
        // Only the small solid round is handled; other references make no bullet.
        if (originWeapon.bulletReference == "small solid")
        {
            Debug.Log("Firing small solid round");
            // Worked example: accuracy 0.05 plus recoil 0.05 gives 0.1 radians, so up to about 5.7
            // degrees off the aim.
            float dispersal = originWeapon.accuracy + originWeapon.currentRecoil;

            Quaternion shellRotation = shooter.Control().independentRotate;
            // Turns the round by a random angle of up to the dispersal, in radians, either side of
            // the aim.
            shellRotation *= Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-dispersal, dispersal) * Mathf.Rad2Deg));

            GameObject newRound = Instantiate(BattleMaster.staticBattleMaster.bullets[0], shooter.transform.position, shellRotation);
            newRound.GetComponent<Unguided>().shooter = shooter.GetComponent<MonoControl>().actor;
            // The round's weapon is the shooter's current primary weapon, not necessarily
            // originWeapon.
            newRound.GetComponent<Unguided>().hostWeapon = newRound.GetComponent<Unguided>().shooter.primaryWeapon;
            // Keeps the round from striking the shooter's own first child collider and, below, the
            // cover the shooter is using.
            Physics2D.IgnoreCollision(newRound.GetComponent<Collider2D>(), shooter.gameObject.transform.GetChild(0).gameObject.GetComponent<Collider2D>());
            if (shooter.Control().coverObject != null)
            {
                Debug.Log("Shooter is using cover: " + shooter.Control().coverObject.name);
                Physics2D.IgnoreCollision(newRound.GetComponent<Collider2D>(), shooter.Control().coverObject.Control().sprite.GetComponent<Collider2D>());
            }
            Debug.Log("Sending!");
            newRound.SetActive(true);
        }
    }

    public static void BuildBeam(Weapon originWeapon, GameObject shooter)
    {
        Debug.Log("Firing beam");
        float distance = originWeapon.range;
        LineRenderer line = staticBattleMaster.GetComponent<LineRenderer>();
        Vector2 startPos = shooter.transform.position;
        Vector2 endPos = shooter.transform.position + shooter.transform.forward * originWeapon.range;
        
        // Only the infantry beam reference spawns a beam effect, which then traces and draws
        // itself.
        if (originWeapon.bulletReference == "infantry beam")
        {
            GameObject beamObject = Instantiate(BattleMaster.staticBattleMaster.beamEffects[0]);
            beamObject.Activate();
            beamObject.GetComponent<BeamWeapon>().ManageBeam(originWeapon, shooter);
        }
        
    }
}
