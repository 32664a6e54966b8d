/*
 * Extension and helper methods for GameObjects, lists, arrays, strings and dictionaries used
 * across the game. Control is the hub: GOActor and most other files reach a MonoControl and its
 * CombatEntity through it. The RandomThing overloads pick an index with Common.Roll, and the
 * dictionary overload goes through ListValues first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using static DebugSceneHandler;

public static class Extensions
{
    // lazy extensions

    public static void Activate(this GameObject thingy)
    {
        thingy.SetActive(true);
    }

    public static CombatEntity GOActor(this GameObject input)
    {
        // An object without a MonoControl makes Control return null, so reading actor then throws.
        return Control(input).actor;
    }

    public static List<T> ArrayToList<T>(this T[] array)
    {
        List<T> arrayList = new List<T>();
        foreach (T item in array) { arrayList.Add(item); }
        return arrayList;
    }

    /// <summary>
    /// Adds an item only if it is not already present, checked with Contains; a repeat is logged as
    /// a warning instead.
    /// </summary>
    public static void AddToList<T>(List<T> listIn, T addedThing)
    {
        if (listIn.Contains(addedThing) is false)
        {
            listIn.Add(addedThing);
        }
        else Debug.LogWarning("Common::AddToList: " + addedThing?.ToString() + " already on list.");
    }

    public static void AddMany<T>(this List<T> importList, T thing1, T thing2)
    {
        importList.Add(thing1);
        importList.Add(thing2);
    }

    public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3)
    {
        importList.AddMany(thing1, thing2);
        importList.Add(thing3);
    }

    public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3, T thing4)
    {
        importList.AddMany(thing1, thing2);
        importList.AddMany(thing3, thing4);
    }

    public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3, T thing4, T thing5)
    {
        importList.Add(thing1);
        importList.Add(thing2);
        importList.Add(thing3);
        importList.Add(thing4);
        importList.Add(thing5);
    }

    /// <summary>
    /// Copies importList into targetList and returns targetList. With duplicates true, each item
    /// goes through AddToList, which skips and logs items targetList already holds; with false,
    /// every item is appended.
    /// </summary>
    public static List<T> AddMany<T>(this List<T> importList, List<T> targetList, bool duplicates)
    {
        if (duplicates is true)
        {
            foreach (T duplicant in importList)
            {
                AddToList(targetList, duplicant);
            }
        }
        else if (duplicates is false)
        {
            foreach (T item in importList)
            {
                targetList.Add(item);
            }
        }
        return targetList;
    }

    public static string Capitalize(this string stringIn)
    {
        // Upper-cases the first character only, so "rifle" becomes "Rifle"; the string needs at
        // least one character, because Substring(0, 1) throws on an empty one.
        return stringIn.Substring(0, 1).ToUpper() + stringIn.Substring(1, stringIn.Length - 1);
    }

    public static MonoControl Control(this GameObject go)
    {
        return go.GetComponent<MonoControl>();
    }

    public static List<T> CloneList<T>(this List<T> importList)
    {
        List<T> clonedList = new List<T>(); 
        // An empty source logs an error but still returns a new empty list; the items are the same
        // references, not copies.
        if (importList.Count > 0)
        {
            foreach (T duplicant in importList)
            {
                clonedList.Add(duplicant);
            }
        }
        else if (importList.Count is 0)
        {
            Debug.LogError("Extensions::CloneList<T>(): Cloning blank list");
        }
        return clonedList;
    }

    public static List<Value> ListValues<Key, Value>(this Dictionary<Key, Value> dictionaryIn)
    {
        return new List<Value>(dictionaryIn.Values);
    }

    public static T RandomThing<T>(this List<T> listIn)
    {
        // Roll excludes its maximum, so a list of 3 gives index 0, 1 or 2; an empty list gives 0
        // and the indexer throws.
        ushort listLengthFactor = Common.Roll((ushort)listIn.Count);
        return listIn[listLengthFactor];
    }

    public static T RandomThing<T>(this T[] arrayIn)
    {
        int arrayLength = arrayIn.Length;
        return arrayIn[Common.Roll((ushort)arrayLength)];
    }

    public static Value RandomThing<Key, Value>(this Dictionary<Key, Value> dictionaryIn)
    {
        return dictionaryIn.ListValues().RandomThing();
    }

    public static void RemoveTo<T>(this List<T> source, T thingy, List<T> moveTo)
    {
        // thingy is added to moveTo even when source did not hold it.
        source.Remove(thingy);
        moveTo.Add(thingy);
    }

    public static void CheckAdd<Key, Value>(this Dictionary<Key, Value> dictIn, Key keyIn, Value valueIn)
    {
        // A key already present is logged instead of added, whatever its value.
        if (dictIn.ContainsKey(keyIn) is false)
        {
            dictIn.Add(keyIn, valueIn);
        }
        else Debug.LogError("Tried to add duplicate entry to dictionary: " +  keyIn);
    }

    /// <summary>
    /// Builds a new dictionary with the same keys and value references, so a change to a stored
    /// object shows in both.
    /// </summary>
    public static Dictionary<T1, T2> ShallowCopy<T1, T2>(this Dictionary<T1, T2> origin)
    {
        Dictionary<T1, T2> copiedDictionary = new Dictionary<T1, T2>();
        foreach (KeyValuePair<T1, T2> item in origin)
        {
            copiedDictionary.Add(item.Key, item.Value);
        }
        return copiedDictionary;
    }
}
