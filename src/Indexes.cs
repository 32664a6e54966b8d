/*
 * Builds the static lookup tables of template weapons, armor, cover objects and vehicle entities,
 * keyed by string. BuildStuff runs the builders once, guarded by IndexInitialized, because
 * Dictionary.Add throws on a repeated key. Weapons must be built before vehicles, since the truck
 * takes a clone of the "t1 hmg" entry. Entries act as templates that callers copy, as the truck
 * does with Clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Weapon;

public static class Indexes
{
    // collision layers
    public static readonly ushort infantryLayer = 6;
    public static readonly ushort vehicleLayer = 7;
    public static readonly ushort coverLayer = 8;
    public static readonly ushort lowPriorityLayer = 9;
    public static readonly ushort solidStateProjectileLayer = 10;

    public static readonly float coverMitigationChance = 0.75f;

    //archetypes
    public static Dictionary<string, CombatEntity> charactersIndex = new Dictionary<string, CombatEntity>();
    public static Dictionary<string, Weapon> weapons = new Dictionary<string, Weapon>();
    public static Dictionary<string, Armor> armors = new Dictionary<string, Armor>();
    public static Dictionary<string, CombatEntity> coverObjects = new Dictionary<string, CombatEntity>();

    // init flags
    public static bool IndexInitialized = false;


    // methods

    public static void BuildStuff()
    {
        // A later call does nothing, so the builders run only once while the static state lives.
        if (IndexInitialized is false)
        {
            BuildWeapons();
            BuildArmor();
            BuildCoverObjects();
            BuildWheeledVehicles();
            IndexInitialized = true;


        }
    }

    static void BuildWeapons()
    {
        Debug.Log("Index building weapons");
        Weapon debugPistol = new Weapon();
        debugPistol.weaponName = "Pistol";
        // The pistol uses burst mode with one shot per burst, which FireControl treats the same as
        // single fire.
        debugPistol.fireMode = FireType.burst;
        debugPistol.shotsPerBurst = 1;
        debugPistol.damage = 2;
        debugPistol.armorPen = 0;
        debugPistol.fireRate = 0.8f;
        debugPistol.magazineCap = 15;
        debugPistol.magazineRounds = 15;
        debugPistol.reserveRounds = 45;
        debugPistol.magazineReloadDelay = 2f;
        debugPistol.range = 7;
        debugPistol.velocity = 10;
        debugPistol.bulletReference = "small solid";
        weapons.Add("t1 standard pistol", debugPistol);

        Weapon debugAR = new Weapon();
        debugAR.weaponName = "Assault Rifle";
        debugAR.fireMode = FireType.burst;
        debugAR.shotsPerBurst = 1;
        debugAR.damage = 3;
        debugAR.armorPen = 0;
        // With a fireRate of 0.05, the rifle can fire every 0.05 s, and each shot adds 0.025
        // recoil that recovers at 0.25 per second.
        debugAR.fireRate = 0.05f;
        debugAR.magazineCap = 30;
        debugAR.magazineRounds = 30;
        debugAR.reserveRounds = 90;
        debugAR.magazineReloadDelay = 2f;
        debugAR.accuracy = 0.05f;
        debugAR.recoilPerShot = 0.025f;
        debugAR.recoilRecoveryRate = 0.25f;
        debugAR.range = 10;
        debugAR.velocity = 12;
        debugAR.bulletReference = "small solid";
        weapons.Add("t1 standard assault rifle", debugAR);

        Weapon refugeeBeamRifle = new Weapon();
        refugeeBeamRifle.weaponName = "Beam Rifle";
        refugeeBeamRifle.fireMode = FireType.beam;
        refugeeBeamRifle.shotsPerBurst = 1;
        refugeeBeamRifle.damage = 3;
        refugeeBeamRifle.armorPen = 0;
        refugeeBeamRifle.fireRate = 0.05f;
        refugeeBeamRifle.magazineCap = 15;
        refugeeBeamRifle.magazineRounds = 15;
        refugeeBeamRifle.reserveRounds = 45;
        refugeeBeamRifle.magazineReloadDelay = 2f;
        refugeeBeamRifle.accuracy = 0;
        refugeeBeamRifle.recoilPerShot = 0;
        refugeeBeamRifle.recoilRecoveryRate = 0;
        refugeeBeamRifle.range = 12;
        // The beam rifle has zero velocity and zero recoil; FireControl builds a beam for it and
        // adds no recoil.
        refugeeBeamRifle.velocity = 0;
        refugeeBeamRifle.bulletReference = "infantry beam";
        weapons.Add("t1 standard beam rifle", refugeeBeamRifle);

        // None of the hmg entry's fields are set after construction here.
        Weapon hmgWeapon = new Weapon();
        weapons.Add("t1 hmg", hmgWeapon);
    }

    static void BuildArmor()
    {
        Armor debugArmor = new Armor();
        debugArmor.name = "Debug Suit";
        debugArmor.durability[1] = 50f;
        // durability[1] is set first and then copied into durability[0], the same pattern used for
        // hp below.
        debugArmor.durability[0] = debugArmor.durability[1];
        debugArmor.reduction = 2f;
        armors.Add("Debug Suit", debugArmor);
    }

    static void BuildCoverObjects()
    {
        CombatEntity debugWall = new CombatEntity();
        debugWall.archetype = CombatEntity.EntityArchetype.CoverObject;
        debugWall.name = "debug wall";
        debugWall.hp[1] = 3;
        debugWall.hp[0] = debugWall.hp[1];
        Armor debugArmor0 = new Armor();
        debugArmor0.name = "debug aegis";
        debugArmor0.durability[0] = 300;
        debugArmor0.durability[1] = 300;
        debugArmor0.reduction = 1;
        debugWall.armor = debugArmor0;
        // Cover objects are keyed by their own name, so this key is "debug wall".
        coverObjects.Add(debugWall.name, debugWall);
    }


    static void BuildWheeledVehicles()
    {
        CombatEntity debugTruck = new CombatEntity();
        debugTruck.name = "truck";
        debugTruck.weaponSlot = 0;
        debugTruck.hp[0] = 50;
        debugTruck.hp[1] = 50;
        // The truck holds a clone of the hmg rather than the index entry itself.
        debugTruck.primaryWeapon = weapons["t1 hmg"].Clone();
        // With secondaryWeapons null, CycleWeapons does nothing and Clone keeps the list null, so
        // the hmg stays primary.
        debugTruck.secondaryWeapons = null;
        debugTruck.baseSpeed = 6f;
        debugTruck.speedModifier = 0f;
        charactersIndex.Add("truck", debugTruck);
    }
}
