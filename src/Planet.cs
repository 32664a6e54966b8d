/*
 * Serializable planet record: name, location, size and tile map, plus defaults for map size,
 * discoverer, zones and texture; EnvironTemplate is an empty class each planet holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class Planet
{
    public string planetName;
    public Address planetLoc;
    public short planetSize;
    public List<WorldTile> tileMap = new List<WorldTile>();
    public ushort mapSize = 2500;
    public string discoveredBy = "";
    public Vector2 warpTo;

    public string[] zones = new string[0];

    public string mapTexture = "O";
    public EnvironTemplate environEntity = new EnvironTemplate();

}

[Serializable]
public class EnvironTemplate
{
}
