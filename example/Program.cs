using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part, building the game's scenes in place of the scene files,
/// then plays frames from the lines typed on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Setup();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "PlanetMap");
        PlayerLoop.Run(Console.In);
    }

    /// <summary>
    /// Registers the scenes and sets the physics settings, once at start.
    /// </summary>
    public static void Setup()
    {
        SceneManager.Register("PlanetMap", PlanetMap);
        SceneManager.Register("CombatScene", CombatScene);
        SceneManager.Register("SpaceScene", SpaceScene);
        Physics2D.IgnoreLayerCollision(Indexes.solidStateProjectileLayer, Indexes.solidStateProjectileLayer);
        Physics2D.IgnoreLayerCollision(Indexes.solidStateProjectileLayer, Indexes.lowPriorityLayer);
        Physics2D.IgnoreLayerCollision(Indexes.lowPriorityLayer, Indexes.lowPriorityLayer);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        made.transform.localPosition = new Vector3(x, y, 0);
        made.layer = layer;
        made.SetActive(active);
        return made;
    }

    static BoxCollider2D Box(GameObject holder, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = holder.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent, active: active).AddComponent<TextMeshProUGUI>();
    }

    static MonoControl Control(GameObject holder, GameObject sprite)
    {
        MonoControl control = holder.AddComponent<MonoControl>();
        control.sprite = sprite;
        return control;
    }

    static void PlanetMap()
    {
        GameObject master = Make("Master");
        GameObject board = Make("Board");
        GameObject tile = Make("Tile", active: false);
        board.AddComponent<BoardControl>().blankTile = tile;
        tile.AddComponent<TileScripting>().display = tile.AddComponent<SpriteRenderer>();
        Make("Scene Handler").AddComponent<DebugSceneHandler>();

        GameObject token = Make("Map Token", active: false);
        GameObject sprite = Make("Sprite", token);
        Control(token, sprite);
        PrimaryControls controls = token.AddComponent<PrimaryControls>();
        controls.footGO = sprite;
        controls.fireControl = token;
        token.AddComponent<MapBumpScript>();
        Box(token, 0.5f, 0.5f);
        token.AddComponent<Rigidbody2D>();

        GameObject mapCamera = Make("Map Camera", active: false);
        mapCamera.AddComponent<Camera>();
        GameObject menu = Make("Menu", active: false);
        menu.AddComponent<InGameMenu>();
        Box(Make("Hostile Party", x: 20, y: 16), 1, 1, true);

        Master planetMaster = master.AddComponent<Master>();
        planetMaster.currentScope = Master.GameScale.planet;
        planetMaster.playerToken = token;
        planetMaster.mapCamera = mapCamera;
        planetMaster.menu = menu;
    }

    /// <summary>
    /// A soldier: the token, its sprite with the collider, and the sprite's anchor and muzzle.
    /// </summary>
    static GameObject Soldier(string name, float y)
    {
        GameObject soldier = Make(name, y: y, active: false);
        GameObject sprite = Make("Sprite", soldier, layer: Indexes.infantryLayer);
        Box(sprite, 1, 1);
        Make("Object Anchor", sprite, 0, 1);
        Make("Muzzle", sprite, 0, 0.75f);
        Control(soldier, sprite);
        return soldier;
    }

    static void CombatScene()
    {
        GameObject master = Make("Master");
        GameObject menu = Make("Menu", active: false);
        menu.AddComponent<InGameMenu>();
        GameObject battle = Make("BattleMaster", active: false);

        GameObject player = Soldier("PlayerMasterToken", 0);
        PrimaryControls controls = player.AddComponent<PrimaryControls>();
        controls.footGO = player.transform.GetChild(0).gameObject;
        controls.fireControl = player;
        player.AddComponent<FireControl>();
        player.AddComponent<Rigidbody2D>();

        Indexes.BuildStuff();
        GameObject trooper = Soldier("Trooper", 12);
        trooper.AddComponent<AI>();
        trooper.AddComponent<FireControl>();
        trooper.AddComponent<Rigidbody2D>();
        CombatEntity trooperActor = trooper.Control().actor;
        trooperActor.name = "trooper";
        trooperActor.factionOwnerName = "enemyFaction";
        trooperActor.primaryWeapon = Indexes.weapons["t1 standard assault rifle"].Clone();

        GameObject round = Make("Round", layer: Indexes.solidStateProjectileLayer, active: false);
        round.AddComponent<Unguided>();
        Box(round, 0.1f, 0.1f, true);
        round.AddComponent<Rigidbody2D>().isKinematic = true;

        GameObject beam = Make("Beam", active: false);
        beam.AddComponent<BeamWeapon>().beam = beam.AddComponent<LineRenderer>();

        GameObject truck = Make("Truck", x: 5, active: false);
        GameObject chassis = Make("Sprite", truck, layer: Indexes.vehicleLayer);
        Box(chassis, 2, 3);
        GameObject door = Make("Door", truck, -1.5f, 0);
        GameObject truckSensor = Make("Sensor", truck, layer: Indexes.lowPriorityLayer);
        Box(truckSensor, 4, 5, true);
        truckSensor.AddComponent<PhysicsTriggerSensor>().host = truck;
        Control(truck, chassis);
        VehicleMono vehicle = truck.AddComponent<VehicleMono>();
        vehicle.vehicleArchetype = VehicleMono.VehicleType.Wheeled;
        vehicle.chassis = chassis;
        vehicle.primaryDoor = door;
        truck.AddComponent<WheeledControl>();
        truck.AddComponent<Rigidbody2D>();

        GameObject wall = Make("Wall", y: 4, active: false);
        GameObject wallSprite = Make("Sprite", wall, layer: Indexes.coverLayer);
        Box(wallSprite, 3, 0.5f);
        GameObject coverZone = Make("Cover Zone", wall, 0, -1, Indexes.lowPriorityLayer);
        Box(coverZone, 3, 1.5f, true);
        coverZone.AddComponent<Cover>().hostObject = wall;
        Control(wall, wallSprite);

        GameObject supplies = Make("Supply Box", x: -3, layer: Indexes.lowPriorityLayer);
        GameObject supplySensor = Make("Sensor", supplies, layer: Indexes.lowPriorityLayer);
        Box(supplySensor, 2.5f, 2.5f, true);
        supplySensor.AddComponent<PhysicsTriggerSensor>().host = supplies;
        supplies.AddComponent<SupplyBox>().sensor = supplySensor;
        supplies.AddComponent<MonoControl>().actor.archetype = CombatEntity.EntityArchetype.Equipment;
        Box(supplies, 1, 1);
        supplies.AddComponent<Rigidbody2D>();

        GameObject combatUI = Make("Combat UI", active: false);
        GameObject weaponHUD = Make("Weapon HUD", combatUI);
        WeaponHUDDisplay weaponDisplay = weaponHUD.AddComponent<WeaponHUDDisplay>();
        weaponDisplay.weaponLabel = Text("Weapon Label", weaponHUD);
        weaponDisplay.ammoCount = Text("Ammo Count", weaponHUD);
        weaponDisplay.reserveReadout = Text("Reserve Readout", weaponHUD);
        GameObject armorHP = Make("Armor HP", combatUI);
        ArmorHPDisplay armorDisplay = armorHP.AddComponent<ArmorHPDisplay>();
        armorDisplay.armorReadout = Text("Armor Readout", armorHP);
        armorDisplay.hpReadout = Text("HP Readout", armorHP);
        GameObject contextPrompt = Make("Context Prompt", combatUI);
        ContextPromptUI prompt = contextPrompt.AddComponent<ContextPromptUI>();
        prompt.captionText = Text("Prompt", contextPrompt, false);
        prompt.textLabel = prompt.captionText.gameObject;
        GameObject pauseScreen = Make("Pause Screen", combatUI);
        pauseScreen.AddComponent<TacticalPauseScreenPanel>().hidingPanel = Make("Pause Panel", pauseScreen, active: false);
        GameObject timeDebug = Make("Time Debugger", combatUI);
        TimeDebugger debugger = timeDebug.AddComponent<TimeDebugger>();
        debugger.timeDisplay = Text("Frame Time", timeDebug);
        debugger.weaponReload = Text("Firing Timer", timeDebug);

        GameObject combatCamera = Make("Combat Camera", active: false);
        combatCamera.transform.position = new Vector3(0, 0, -1);
        combatCamera.AddComponent<Camera>();
        GameObject reticle = Make("Reticle");
        reticle.AddComponent<Reticle>();
        combatCamera.AddComponent<CameraControl>().reticleToken = reticle;
        Make("Director").AddComponent<Director>().enemySpawns = new[] { trooper };
        Make("Troop Command").AddComponent<TroopCommand>();
        Make("Tactical Mode").AddComponent<TacticalMode>();

        BattleMaster battleMaster = battle.AddComponent<BattleMaster>();
        battleMaster.playerPrefab = player;
        battleMaster.combatUI = combatUI;
        battleMaster.combatCamera = combatCamera;
        battleMaster.bullets = new List<GameObject> { round };
        battleMaster.beamEffects = new List<GameObject> { beam };
        battleMaster.vehicles = new List<GameObject> { truck };
        battleMaster.coverObjects = new List<GameObject> { wall };
        battle.AddComponent<LineRenderer>();

        Master combatMaster = master.AddComponent<Master>();
        combatMaster.currentScope = Master.GameScale.combat;
        combatMaster.battleMaster = battle;
        combatMaster.menu = menu;
    }

    static void SpaceScene()
    {
        GameObject planet = Make("Planet", active: false);
        planet.AddComponent<SpriteRenderer>();
        Make("Solar Handler").AddComponent<SolarHandler>().planetObject = planet;
    }
}
