/*
 * SetIntArray writes the string that GetIntArray later splits and parses back; only a missing key
 * falls back to length copies of defaultValue.
 */
using UnityEngine;

/// <summary>
/// Int arrays kept in PlayerPrefs as one comma-separated string.
/// </summary>
public static class PlayerPrefsExtend
{
    public static int[] GetIntArray(string key, int defaultValue, int length)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            int[] values = new int[length];
            for (int i = 0; i < length; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
        // With the key present, length and defaultValue are ignored, so "3,0,7" gives {3, 0, 7}; a
        // saved empty array is stored as "", which int.Parse rejects.
        return System.Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
