/*
 * Fans calls out to the storage classes. Init calls ApplyOption on five stores, Reset resets the
 * option and play stores, and Logout clears three stores.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataStorage
{
    public static class Manager
    {
        public static void Init()
        {
            Option_Game.ApplyOption();
            Option_Sound.ApplyOption();
            Battle.ApplyOption();
            PlayInfo.ApplyOption();
            Option_ChatLanguage.ApplyOption();
        }

        public static void Reset(bool _with_user_info = false)
        {
            // The saved ID and password are wiped only when the caller passes true. The default
            // call keeps them.
            if (_with_user_info)
            {
                User.Reset();
            }

            // Option_Push is reset here but has no ApplyOption call in Init.
            Option_Game.Reset(false);
            Option_Sound.Reset();
            Option_Push.Reset();
            Option_ChatLanguage.Reset();
            Battle.Reset();
            PlayInfo.Reset();
        }

        public static void Logout()
        {
            Battle.Logout();
            PlayInfo.Logout();
            Option_ChatLanguage.Logout();
        }
    }
}
