using System.IO;

/// <summary>
/// The file of the run in progress, written through SaveLoad's Read and Write.
/// </summary>
public static class ContinueSaveLoad
{
    const string sFileName = "ContinueSave.xml";

    public static void Save()
    {
        SaveLoad.Write(sFileName, ContinueSaveData.Data);
    }

    public static void Load()
    {
        ContinueSaveData.Snapshot Loaded = (ContinueSaveData.Snapshot)SaveLoad.Read(sFileName, typeof(ContinueSaveData.Snapshot));
        if (Loaded != null)
        {
            ContinueSaveData.Data = Loaded;
            ContinueSaveData.bLoadedProperly = true;
        }
    }

    public static void DeleteFile()
    {
        File.Delete(SaveLoad.FilePath(sFileName));
    }
}
