using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The running game's tables, and the saved game in the persistent data folder.
/// </summary>
public static class GameCore {
    private const string SaveVersion = "1";

    public static DataBase DataBase { get; private set; }

    private static string SavePath {
        get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
    }

    public static void Create(int campaignIndex) {
        DataBase = new DataBase(campaignIndex);
    }

    /// <summary>
    /// A save written by another version of the game is dropped; its first line is its version.
    /// </summary>
    public static void VersionCheck() {
        if (CheckSaveExistance() && File.ReadLines(SavePath).FirstOrDefault() != SaveVersion) {
            File.Delete(SavePath);
        }
    }

    public static bool CheckSaveExistance() {
        return File.Exists(SavePath);
    }
}
