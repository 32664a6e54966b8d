using UnityEngine;

public class TileScripting : MonoBehaviour
{
    public WorldTile assignedTile;
    public Renderer display;

    Color[] colorGradient = 
    { 
        new Color(120, 80, 90, 1.0f), 
        new Color(130, 100, 110, 1.0f), 
        new Color(150,  120, 130, 1.0f), 
        new Color(170, 140, 150, 1.0f), 
        new Color(190, 160, 170, 1.0f) 
    };

    void OnEnable()
    {
        RenderTile();
    }

    void RenderTile()
    {
        gameObject.GetComponent<SpriteRenderer>();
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
