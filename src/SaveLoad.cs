using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the saved numbers, the best score at index 0, in a file under
/// Application.persistentDataPath, one number a line.
/// </summary>
public static class SaveLoad
{
    static string SavePath => Path.Combine(Application.persistentDataPath, "save.txt");

    public static void Save(int[] data)
    {
        File.WriteAllLines(SavePath, Array.ConvertAll(data, number => number.ToString()));
    }

    /// <summary>
    /// Returns null when nothing was saved yet.
    /// </summary>
    public static int[] Load()
    {
        if (!File.Exists(SavePath))
            return null;
        return Array.ConvertAll(File.ReadAllLines(SavePath), int.Parse);
    }
}
