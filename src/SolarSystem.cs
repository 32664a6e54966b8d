/*
 * Serializable containers for a region of star systems and their planets, with copy helpers.
 * SolarSystem.Clone builds a new system with the same name and a new list filled with Planet.Clone
 * results. The SolarSystem copy constructor copies the name and builds its planet list with
 * CloneList. Planet's copy constructor assigns the name, location and size, and builds its tile
 * map with CloneList.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class SolarRegion
{
    public string systemName;
    public List<SolarSystem> systems = new List<SolarSystem>();
}

[System.Serializable]
public class SolarSystem
{
    string systemName = "";
    public List<Planet> planetsList = new List<Planet>();

    public SolarSystem()
    {
    }

    public SolarSystem(SolarSystem cloneIn)
    {
        systemName = cloneIn.systemName;
        planetsList = cloneIn.planetsList.CloneList();
    }

    public SolarSystem Clone()
    {
        SolarSystem cloner = new SolarSystem();
        cloner.systemName = systemName;
        // The clone's list holds new Planet objects made by Planet's copy constructor, not the
        // original references.
        foreach (Planet planetEntry in planetsList)
        {
            cloner.planetsList.Add(planetEntry.Clone());
        }
        return cloner;
    }
}

public partial class Planet
{
    public Planet()
    {
    }

    public Planet(Planet planetIn)
    {
        planetName = planetIn.planetName;
        planetLoc = planetIn.planetLoc;
        planetSize = planetIn.planetSize;
        tileMap = planetIn.tileMap.CloneList();
    }

    public Planet Clone()
    {
        return new Planet(this);
    }


}
