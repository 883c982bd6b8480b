// Replacement for the EncryptedPlayerPrefs plug-in: each int is kept in PlayerPrefs with an MD5 check
// of its key, its value and a private salt, so that a value edited by hand reads as 0.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    const string salt = "soul-salt";

    static string Check(string key, string value)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key + "|" + value + "|" + salt)));
    }

    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, value + "|" + Check(key, value.ToString()));
    }

    public static int GetInt(string key)
    {
        string[] stored = PlayerPrefs.GetString(key).Split('|');
        int value;
        return stored.Length == 2 && stored[1] == Check(key, stored[0]) && int.TryParse(stored[0], out value) ? value : 0;
    }
}
