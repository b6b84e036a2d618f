/*
 * Persists data in two ways: whole JSON strings are kept as files in a saves folder under
 * Application.persistentDataPath, and flags are kept in PlayerPrefs as 0/1 integers, with each
 * array spread over one key per index.
 */
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static string dataPath => Application.persistentDataPath;

    public static string[] getSaves()
    {
        string path = Path.Combine(dataPath, "saves");
        // Returns full paths of every .json file, or an empty array when the folder has never been
        // created.
        return Directory.Exists(path) ? Directory.GetFiles(path, "*.json") : new string[0];
    }
    public static string Load(string pathName)
    {
        string path = Path.Combine(dataPath, "saves");

        // A missing file returns null, so callers need a null check.
        if(File.Exists(Path.Combine(path, pathName + ".json")))
        {
            Debug.Log("Loading ... " + Path.Combine(dataPath, pathName));
            StreamReader reader = new StreamReader(Path.Combine(path, pathName + ".json"), true);
            string save = reader.ReadToEnd();
            reader.Close();
            return save;
        }
        return null;

    }
    public static void SaveLevel(string save, string pathName)
    {
        string path = Path.Combine(dataPath, "saves");

        if(!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        Debug.Log("Saving to" + Path.Combine(dataPath, pathName));

        // With append set to false, an earlier save with the same name is overwritten, and
        // WriteLine adds a trailing newline.
        StreamWriter writer = new StreamWriter(Path.Combine(path, pathName + ".json"), false);

        writer.WriteLine(save);
        writer.Close();
    }

    // ---------------------------bools--------------------------
    public static bool GetBool(string name) 
    {
        // A key that was never set reads as 0 through GetInt, so it counts as false.
        if (PlayerPrefs.GetInt(name) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value? 1 : 0);
    }
    public static bool[] GetBoolArray(string name, int arrayLength)
    {
        // The length is not stored, so the caller passes it; keys are the name followed by the
        // index, such as name0 and name1.
        bool[] newArray = new bool[arrayLength];
        for (int i = 0; i < newArray.Length; i++)
        {
            newArray[i] = GetBool(name + i);
        }
        return newArray;
    }
    public static void SetBoolArray(string name, bool[] arrayValue)
    {
        for (int i = 0; i < arrayValue.Length; i++)
        {
            SetBool(name + i, arrayValue[i]);
        }
    }

}
