/*
 * Holds a list of world tiles; it can build one with MapBuilder and spawn a tile object for each,
 * placed at its Address.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManagement : MonoBehaviour
{
    public GameObject blankTilePrefab;
    public List<WorldTile> currentWorld = new List<WorldTile>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ImportTiles(List<WorldTile> importTiles)
    {
        // Keeps the passed list itself, not a copy, so later changes by the caller show here.
        currentWorld = importTiles;
    }

    public void DebugRun()
    {
        List<WorldTile> newWorld = MapBuilder.BuildMap();
        ImportTiles(newWorld);
    }

    public void RenderTiles()
    {
        // Each call spawns a fresh set; earlier tile objects are not removed.
        foreach (WorldTile newTile in currentWorld)
        {
            GameObject tileObject = Instantiate(blankTilePrefab);
            tileObject.GetComponent<TileScripting>().assignedTile = newTile;
            tileObject.transform.parent = gameObject.transform;
            BoardControl.Reposition(tileObject, newTile.address);
            tileObject.SetActive(true);
        }
    }
}
