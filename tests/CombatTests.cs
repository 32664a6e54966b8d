/*
 * xUnit checks of the combat scene: each test loads it with Play.Scene, feeds frames through
 * Play.Lines, then reads objects, HUD text and weapon state. Going by how the tests use it, an
 * entry can set the mouse with @x,y, hold a key for a count of frames, or run an empty frame. The
 * assertions bear out a frame time of 0.02 s. Screen points map to world points through the stub
 * Camera: orthographicSize 5 gives 60 pixels per unit around (400,300), so @400,100 aims at world
 * y -3.33, straight down.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void BattleStartBuildsFactionsObjectsHeroAndHUD()
    {
        Play.Scene("CombatScene");
        BattleMaster battle = BattleMaster.staticBattleMaster;
        // The factions must come out in this order, player before enemyFaction.
        Assert.Equal(new[] { "player", "enemyFaction" }, battle.battlefieldFactions.Keys);
        Assert.Single(battle.objectives);
        Assert.Equal(new Vector3(5, 0, 0), GameObject.Find("Truck(Clone)").transform.position);
        Assert.Equal(new Vector3(0, 4, 0), GameObject.Find("Wall(Clone)").transform.position);
        CombatEntity hero = Play.Hero.Control().actor;
        Assert.Equal(new[] { "Assault Rifle", "Pistol" }, hero.secondaryWeapons.Select(w => w.weaponName));
        // The hand holds the first entry of secondaryWeapons itself, so spending its rounds also
        // changes that list entry.
        Assert.Same(hero.secondaryWeapons[0], hero.primaryWeapon);
        Assert.Equal("Debug Suit", hero.armor.name);
        Assert.Equal("Assault Rifle", Play.Text("Weapon Label"));
        Assert.Equal("[ 30 of 30 ]", Play.Text("Ammo Count"));
        Assert.Equal("90", Play.Text("Reserve Readout"));
        Assert.Equal("Armor: 50/50", Play.Text("Armor Readout"));
        Assert.Equal("HP: 10/10", Play.Text("HP Readout"));

        GameObject.Find("Truck(Clone)").Control().actor.hp[0] = 1;
        GameObject.Find("Wall(Clone)").Control().actor.armor.durability[0] = 1;
        // Loading the scene again builds new objects, so the edits above do not carry over: the
        // truck is back at 50 hp and the wall at 300 durability.
        Play.Scene("CombatScene");
        Assert.Equal(50, GameObject.Find("Truck(Clone)").Control().actor.hp[0]);
        Assert.Equal(300, GameObject.Find("Wall(Clone)").Control().actor.armor.durability[0]);
    }

    [Fact]
    public void HoldingFireSpendsRoundsAtTheFireRateWithRecoil()
    {
        Play.Scene("CombatScene");
        Play.Lines("@400,100", "10 Mouse0");
        // Ten frames, or 0.2 s at 0.02 s each, fire four rounds, so the magazine goes from 30 to
        // 26.
        Assert.Equal(26, Play.Gun.magazineRounds);
        Assert.Equal(4, Play.Count("Round(Clone)"));
        // These prefixes count rounds named with an x of 0.00 or -0.00; fewer than four means
        // recoil pushed at least one off the straight line.
        Assert.True(Play.Count("Round(Clone) (0.00,") + Play.Count("Round(Clone) (-0.00,") < 4);
        Assert.True(Play.Gun.currentRecoil > 0.05f);
        Assert.True(GameObject.Find("Reticle").transform.localScale.x > 1.1f);
        Play.Lines("100");
        // After 100 idle frames, recoil has dropped to zero and the reticle has shrunk back to
        // scale 1.
        Assert.True(Play.Gun.currentRecoil <= 0);
        Assert.True(GameObject.Find("Reticle").transform.localScale.x <= 1);
        Play.Gun.magazineRounds = 0;
        // Firing with an empty magazine fires nothing and reloads instead; the emptied rounds are
        // not returned, so the reserve goes from 90 to 60.
        Play.Lines("Mouse0");
        Assert.Equal(0, Play.Count("Round(Clone)"));
        Assert.Equal(30, Play.Gun.magazineRounds);
        Assert.Equal(60, Play.Gun.reserveRounds);
    }

    [Fact]
    public void ReloadFillsTheMagazineAndBlocksFiringForTheDelay()
    {
        Play.Scene("CombatScene");
        Play.Lines("@400,100", "10 Mouse0", "R", "", "");
        Assert.Equal(30, Play.Gun.magazineRounds);
        // Four rounds were fired before R, so refilling 4 takes the reserve from 90 to 86.
        Assert.Equal(86, Play.Gun.reserveRounds);
        Assert.Equal("--Reload--", Play.Text("Ammo Count"));
        Play.Lines("10 Mouse0");
        // While the reload delay runs, holding fire spends nothing.
        Assert.Equal(30, Play.Gun.magazineRounds);
        Play.Lines("100", "Mouse0", "");
        // After 100 idle frames the delay is over, and one shot leaves 29.
        Assert.Equal("[ 29 of 30 ]", Play.Text("Ammo Count"));
    }

    [Fact]
    public void ReloadTakesTheWeaponInHand()
    {
        Play.Scene("CombatScene");
        Weapon rifle = Play.Gun;
        Play.Lines("@400,100", "10 Mouse0", "Q", "", "R", "");
        // R refills only the weapon in hand: the pistol is reloaded here, so the rifle keeps its
        // 26.
        Assert.Equal(26, rifle.magazineRounds);
        Play.Lines("Q", "", "R", "");
        Assert.Equal(30, rifle.magazineRounds);
    }

    [Fact]
    public void QCyclesRiflePistolRifle()
    {
        Play.Scene("CombatScene");
        Play.Lines("Q", "", "");
        Assert.Equal("Pistol", Play.Text("Weapon Label"));
        Play.Lines("Q", "", "");
        Assert.Equal("Assault Rifle", Play.Text("Weapon Label"));
    }

    [Fact]
    public void RoundsFlyAlongTheAimVanishPastRangeAndHitHostiles()
    {
        Play.Scene("CombatScene");
        Play.Lines("@400,100", "Mouse0", "10");
        GameObject round = GameObject.Find("Round(Clone)");
        // The round travels straight down the aim line and has reached y -2.4, within 0.1, eleven
        // frames after it was fired.
        Play.Near(-2.4f, round.transform.position.y, 0.1f);
        Play.Lines("35");
        Assert.True(round == null);
        GameObject trooper = Play.Trooper(0, -4);
        Play.Lines("Mouse0", "20");
        // The trooper stands on the aim line at (0,-4), and one rifle round leaves it at 7 hp.
        Assert.Equal(7, trooper.Control().actor.hp[0]);
    }

    [Fact]
    public void CoverStopsMostRoundsAndAFriendlyVehicleStopsThemUnharmed()
    {
        Play.Scene("CombatScene", seed: 3);
        Armor wallArmor = GameObject.Find("Wall(Clone)").Control().actor.armor;
        float durability = wallArmor.durability[0];
        // @400,600 is world (0,5), so the aim passes the wall at (0,4); 16 frames fire six rounds.
        Play.Lines("@400,600", "16 Mouse0", "19");
        // Each round the wall stops costs it 2 durability, so half the loss counts the stopped
        // rounds, and the rest are still flying. With seed 3, between three and five of the six
        // are stopped.
        int stopped = (int)(durability - wallArmor.durability[0]) / 2;
        Assert.Equal(6 - stopped, Play.Count("Round(Clone)"));
        Assert.InRange(stopped, 3, 5);

        Play.Lines("60");
        CombatEntity truck = GameObject.Find("Truck(Clone)").Control().actor;
        short truckHP = truck.hp[0];
        // With the hero moved to enemyFaction, every round fired at the truck at (5,0) vanishes
        // and the truck's hp does not change.
        Play.Hero.Control().actor.factionOwnerName = "enemyFaction";
        Play.Lines("@700,300", "Mouse0", "25");
        Assert.Equal(0, Play.Count("Round(Clone)"));
        Assert.Equal(truckHP, truck.hp[0]);
    }

    [Fact]
    public void CoverZoneSetsCoverAndRoundsFromItPassTheWall()
    {
        Play.Scene("CombatScene");
        GameObject wall = GameObject.Find("Wall(Clone)");
        float durability = wall.Control().actor.armor.durability[0];
        // Walking up for 32 frames puts the hero into the wall's cover zone.
        Play.Lines("32 W");
        Assert.Same(wall, Play.Hero.Control().coverObject);
        Play.Lines("@400,600", "10 Mouse0", "15");
        // Rounds fired from cover pass through the wall: its durability is unchanged, and all four
        // from ten frames are still flying.
        Assert.Equal(durability, wall.Control().actor.armor.durability[0]);
        Assert.Equal(4, Play.Count("Round(Clone)"));
        Play.Lines("30 S");
        Assert.Null(Play.Hero.Control().coverObject);
    }

    [Fact]
    public void KillsAreCountedAndThreeReturnToThePlanetMap()
    {
        Play.Scene("CombatScene");
        GameObject trooper = Play.Trooper(0, -3);
        for (int i = 0; i < 10 && trooper != null; i++)
        {
            Play.Lines("@400,100", "Mouse0", "30");
        }
        Assert.True(trooper == null);
        // One kill is counted against the first objective.
        Assert.Equal(1, BattleMaster.staticBattleMaster.objectives[0].kills);
        Play.Trooper(30, 30).Control().actor.hp[0] = 0;
        Play.Trooper(-30, 30).Control().actor.hp[0] = 0;
        // With two more troopers at 0 hp, three kills in all, three frames are enough to switch
        // the scope to the planet map and build the Board.
        Play.Lines("", "", "");
        Assert.Equal(Master.GameScale.planet, Master.staticMaster.currentScope);
        Assert.NotNull(GameObject.Find("Board"));
    }

    [Fact]
    public void ThePlayerAtZeroHPIsHiddenAndDefeated()
    {
        Play.Scene("CombatScene");
        GameObject hero = Play.Hero;
        hero.Control().actor.hp[0] = 0;
        // A single frame is enough to hide the hero at 0 hp and mark the objective as a defeat;
        // two more frames load the planet map.
        Play.Lines("");
        Assert.False(hero.activeSelf);
        Assert.True(BattleMaster.staticBattleMaster.objectives[0].playerDefeated);
        Play.Lines("", "");
        Assert.NotNull(GameObject.Find("Board"));
    }

    [Fact]
    public void EAtTheTruckGetsInWSADDriveAndEGetsOut()
    {
        Play.Scene("CombatScene");
        GameObject truck = GameObject.Find("Truck(Clone)");
        PrimaryControls controls = Play.Hero.GetComponent<PrimaryControls>();
        Play.Lines("50 D", "G", "", "E", "");
        // Getting in with E after G must not log a NullReferenceException.
        Assert.DoesNotContain("NullReferenceException", Play.log.ToString());
        Assert.Equal(PrimaryControls.ControlPattern.wheeled, controls.controlPattern);
        Assert.Same(truck.transform.Find("Door"), Play.Hero.transform.parent);
        Play.Lines("50 W", "Space", "");
        // Unlike on foot, Space while driving leaves time running.
        Assert.Equal(1, Time.timeScale);
        Assert.True(truck.transform.position.y > 1.5f);
        Play.Near(truck.transform.position.y, Play.Hero.transform.position.y);
        Play.Lines("20 A");
        // Turning with A tilts the truck's up vector toward -x; D and S bring it back nearer
        // upright.
        Assert.True(truck.transform.up.x < -0.3f);
        Play.Lines("20 D", "S");
        Assert.True(truck.transform.up.x > -0.1f);
        Play.Lines("E", "");
        Assert.Equal(PrimaryControls.ControlPattern.foot, controls.controlPattern);
        Assert.Null(Play.Hero.transform.parent);
        Assert.True(Play.Hero.Control().sprite.activeSelf);
        // Getting out puts the hero back at the door's x, with no parent and the sprite shown
        // again.
        Play.Near(truck.transform.Find("Door").position.x, Play.Hero.transform.position.x);
    }

    [Fact]
    public void SupplyBoxRefillsReservesAndIsCarriedWithG()
    {
        Play.Scene("CombatScene");
        CombatEntity hero = Play.Hero.Control().actor;
        hero.secondaryWeapons[0].reserveRounds = 0;
        Play.Lines("30 A", "E", "");
        // Using the box refills the rifle's reserve to 120 and the pistol's to 60; the trooper's
        // call below shows any holder gets the same refill.
        Assert.Equal(120, hero.secondaryWeapons[0].reserveRounds);
        Assert.Equal(60, hero.secondaryWeapons[1].reserveRounds);
        GameObject box = GameObject.Find("Supply Box");
        GameObject trooper = Play.Trooper(20, 20);
        trooper.Control().actor.primaryWeapon.reserveRounds = 0;
        box.GetComponent<SupplyBox>().TryUse(trooper);
        Assert.Equal(120, trooper.Control().actor.primaryWeapon.reserveRounds);
        Play.Lines("G", "");
        // G hangs the box on the sprite's Object Anchor.
        Assert.Same(Play.Hero.transform.Find("Sprite").Find("Object Anchor"), box.transform.parent);
        Play.Lines("10 Mouse0");
        // While the box is carried, holding fire spends no rounds.
        Assert.Equal(30, Play.Gun.magazineRounds);
        Play.Lines("G", "");
        Assert.Null(box.transform.parent);
        // Dropping the box turns its sensor back on, so it can be used again.
        Assert.True(box.GetComponent<SupplyBox>().sensor.activeSelf);
    }

    [Fact]
    public void CameraFollowsLooselyLocksOnTAndZooms()
    {
        Play.Scene("CombatScene");
        Transform rig = GameObject.Find("Combat Camera").transform;
        Play.Lines("60 D");
        // After 60 frames walking right, the camera lags behind at x between 0.3 and 1.2.
        Assert.InRange(rig.position.x, 0.3f, 1.2f);
        Play.Lines("@700,300", "T");
        Vector3 before = rig.position;
        Play.Lines("");
        // T locks the camera onto the aim point, world x 5 for @700,300, so within one frame it
        // moves about 5 units right.
        Play.Near(before.x + 5, rig.position.x);
        Play.Lines("30 A", "T", "");
        Play.Near(Play.Hero.transform.position.x, rig.position.x);
        Camera camera = rig.GetComponent<Camera>();
        Play.Lines("Wheel-1", "Wheel-1");
        // Each wheel step changes orthographicSize by 1, so two steps take it from 5 to 7. Twelve
        // steps the other way would give -5, but it stops at 1.
        Assert.Equal(7, camera.orthographicSize);
        for (int i = 0; i < 12; i++)
        {
            Play.Lines("Wheel+1");
        }
        Assert.Equal(1, camera.orthographicSize);
    }

    [Fact]
    public void ReticleFollowsTheMouseAndHTogglesTheCursor()
    {
        Play.Scene("CombatScene");
        Play.Lines("@700,450");
        // (700-400)/60 = 5 and (450-300)/60 = 2.5, with the camera at the origin.
        Assert.Equal(new Vector3(5, 2.5f, 0), GameObject.Find("Reticle").transform.position);
        Play.Lines("H", "");
        Assert.False(Cursor.visible);
        Play.Lines("H", "");
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void ContextPromptAndTimeDebuggerReport()
    {
        Play.Scene("CombatScene");
        Play.Lines("30 A");
        // The prompt appears near the supply box at the left, and its object is removed once the
        // hero walks away.
        Assert.Equal("[e] to use", Play.Text("Prompt"));
        Play.Lines("40 D");
        Assert.Null(GameObject.Find("Prompt"));
        Play.Lines("Mouse0", "");
        Assert.Equal("0.02", Play.Text("Frame Time"));
        // One frame after a shot, the firing timer reads about 0.03.
        Play.Near(0.03f, float.Parse(Play.Text("Firing Timer"), CultureInfo.InvariantCulture), 0.001f);
    }

    [Fact]
    public void SpaceStopsAndRestartsTimeBehindThePausePanel()
    {
        Play.Scene("CombatScene");
        Play.Lines("Space", "30 D");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("Pause Panel"));
        // While paused, 30 frames of D leave the hero at x 0.
        Assert.Equal(0, Play.Hero.transform.position.x);
        Play.Lines("Space", "");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pause Panel"));
    }

    [Fact]
    public void EscapeOpensAndClosesTheMenuAndCloseQuits()
    {
        Play.Scene("CombatScene");
        GameObject menu = Master.staticMaster.menu;
        Play.Lines("Escape", "");
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Play.Lines("Escape", "");
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // After CloseButton, a further run of 50 frames of D leaves the hero at x 0.
        menu.GetComponent<InGameMenu>().CloseButton();
        PlayerLoop.Run(new StringReader("50 D"));
        Assert.Equal(0, Play.Hero.transform.position.x);
    }

    [Fact]
    public void BeamRifleSpendsARoundAndDrawsToWhatTheRayStrikes()
    {
        Play.Scene("CombatScene");
        Play.Hero.Control().actor.primaryWeapon = Indexes.weapons["t1 standard beam rifle"].Clone();
        Play.Lines("@400,500", "Mouse0");
        // One beam shot takes the magazine to 14.
        Assert.Equal(14, Play.Gun.magazineRounds);
        LineRenderer beam = GameObject.Find("Beam(Clone)").GetComponent<LineRenderer>();
        Assert.True(beam.enabled);
        Assert.Equal(Play.Hero.transform.position, beam.GetPosition(0));
        // The aim point is at y 3.33, but the beam ends at y 2.25, where the ray first strikes.
        Play.Near(2.25f, beam.GetPosition(1).y);
    }
}
