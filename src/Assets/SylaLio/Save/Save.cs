/*
 * Wraps Unity's JsonUtility to store objects as JSON text files under
 * Application.persistentDataPath. Save creates or overwrites the file, logs any exception and
 * rethrows it. Load fills a ref argument and returns true on success. It returns false if the file
 * is missing, or if reading or parsing throws.
 */
using UnityEngine;
using System.IO;


namespace SylaLio
{
    public static class SaveAPI
    {

        public static string Serialize<T>(T obj)
        {
            return JsonUtility.ToJson(obj);
        }

        public static T Deserialize<T>(string ser)
        {
            return JsonUtility.FromJson<T>(ser);
        }

        public static void Save<T>(T obj, string fileName)
        {
            try
            {
                // FileMode.Create truncates an existing file, so each save replaces the earlier
                // contents entirely.
                using (StreamWriter writer = new StreamWriter(new FileStream(Path.Combine(Application.persistentDataPath, fileName), FileMode.Create)))
                {
                    string ser = Serialize<T>(obj);
                    writer.Write(ser);
                    writer.Dispose();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
                // The exception is rethrown with its original stack after logging, so callers
                // still see the failure.
                throw;
            }
        }
        public static bool Load<T>(string fileName, ref T t)
        {
            if (System.IO.File.Exists(Path.Combine(Application.persistentDataPath, fileName)))
            {
                using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(Application.persistentDataPath, fileName), FileMode.Open)))
                {
                    try
                    {
                        string json = reader.ReadToEnd();
                        // t is assigned only after parsing succeeds, so a parse failure leaves the
                        // caller's value as it was.
                        t = Deserialize<T>(json);
                        reader.Dispose();
                        return true;
                    }
                    catch (System.Exception)
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
