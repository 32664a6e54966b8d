/*
 * Exercises the helpers in Extensions and Common along with the gear and combat data classes. Only
 * the tests that need the log, the hero, the camera or a scene object call Play.Scene first; the
 * rest build Armor, Weapon, SolarSystem and CombatEntity instances directly and check how they
 * copy, absorb hits, cycle, reload and resupply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void ExtensionsListAndDictionaryCalls()
    {
        List<int> numbers = new List<int>();
        // AddMany is called with two, three, four and five items so each argument count is
        // covered, and the result must be 1 to 14 in order.
        numbers.AddMany(1, 2);
        numbers.AddMany(3, 4, 5);
        numbers.AddMany(6, 7, 8, 9);
        numbers.AddMany(10, 11, 12, 13, 14);
        Assert.Equal(Enumerable.Range(1, 14), numbers);
        // {1,2}.AddMany({2,3}, true) yields 2,3,1: the argument's items come first and the
        // receiver's 2 is dropped as a duplicate, while with false all four stay as 2,3,1,2.
        Assert.Equal(new[] { 2, 3, 1 }, new List<int> { 1, 2 }.AddMany(new List<int> { 2, 3 }, true));
        Assert.Equal(new[] { 2, 3, 1, 2 }, new List<int> { 1, 2 }.AddMany(new List<int> { 2, 3 }, false));
        // Adding 14 a second time leaves the count at 14; the error-path test shows this case logs
        // a warning rather than throwing.
        Extensions.AddToList(numbers, 14);
        Assert.Equal(14, numbers.Count);
        List<int> copy = numbers.CloneList();
        Assert.Equal(numbers, copy);
        // The copy must hold equal items in a separate list object.
        Assert.NotSame(numbers, copy);
        Assert.Equal("Word", "word".Capitalize());
        // RandomThing is checked on both a list and an array, and must return a member of the
        // source.
        Assert.Contains(numbers.RandomThing(), numbers);
        Assert.Contains(new[] { 7, 8 }.RandomThing(), new[] { 7, 8 });
        List<int> moved = new List<int>();
        // RemoveTo puts the item in the target even when the source lacks it: 99 still lands in
        // moved, while only the 1 leaves numbers, taking it from 14 to 13.
        numbers.RemoveTo(1, moved);
        numbers.RemoveTo(99, moved);
        Assert.Equal(new[] { 1, 99 }, moved);
        Assert.Equal(13, numbers.Count);
        Assert.Equal(new List<int> { 5, 6 }, new[] { 5, 6 }.ArrayToList());

        Dictionary<string, int> ranks = new Dictionary<string, int>();
        // CheckAdd keeps the first value for a key: repeating "a" with 1 and then 2 leaves a
        // single entry holding 1, which ListValues and RandomThing both return.
        ranks.CheckAdd("a", 1);
        ranks.CheckAdd("a", 1);
        ranks.CheckAdd("a", 2);
        Dictionary<string, int> shallow = ranks.ShallowCopy();
        Assert.Equal(ranks, shallow);
        Assert.NotSame(ranks, shallow);
        Assert.Equal(new[] { 1 }, ranks.ListValues());
        Assert.Equal(1, ranks.RandomThing());
    }

    [Fact]
    public void ExtensionsErrorPaths()
    {
        // Loading a scene gives a fresh Play.log, from which the logged messages are read below.
        Play.Scene("SpaceScene");
        // An empty string makes Capitalize throw, as does RandomThing on an empty list.
        Assert.Throws<ArgumentOutOfRangeException>(() => "".Capitalize());
        Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().RandomThing());
        // Cloning an empty list returns an empty list instead of throwing, but writes the error
        // message asserted below.
        Assert.Empty(new List<int>().CloneList());
        // A duplicate AddToList logs a warning naming the value rather than adding it.
        Extensions.AddToList(new List<int> { 3 }, 3);
        Assert.Contains("Error: Extensions::CloneList<T>(): Cloning blank list", Play.log.ToString());
        Assert.Contains("Warning: Common::AddToList: 3 already on list.", Play.log.ToString());
    }

    [Fact]
    public void CommonRollsAndTheCameraAnchorFlare()
    {
        Play.Scene("CombatScene");
        // Over 100 rolls, Roll(1,5) stays within 1 to 4, so its upper bound is excluded; Roll(3)
        // stays within 0 to 2 and RollTen within 1 to 9.
        for (int i = 0; i < 100; i++)
        {
            Assert.InRange(Common.Roll(1, 5), (short)1, (short)4);
            Assert.InRange(Common.Roll((ushort)3), (ushort)0, (ushort)2);
            Assert.InRange(Common.RollTen(), (ushort)1, (ushort)9);
        }
        GameObject stand = new GameObject("Stand");
        // A new object is set as Master's playerToken so that finding it on the combat camera
        // proves FireCameraAnchorFlare copied it across.
        Master.staticMaster.playerToken = stand;
        Common.FireCameraAnchorFlare();
        Assert.Same(stand, GameObject.Find("Combat Camera").GetComponent<CameraControl>().playerToken);
        // GOActor must return the same actor object as Control().actor.
        Assert.Same(Play.Hero.Control().actor, Play.Hero.GOActor());
    }

    [Fact]
    public void ClonesAreIndependent()
    {
        Armor armor = new Armor { durability = new[] { 5f, 10f } };
        Armor armorCopy = armor.Clone();
        // Changing the copy's durability array must leave the original's at 5, so Clone copies the
        // array rather than sharing it.
        armorCopy.durability[0] = 1;
        Assert.Equal(5, armor.durability[0]);
        Weapon weapon = new Weapon { magazineRounds = 4 };
        Weapon weaponCopy = weapon.Clone();
        weaponCopy.magazineRounds = 1;
        Assert.Equal(4, weapon.magazineRounds);
        SolarSystem system = new SolarSystem();
        system.planetsList.Add(new Planet { planetName = "Kel", planetLoc = new Address(3, 4), planetSize = 2, tileMap = new List<WorldTile> { new WorldTile() } });
        SolarSystem systemCopy = system.Clone();
        // The cloned system holds a new Planet object with the same name, location and size.
        Assert.NotSame(system.planetsList[0], systemCopy.planetsList[0]);
        Assert.Equal("Kel", systemCopy.planetsList[0].planetName);
        Assert.Equal(new Address(3, 4), systemCopy.planetsList[0].planetLoc);
        Assert.Equal(2, systemCopy.planetsList[0].planetSize);
        // Clearing the copy's tile list must leave the original's single tile, so tileMap is
        // copied too.
        systemCopy.planetsList[0].tileMap.Clear();
        Assert.Single(system.planetsList[0].tileMap);
    }

    [Fact]
    public void ArmorAbsorbsHitsUntilWornThroughAndRepairsToItsMaximum()
    {
        CombatEntity soldier = new CombatEntity { armor = new Armor { durability = new[] { 5f, 10f }, reduction = 2 } };
        Weapon heavy = new Weapon { damage = 10 };
        // With reduction 2 the 10-damage hit costs the armor 8, taking durability[0] from 5 to -3
        // while hp[0] reads 10; the next hit, against armor below zero, leaves hp[0] at 0.
        soldier.GetHit(heavy, null);
        Assert.Equal(10, soldier.hp[0]);
        Assert.Equal(-3, soldier.armor.durability[0]);
        soldier.GetHit(heavy, null);
        Assert.Equal(0, soldier.hp[0]);
        // Repairing by 20 from -3 stops at 10, the value of the second durability entry, and a
        // 2-damage hit is fully cancelled by reduction 2, so durability stays there.
        soldier.armor.RepairDamage(20);
        Assert.Equal(10, soldier.armor.durability[0]);
        soldier.GetHit(new Weapon { damage = 2 }, null);
        Assert.Equal(10, soldier.armor.durability[0]);
    }

    [Fact]
    public void CycleWeaponsWrapsAndANullListLeavesTheWeapon()
    {
        Weapon rifle = new Weapon();
        Weapon pistol = new Weapon();
        CombatEntity soldier = new CombatEntity();
        soldier.secondaryWeapons.AddMany(rifle, pistol);
        // Initialize runs after the weapons are added; one cycle then gives the pistol and a
        // second wraps back to the rifle.
        soldier.Initialize();
        soldier.CycleWeapons();
        Assert.Same(pistol, soldier.primaryWeapon);
        soldier.CycleWeapons();
        Assert.Same(rifle, soldier.primaryWeapon);
        // With no secondary list, cycling keeps the rifle and leaves weaponSlot at 0.
        soldier.secondaryWeapons = null;
        soldier.CycleWeapons();
        Assert.Same(rifle, soldier.primaryWeapon);
        Assert.Equal(0, soldier.weaponSlot);
    }

    [Fact]
    public void ReloadStopsAtAnEmptyReserveAndSkipsAFullMagazine()
    {
        Play.Scene("CombatScene");
        FireControl fireControl = Play.Hero.GetComponent<FireControl>();
        // Magazine 10 plus reserve 5 reloads to 15 with none left, so a reload takes only what the
        // reserve holds.
        Play.Gun.magazineRounds = 10;
        Play.Gun.reserveRounds = 5;
        fireControl.Reload(Play.Hero.Control());
        Assert.Equal(15, Play.Gun.magazineRounds);
        Assert.Equal(0, Play.Gun.reserveRounds);
        // The flag is cleared by hand so the next call starts clean; with an empty reserve, Reload
        // must not set it again.
        Play.Gun.isReloading = false;
        fireControl.Reload(Play.Hero.Control());
        Assert.False(Play.Gun.isReloading);
        // A magazine of 30 skips the reload entirely, leaving the reserve at 5 and the flag off.
        Play.Gun.magazineRounds = 30;
        Play.Gun.reserveRounds = 5;
        fireControl.Reload(Play.Hero.Control());
        Assert.Equal(5, Play.Gun.reserveRounds);
        Assert.False(Play.Gun.isReloading);
    }

    [Fact]
    public void SupplyBoxServesTenUses()
    {
        Play.Scene("CombatScene");
        SupplyBox box = GameObject.Find("Supply Box").GetComponent<SupplyBox>();
        Weapon rifle = Play.Hero.Control().actor.secondaryWeapons[0];
        // Each of ten uses refills the first secondary weapon's reserve from 0 to 120; the
        // eleventh use leaves it at 0.
        for (int i = 0; i < 10; i++)
        {
            rifle.reserveRounds = 0;
            box.TryUse(Play.Hero);
            Assert.Equal(120, rifle.reserveRounds);
        }
        rifle.reserveRounds = 0;
        box.TryUse(Play.Hero);
        Assert.Equal(0, rifle.reserveRounds);
    }
}
