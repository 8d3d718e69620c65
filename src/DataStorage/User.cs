/*
 * Stores the login ID and password in ObscuredPrefs under fixed keys, and a first-play flag in
 * plain PlayerPrefs. Load calls return an empty string when nothing is saved.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataStorage
{
    public static class User
    {
        public static void SaveID(string _value)
        {
            ObscuredPrefs.SetString("user_id", _value);
        }

        public static string LoadID()
        {
            return ObscuredPrefs.GetString("user_id", string.Empty);
        }

        public static void SavePassward(string _value)
        {
            ObscuredPrefs.SetString("user_passward", _value);
        }

        public static string LoadPassward()
        {
            return ObscuredPrefs.GetString("user_passward", string.Empty);
        }

        public static void SaveFirstPlay()
        {
            PlayerPrefs.SetInt("first_play", 1);
        }

        public static bool IsFirstPlay()
        {
            // A missing key reads as 0, so IsFirstPlay returns true until SaveFirstPlay has stored
            // 1.
            int _value = PlayerPrefs.GetInt("first_play", 0);
            if (_value > 0) return false;
            return true;
        }

        /// <summary>
        /// Writes empty strings over the credentials rather than deleting the keys. The first_play
        /// flag is left untouched.
        /// </summary>
        public static void Reset()
        {
            SaveID(string.Empty);
            SavePassward(string.Empty);
        }
    } // End of User
}
