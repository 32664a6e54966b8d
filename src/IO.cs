using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class IO
{
    string path = Application.persistentDataPath + "/";
    string saveName = "savegame";
    string suffix = ".save";

    public void Save()
    {
        string savePath = path + saveName + suffix;
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = new FileStream(savePath, FileMode.Create);

        SaveData output = Master.staticMaster.saveFile;

        formatter.Serialize(stream, output);
        stream.Close();
    }

    public void Load()
    {
        if (FilesExist())
        {
            string savePath = path + saveName + suffix;
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(savePath, FileMode.Open);
            Master.staticMaster.saveFile = (SaveData)formatter.Deserialize(stream);
            stream.Close();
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
