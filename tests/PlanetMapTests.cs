/*
 * Loads the planet map scene and checks the generated board, save file, player token, map camera,
 * walking, scene switches and collider timing. Band mirrors the elevation-to-colour steps each
 * tile display should show, and Elevations reads every board tile's elevation so two loads can be
 * compared. Each Play.Scene call gets a new save folder unless keepSave is passed, which lets the
 * continue test find the file written by the first load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetMapTests
{
    static Color Band(ushort elevation)
    {
        // Bands are tested from the top down, so the first match wins: 65 gives the 170,140,150
        // colour, 40 to 59 gives black and anything below 20 gives clear.
        if (elevation >= 80) return new Color(190 / 255f, 160 / 255f, 170 / 255f, 1.0f);
        if (elevation >= 60) return new Color(170 / 255f, 140 / 255f, 150 / 255f, 1.0f);
        if (elevation >= 40) return Color.black;
        if (elevation >= 20) return new Color(130 / 255f, 100 / 255f, 110 / 255f, 1.0f);
        return Color.clear;
    }

    static ushort[] Elevations()
    {
        Transform board = GameObject.Find("Board").transform;
        // Elevations are read in board child order, so two arrays compare tile by tile.
        return Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<TileScripting>().assignedTile.elevation).ToArray();
    }

    [Fact]
    public void NewCampaignGeneratesShowsAndSavesAPlanet()
    {
        Play.Scene("PlanetMap");
        Transform board = GameObject.Find("Board").transform;
        // The board holds 79 by 79 tiles, one child each.
        Assert.Equal(79 * 79, board.childCount);
        for (int i = 0; i < board.childCount; i++)
        {
            TileScripting tile = board.GetChild(i).GetComponent<TileScripting>();
            Assert.Equal(Band(tile.assignedTile.elevation), tile.display.material.color);
            // Each tile's world y must equal the y of its assigned address.
            Assert.Equal(tile.assignedTile.address.y, board.GetChild(i).position.y);
        }
        // More than 20 distinct elevations shows the map varies rather than being flat.
        Assert.True(Elevations().Distinct().Count() > 20);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "savegame.save")));
        Transform player = GameObject.Find("Player").transform;
        // x and y match DebugSceneHandler.playerPosition set by Play.Scene, but z is -0.05 rather
        // than the -0.01 placed there.
        Assert.Equal(new Vector3(16, 16, -0.05f), player.position);
        Transform mapCamera = player.Find("Map Camera");
        Assert.True(mapCamera.gameObject.activeSelf);
        Play.Near(16, mapCamera.position.x);
        Play.Near(-1, mapCamera.position.z);
    }

    [Fact]
    public void ContinueLoadsTheSavedPlanet()
    {
        Play.Scene("PlanetMap");
        ushort[] saved = Elevations();
        // With keepSave and a different seed, matching elevations point to the board coming from
        // the saved file.
        Play.Scene("PlanetMap", keepSave: true, seed: 99);
        Assert.Contains("Found save file", Play.log.ToString());
        Assert.Equal(saved, Elevations());
    }

    [Fact]
    public void WalkMovesAtTheActorsSpeedAndTurnsToTheMouse()
    {
        Play.Scene("PlanetMap");
        Transform player = GameObject.Find("Player").transform;
        Play.Lines("50 W");
        // The walk lines take the player from y 16 to 19; the later S and A lines bring y back to
        // 16 and x to 14.5.
        Play.Near(19, player.position.y);
        Play.Lines("25 F S", "25 A");
        Play.Near(16, player.position.y);
        Play.Near(14.5f, player.position.x);
        Play.Lines("@700,300");
        // A pointer to the right of the player turns the sprite until its up axis points along +x.
        Play.Near(1, player.Find("Sprite").up.x);
    }

    [Fact]
    public void BackQuoteAndTheHostilePartyChangeScene()
    {
        Play.Scene("PlanetMap");
        // The first BackQuote switches to combat and the second returns to the planet with the
        // player still at y 19.
        Play.Lines("50 W", "BackQuote", "");
        Assert.Equal(Master.GameScale.combat, Master.staticMaster.currentScope);
        Assert.NotNull(GameObject.Find("BattleMaster"));
        Play.Lines("BackQuote", "");
        Assert.Equal(Master.GameScale.planet, Master.staticMaster.currentScope);
        Play.Near(19, GameObject.Find("Player").transform.position.y);
        // Walking into the hostile party logs the collision and loads the combat scene again.
        Play.Lines("50 S", "70 D");
        Assert.Contains("Collision on MonoControl: Player", Play.log.ToString());
        Assert.NotNull(GameObject.Find("BattleMaster"));
    }

    [Fact]
    public void DisableColliderTurnsTheTokensColliderOffForTwoSeconds()
    {
        Play.Scene("PlanetMap");
        GameObject player = GameObject.Find("Player");
        player.GetComponent<MapBumpScript>().DisableCollider();
        // Checks after 90 and then 20 more lines bracket the end of the collider's off time.
        Play.Lines("90");
        Assert.False(player.GetComponent<Collider2D>().enabled);
        Play.Lines("20");
        Assert.True(player.GetComponent<Collider2D>().enabled);
    }
}
