/*
 * Checks the world layer: planet display in the space scene, saving and loading through IO, map
 * building and tile rendering through MapBuilder and MapManagement, movement helpers in Rules,
 * faction registration in BattleMaster and scene requests in DebugSceneHandler. Each test starts
 * with Play.Scene for a fresh save folder and log; only the last feeds input lines, while the rest
 * call these pieces directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void SpaceSceneShowsOneToNineColouredScaledPlanets()
    {
        Play.Scene("SpaceScene");
        // Planets are read from the printed screen listing, one line per object, which carries
        // colour and scale as text.
        string[] planets = PlayerLoop.Screen().Split('\n').Where(line => line.StartsWith("Planet(Clone)")).ToArray();
        Assert.InRange(planets.Length, 1, 9);
        string[] colours = new[] { Color.red, Color.blue, Color.green, Color.cyan }.Select(c => "colour " + c).ToArray();
        Assert.All(planets, planet => Assert.Contains(colours, colour => planet.Contains(colour)));
        // The pattern demands a uniform scale whose three parts share one whole number from 0 to
        // 4.
        Assert.All(planets, planet => Assert.Matches(@"scale \(([0-4])\.00, \1\.00, \1\.00\)", planet));
    }

    [Fact]
    public void SaveWritesAndLoadReadsMastersSaveData()
    {
        Play.Scene("PlanetMap");
        IO io = new IO();
        Assert.True(io.FilesExist());
        // Changing fileName and then nulling saveFile before Load shows Load replaces the data
        // from disk, including the full 79 by 79 tile map.
        Master.staticMaster.saveFile.fileName = "second";
        io.Save();
        Master.staticMaster.saveFile = null;
        io.Load();
        Assert.Equal("second", Master.staticMaster.saveFile.fileName);
        Assert.Equal(79 * 79, Master.staticMaster.saveFile.campaignMaster.activeSystem.planetsList[0].tileMap.Count);
    }

    [Fact]
    public void LoadWithNoSaveFileLeavesTheDataAlone()
    {
        Play.Scene("CombatScene");
        IO io = new IO();
        SaveData data = new SaveData();
        Master.staticMaster.saveFile = data;
        // The combat scene writes no save, so FilesExist is false and Load must keep the very same
        // SaveData object.
        Assert.False(io.FilesExist());
        io.Load();
        Assert.Same(data, Master.staticMaster.saveFile);
    }

    [Fact]
    public void MapBuilderAndMapManagementBuildAndShowTiles()
    {
        Play.Scene("SpaceScene");
        List<WorldTile> map = MapBuilder.BuildMap();
        Assert.Equal(79 * 79, map.Count);
        Assert.All(map, tile => Assert.InRange(tile.elevation, (ushort)0, (ushort)99));
        // The second tile sits 0.32 up, the same spacing the rendered copy shows at position
        // (0,0.32,0).
        Assert.Equal(0.32f, map[1].address.y);
        Planet planet = MapBuilder.BuildPlanet();
        Assert.InRange(planet.planetLoc.x, 0, 49);
        Assert.InRange(planet.planetSize, (short)0, (short)1);
        Assert.Equal(79 * 79, planet.tileMap.Count);
        Assert.InRange(MapBuilder.BuildSystem().Count, 1, 9);

        GameObject blankTile = new GameObject("Tile");
        // The blank prefab is inactive, so the activeSelf check on a rendered copy proves
        // RenderTiles turns each copy on.
        blankTile.SetActive(false);
        blankTile.AddComponent<TileScripting>().display = blankTile.AddComponent<SpriteRenderer>();
        MapManagement manager = new GameObject("Map").AddComponent<MapManagement>();
        manager.blankTilePrefab = blankTile;
        // DebugRun fills currentWorld with a full map, while ImportTiles keeps the passed list
        // itself rather than copying it.
        manager.DebugRun();
        Assert.Equal(79 * 79, manager.currentWorld.Count);
        List<WorldTile> few = map.GetRange(0, 3);
        manager.ImportTiles(few);
        Assert.Same(few, manager.currentWorld);
        manager.RenderTiles();
        Transform shown = manager.transform;
        // RenderTiles makes one child per tile under the manager, in list order.
        Assert.Equal(3, shown.childCount);
        Assert.Same(few[1], shown.GetChild(1).GetComponent<TileScripting>().assignedTile);
        Assert.Equal(new Vector3(0, 0.32f, 0), shown.GetChild(1).position);
        Assert.True(shown.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void RulesTurnAnObjectAndMoveItAlongItsOwnAxes()
    {
        Play.Scene("SpaceScene");
        GameObject mover = new GameObject("Mover");
        // Turning toward (-3,0,0) points up along -x; forward by 1 then moves 0.1 to x -0.1, and
        // sliding by -1 along right, now (0,1), moves to y -0.1.
        Rules.RotateTo(mover, new Vector3(-3, 0, 0));
        Play.Near(-1, mover.transform.up.x);
        Rules.ScootForwardBackward(mover, 1);
        Rules.SlideLeftRight(mover, -1);
        Play.Near(-0.1f, mover.transform.position.x);
        Play.Near(-0.1f, mover.transform.position.y);
    }

    [Fact]
    public void FactionsLoadInByNameAndOnlyThePlayersIsFriendly()
    {
        Play.Scene("CombatScene");
        BattleMaster battle = BattleMaster.staticBattleMaster;
        CombatFaction rebels = new CombatFaction(new Faction { name = "rebels" });
        battle.LoadIn(new List<CombatFaction> { rebels });
        // LoadIn registers each faction under its name next to the "player" and "enemyFaction"
        // entries already present.
        Assert.Same(rebels, battle.battlefieldFactions["rebels"]);
        Assert.True(CombatFaction.PlayerFriendly(battle.battlefieldFactions["player"]));
        Assert.False(CombatFaction.PlayerFriendly(battle.battlefieldFactions["enemyFaction"]));
        // Loading a second faction named "player" throws ArgumentException.
        Assert.Throws<ArgumentException>(() => battle.LoadIn(new List<CombatFaction> { new CombatFaction { name = "player" } }));
    }

    [Fact]
    public void RequestLoadOfAnUnknownSceneLogsAndStays()
    {
        Play.Scene("CombatScene");
        DebugSceneHandler.RequestLoad("Nowhere");
        // Two frames pass so the request is handled; the unknown name is logged and the combat
        // scene stays loaded.
        Play.Lines("", "");
        Assert.Contains("No such scene! Nowhere", Play.log.ToString());
        Assert.NotNull(GameObject.Find("BattleMaster"));
    }
}
