/*
 * Builds and lays out planet tiles for the planet scene. The static instance is set in Awake, with
 * the last one to wake winning. Tiles come from the first planet of starSystem, filled from the
 * save file when empty, and each WorldTile gets its own object placed at its Address. Static
 * helpers convert between Address and Unity vectors and measure distance in the plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoardControl : MonoBehaviour
{
    public static BoardControl staticBoardControl;

    public SolarSystem starSystem = new SolarSystem();

    public GameObject blankTile;

    public List<Sprite> mapImages;

    void Awake()
    {
        staticBoardControl = this;
    }

    public void GeneratePlanetaryRegion()
    {
        Debug.Log("Generating new planet...");

        Planet newPlanet = new Planet();
        newPlanet.tileMap = MapBuilder.BuildMap();

        starSystem.planetsList.Add(newPlanet);

        Debug.Log("Planet generation complete.");
    }

    public void InstantiatePlanetaryTiles()
    {
        // An empty list means no planet was generated here, so the save's active system is used;
        // its first planet must exist.
        if (starSystem.planetsList.Count <= 0)
        {
            starSystem = Master.staticMaster.saveFile.campaignMaster.activeSystem;
        }
        Debug.Log("Setting planet tiles...");
        foreach (WorldTile newTile in starSystem.planetsList[0].tileMap)
        {
            GameObject tileObject = Instantiate(blankTile);
            tileObject.GetComponent<TileScripting>().assignedTile = newTile;
            tileObject.transform.parent = gameObject.transform;

            Reposition(tileObject, newTile.address);
            // Named after its place on the board, once Reposition has put it there.
            tileObject.name = tileObject.transform.position.x.ToString() + ", " + tileObject.transform.position.y.ToString();
            tileObject.SetActive(true);
            
        }
        Debug.Log("Tile instantiation complete.");
        
    }

    public static void InstantiatePlayerToken()
    {
        GameObject playerToken = Instantiate(Master.staticMaster.playerToken);
            playerToken.name = "Player";
            // Places a copy of the token Master holds at the position DebugSceneHandler keeps,
            // carrying the save's player party.
            playerToken.transform.position = DebugSceneHandler.playerPosition;
            playerToken.Control().campaignParty = Master.staticMaster.saveFile.campaignMaster.playerParty;
            playerToken.SetActive(true);
    }

    public Sprite GetImage(short spriteIndex)
    {
        // spriteIndex must be a valid index into mapImages.
        return mapImages[spriteIndex];
    }

    public static void Reposition(GameObject thingy, Address serializedPos)
    {
        Vector2 storedAddress = VectorFromAddress(serializedPos);
        thingy.transform.position = storedAddress;
    }

    public static float ReportDistance(GameObject pointA, GameObject pointB)
    {
        float x1 = pointA.transform.position.x;
        float x2 = pointB.transform.position.x;
        float y1 = pointA.transform.position.y;
        float y2 = pointB.transform.position.y;

        // Planar distance that ignores z: (0,0) to (3,4) gives 5.
        return Mathf.Sqrt(((x1 - x2) * (x1 - x2)) + ((y1 - y2) * (y1 - y2)));
    }

    public static Address AddressFromVector(GameObject hither)
    {
        // Goes through the Vector3 overload, so z is dropped.
        return new Address(AddressFromVector(hither.transform.position));
    }

    public static Address AddressFromVector(Vector3 unityCoords)
    {
        return new Address(unityCoords.x, unityCoords.y);
    }

    public static Vector3 VectorFromAddress(Address serializedPos)
    {
        // z is always 0, so a round trip loses any depth.
        return new Vector3(serializedPos.x, serializedPos.y, 0f);
        
    }
}
