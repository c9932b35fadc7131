using UnityEngine;

/// <summary>
/// Reads back what Save wrote. A missing int or bool loads as 0 or false; a bool array that was never
/// saved loads as null.
/// </summary>
public class Load {

    public static int LoadInt(string key) {
        return PlayerPrefs.GetInt(key);
    }

    public static bool LoadBool(string key) {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static bool[] LoadBoolArray(string key) {
        if (!PlayerPrefs.HasKey(key)) {
            return null;
        }
        string saved = PlayerPrefs.GetString(key);
        bool[] values = new bool[saved.Length];
        for (int i = 0; i < values.Length; i++) {
            values[i] = saved[i] == '1';
        }
        return values;
    }

}
