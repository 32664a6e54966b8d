/*
 * Saves and loads one save file in the platform's persistent data folder using BinaryFormatter.
 * Save writes whatever SaveData the Master singleton currently holds and overwrites any earlier
 * file. Load runs only when FilesExist finds that file, and it replaces Master's SaveData with the
 * object read back. While loading, a SaveTypes binder vets each type the stream names, and a type
 * outside the allowed set throws SerializationException. Master.staticMaster must be assigned
 * before either call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class IO
{
    string path = Application.persistentDataPath + "/";
    string saveName = "savegame";
    string suffix = ".save";

    public void Save()
    {
        // Save, Load and FilesExist each build the same path from path, saveName and suffix, so
        // changing one of these fields moves all three to the new file.
        string savePath = path + saveName + suffix;
        BinaryFormatter formatter = new BinaryFormatter();
        using FileStream stream = new FileStream(savePath, FileMode.Create);

        SaveData output = Master.staticMaster.saveFile;

        formatter.Serialize(stream, output);
    }

    public void Load()
    {
        if (FilesExist())
        {
            string savePath = path + saveName + suffix;
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder has to be set before Deserialize, because the formatter asks it to
            // resolve each type it reads from the stream.
            formatter.Binder = new SaveTypes();
            using FileStream stream = new FileStream(savePath, FileMode.Open);
            Master.staticMaster.saveFile = (SaveData)formatter.Deserialize(stream);
        }
    }

    public bool FilesExist()
    {
        if(File.Exists(path + saveName + suffix))
        {
            return true;
        }
        return false;
    }
}

[System.Serializable]
public class SaveData
{
    public string fileName;
    public CampaignMaster campaignMaster;
}

/// <summary>
/// Lets a save file name only the game's own data types, the engine's values and lists of them;
/// any other type in the file stops the load.
/// </summary>
class SaveTypes : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Appending the assembly name lets Type.GetType search that assembly; it returns null for
        // a type it cannot find, and that null is rejected just like a disallowed type.
        Type named = Type.GetType(typeName + ", " + assemblyName);
        if (named == null || !Allowed(named))
        {
            throw new SerializationException("Not a save type: " + typeName);
        }
        return named;
    }

    /// <summary>
    /// Unwraps recursively: for a field of type List&lt;Planet&gt;, the generic definition must be
    /// List&lt;&gt;, and then Planet itself is checked, passing because it lives in SaveData's
    /// assembly. Any other generic type, such as a Dictionary, is refused.
    /// </summary>
    static bool Allowed(Type type)
    {
        if (type.IsArray)
        {
            return Allowed(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            return type.GetGenericTypeDefinition() == typeof(List<>) && Allowed(type.GetGenericArguments()[0]);
        }
        return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(SaveData).Assembly || type.Assembly == typeof(Vector2).Assembly;
    }
}
