/*
 * Colours a map tile from its assigned WorldTile's elevation each time the tile is enabled. Higher
 * elevation bands get lighter gradient entries, the 40 to 59 band is black, and anything below 20
 * becomes fully transparent.
 */
using UnityEngine;

public class TileScripting : MonoBehaviour
{
    public WorldTile assignedTile;
    public Renderer display;

    Color[] colorGradient = 
    { 
        new Color(120 / 255f, 80 / 255f, 90 / 255f, 1.0f), 
        new Color(130 / 255f, 100 / 255f, 110 / 255f, 1.0f), 
        new Color(150 / 255f, 120 / 255f, 130 / 255f, 1.0f), 
        new Color(170 / 255f, 140 / 255f, 150 / 255f, 1.0f), 
        new Color(190 / 255f, 160 / 255f, 170 / 255f, 1.0f) 
    };

    void OnEnable()
    {
        RenderTile();
    }

    /// <summary>
    /// Renderer.material gives this renderer its own material instance, so each tile's colour
    /// change affects only that tile.
    /// </summary>
    void RenderTile()
    {
        gameObject.GetComponent<SpriteRenderer>();
        // Bands are checked from the top down and each match returns at once: an elevation of 85
        // gives entry 4, 65 gives entry 3, 45 gives black, 25 gives entry 1, and 10 falls through
        // to clear.
        if (assignedTile.elevation >= 80)
        {
            display.material.color = Color.white;
            display.material.color = colorGradient[4];
            return;
        }
        if (assignedTile.elevation >= 60 && assignedTile.elevation <= 79)
        {
            display.material.color = Color.grey;
            display.material.color = colorGradient[3];
            return;
        }
        if (assignedTile.elevation >= 40 && assignedTile.elevation <= 59)
        {
            display.material.color = Color.black;
            return;
        }
        if (assignedTile.elevation >= 20 && assignedTile.elevation <= 39)
        {
            display.material.color = colorGradient[1];
            return;
        }
        display.material.color = Color.clear;
    }
}
