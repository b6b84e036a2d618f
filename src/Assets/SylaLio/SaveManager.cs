/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0, and stores arrays of them as separate
 * keys made by appending each index to the name.
 */
using UnityEngine;

namespace SylaLio
{
    public static class save
    {

        #region Booleans
        public static bool GetBool(string name)
        {
            // Any positive stored int reads as true; a missing key yields PlayerPrefs' default of
            // 0 and so reads as false.
            return PlayerPrefs.GetInt(name) > 0;
        }
        /// <summary>
        /// Save a boolean under a specific name
        /// </summary>
        public static void SetBool(string name, bool value)
        {
            PlayerPrefs.SetInt(name, value ? 1 : 0);
        }

        /// <summary>
        /// Entries come from keys name0, name1 and so on up to arrayLength-1; keys never written
        /// read as false.
        /// </summary>
        public static bool[] GetBoolArray(string name, int arrayLength)
        {
            bool[] rt = new bool[arrayLength];
            for (int i = 0; i < rt.Length; i++)
            {
                rt[i] = GetBool(name + i);
            }
            return rt;
        }

        public static void SetBoolArray(string name, bool[] arrayValue)
        {
            for (int i = 0; i < arrayValue.Length; i++)
            {
                SetBool(name + i, arrayValue[i]);
            }
        }
        #endregion
    }
}
