using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Writes SaveData as XML under Application.persistentDataPath. ContinueSaveLoad uses the same
/// Read and Write for its own file.
/// </summary>
public static class SaveLoad
{
    const string sFileName = "SaveData.xml";

    public static void Save()
    {
        Write(sFileName, SaveData.Data);
    }

    /// <summary>
    /// Reads the whole file again on every call. With no file the current values stay.
    /// </summary>
    public static void Load()
    {
        SaveData.Profile Loaded = (SaveData.Profile)Read(sFileName, typeof(SaveData.Profile));
        if (Loaded != null)
        {
            SaveData.Data = Loaded;
            SaveData.bLoadedProperly = true;
        }
    }

    public static void DeleteFile()
    {
        File.Delete(FilePath(sFileName));
    }

    internal static string FilePath(string sFile)
    {
        return Path.Combine(Application.persistentDataPath, sFile);
    }

    internal static void Write(string sFile, object Data)
    {
        using (StreamWriter Writer = new StreamWriter(FilePath(sFile)))
        {
            new XmlSerializer(Data.GetType()).Serialize(Writer, Data);
        }
    }

    /// <summary>
    /// Returns null when the file is missing or cannot be read, so the caller keeps what it has.
    /// </summary>
    internal static object Read(string sFile, System.Type DataType)
    {
        if (!File.Exists(FilePath(sFile)))
        {
            return null;
        }
        try
        {
            using (StreamReader Reader = new StreamReader(FilePath(sFile)))
            {
                return new XmlSerializer(DataType).Deserialize(Reader);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("ERROR : COULD NOT READ " + sFile + " : " + e.Message + "\n");
            return null;
        }
    }
}
