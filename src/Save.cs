using UnityEngine;

/// <summary>
/// The game's save calls, over PlayerPrefs. A bool is kept as 1 or 0 and a bool array as a string of
/// 1s and 0s, one for each entry.
/// </summary>
public class Save {

    public static void SaveInt(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SaveBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static void SaveBoolArray(string key, bool[] values) {
        string saved = string.Empty;
        for (int i = 0; i < values.Length; i++) {
            saved += values[i] ? "1" : "0";
        }
        PlayerPrefs.SetString(key, saved);
    }

    public static void DeleteAll() {
        PlayerPrefs.DeleteAll();
    }

}
