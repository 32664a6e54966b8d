/*
 * Generates planet data. BuildMap lays a square grid of WorldTiles, each with a Perlin-noise
 * elevation read from a random spot in the noise. BuildPlanet gives a planet a rolled location and
 * size plus its own map, and BuildSystem makes a rolled number of planets. Address is a plain 2D
 * float position built from Unity vectors, dropping z.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WorldTile
{
    public Address address;
    public ushort elevation;
}

[Serializable]
public struct Address
{
    public float x;
    public float y;

    public Address(Address newAd)
    {
        x = newAd.x;
        y = newAd.y;
    }

    public Address(float xIn, float yIn)
    {
        x = xIn;
        y = yIn;
    }

    public Address(Vector2 unityIn)
    {
        x = unityIn.x;
        y = unityIn.y;
    }

    public Address (Vector3 unityIn)
    {
        x = unityIn.x;
        y = unityIn.y;
    }
}

public static class MapBuilder
{
    static short regionSize = 25;

    public static List<WorldTile> BuildMap()
    {
        // Random offsets into the noise make each call build a different map.
        float noiseAddressX = UnityEngine.Random.Range(0f, 1000f);
        float noiseAddressY = UnityEngine.Random.Range(0f, 1000f);
        float heightScaling = 10f;
        float biomeScaling = 7f;

        List<WorldTile> returnMap = new List<WorldTile>();

        // Steps of 0.32 from 0 while under 25 give 79 values per axis, 0 to 24.96, so 6241 tiles.
        for (float x = 0; x < regionSize; x += 0.32f)
        {
            for (float y = 0; y < regionSize; y += 0.32f)
            {
                float perlinHeightX = (x + noiseAddressX)/ heightScaling;
                float perlinHeightY = (y + noiseAddressX)/ heightScaling;
                float heightSample = Mathf.PerlinNoise(perlinHeightX, perlinHeightY);

                float perlinElevationX = (x + noiseAddressY)/ biomeScaling;
                float perlinElevationY = (y + noiseAddressY)/ biomeScaling;

                // Noise of roughly 0 to 1 is scaled and truncated to a whole number, e.g. 0.473
                // becomes 47.
                ushort elevationSample = (ushort)(Mathf.PerlinNoise(perlinElevationX, perlinElevationY) * 100);
                

                WorldTile newTile = new WorldTile();
                newTile.address = new Address(x, y);
                newTile.elevation = elevationSample;

                returnMap.Add(newTile);
            }
        }

        return returnMap;

    }

    public static List<Planet> BuildSystem()
    {
        ushort counter = (ushort)Common.Roll(1, 10);

        List<Planet> planetsList = new List<Planet>();

        for (ushort x = 0; x < counter; x++)
        {
            planetsList.Add(BuildPlanet());
        }

        return planetsList;
    }

    public static Planet BuildPlanet()
    {
        Planet newPlanet = new Planet();

        newPlanet.planetLoc.x = (Common.Roll(1, 100)/2);
        newPlanet.planetLoc.y = (Common.Roll(1, 100)/2);
        newPlanet.planetSize = (short)(Common.Roll(1, 10)/5);

        newPlanet.tileMap = BuildMap();

        return newPlanet;
    }
}
