using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example as the player does and plays typed input lines through it.
/// </summary>
public static class Play
{
    static string saveFolder;
    public static StringWriter log;

    public static void Scene(string sceneName, bool keepSave = false, int seed = 11)
    {
        PlayerLoop.Reset();
        TacticalMode.tacticalPause = false;
        DebugSceneHandler.playerPosition = new Vector3(16, 16, -0.01f);
        if (!keepSave || saveFolder == null)
        {
            saveFolder = Directory.CreateTempSubdirectory("save").FullName;
        }
        Application.persistentDataPath = saveFolder;
        log = new StringWriter();
        Console.SetOut(log);
        UnityEngine.Random.InitState(seed);
        Program.Setup();
        SceneManager.LoadScene(sceneName);
        PlayerLoop.Frame("1");
    }

    public static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            PlayerLoop.Frame(line);
        }
    }

    public static GameObject Hero { get { return BattleMaster.playerToken; } }
    public static Weapon Gun { get { return Hero.Control().actor.primaryWeapon; } }

    public static string Text(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>
    /// The active root objects whose name begins so, as the printed screen lists them.
    /// </summary>
    public static int Count(string namePrefix)
    {
        return PlayerLoop.Screen().Split('\n').Count(line => line.StartsWith(namePrefix));
    }

    /// <summary>
    /// An active copy of the trooper prefab at the given point.
    /// </summary>
    public static GameObject Trooper(float x, float y)
    {
        GameObject prefab = GameObject.Find("Director").GetComponent<Director>().enemySpawns[0];
        GameObject trooper = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        trooper.SetActive(true);
        return trooper;
    }

    public static void Near(float expected, float actual, float tolerance = 0.01f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }
}
