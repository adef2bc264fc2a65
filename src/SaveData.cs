/*
 * A lazily created singleton holding five dictionaries that are stored as JSON strings through
 * EncryptedPlayerPrefs. Create sets that class's keys before calling Load, so it must run before
 * any read or write, and the Instance getter ensures it does. Load reads the sections in a fixed
 * order and, at the first missing one, resets everything to defaults and returns false. Save
 * writes every section plus the version and then flushes PlayerPrefs. Save times are kept
 * separately as a binary DateTime string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SaveData {
    /// <summary>
    /// This value is used only when no version is stored. Save writes back whatever Load read.
    /// </summary>
    private const int VERSION = 100;

    private int version;

    public Dictionary<string, int> playerData = new Dictionary<string, int>();
    public Dictionary<int, int> achievementData = new Dictionary<int, int>();
    public Dictionary<int, int> itemData = new Dictionary<int, int>();
    public Dictionary<int, int> skillData = new Dictionary<int, int>();
    public Dictionary<string, int> storeProductData = new Dictionary<string, int>();
    private static SaveData _Instance = null;
    //インスタンス作成
    public static SaveData Create()
    {
        SaveData pg = new SaveData();

        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        //リソースデータを取得
        pg.Load();

        return pg;
    }

    //インスタンス取得
    public static SaveData Instance
    {
        get
        {
            if (_Instance == null) {
                _Instance = Create();
            }
            return _Instance;
        }
    }

    public void Init()
    {
        playerData.Clear();
        achievementData.Clear();
        itemData.Clear();
        skillData.Clear();
        storeProductData.Clear();

        // After a reset only the player section holds entries: maxlife and life, both 10.
        playerData.Add("maxlife",10);
        playerData.Add("life", 10);
    }
    /*
     * 読み込み
     */
    public bool Load()
    {
        version = EncryptedPlayerPrefs.GetInt("VERSION", VERSION);

        string data = EncryptedPlayerPrefs.GetString("playerdata", null);
        // Sections already filled by FromJson are discarded here, because Init clears every
        // dictionary. For example, a missing "item" entry empties the player and achievement data
        // that were just loaded.
        if (data == null)
        {
            Debug.Log("error playerdata");
            Init();
            return false;
        }
        playerData.FromJson(data);

        data = EncryptedPlayerPrefs.GetString("achievement", null);
        if (data == null)
        {
            Debug.Log("error achievement");
            Init();
            return false;
        }
        achievementData.FromJson(data);

        data = EncryptedPlayerPrefs.GetString("item", null);
        if (data == null)
        {
            Debug.Log("error item");
            Init();
            return false;
        }
        itemData.FromJson(data);

        data = EncryptedPlayerPrefs.GetString("skill", null);
        if (data == null)
        {
            Debug.Log("error skill");
            Init();
            return false;
        }
        skillData.FromJson(data);

        data = EncryptedPlayerPrefs.GetString("store_product", null);
        if (data == null)
        {
            Debug.Log("error store_product");
            Init();
            return false;
        }
        storeProductData.FromJson(data);

        Debug.Log("load OK");

        return true;
    }

    /*
     * 保存
     */
    public void Save()
    {
        EncryptedPlayerPrefs.SetInt("VERSION",version);
        EncryptedPlayerPrefs.SetString("playerdata",playerData.ToJson());
        EncryptedPlayerPrefs.SetString("achievement", achievementData.ToJson());
        EncryptedPlayerPrefs.SetString("item",itemData.ToJson());
        EncryptedPlayerPrefs.SetString("skill", skillData.ToJson());
        EncryptedPlayerPrefs.SetString("store_product", storeProductData.ToJson());

        // Writes the pending PlayerPrefs values to storage.
        PlayerPrefs.Save();
    }
    public void SaveTime()
    {
        DateTime d = System.DateTime.Now;
        Debug.Log(d);
        // ToBinary keeps the DateTimeKind, so FromBinary in GetSaveTime restores the same local
        // time.
        EncryptedPlayerPrefs.SetString("saveTime", d.ToBinary().ToString());
    }
    public System.DateTime GetSaveTime()
    {
        // When no time was ever saved, the default string encodes the current time, so the result
        // is "now".
        DateTime fadeday = System.DateTime.Now;  // 現在の時間で代用
        string fadedaystr = fadeday.ToBinary().ToString();
        String loadstr = EncryptedPlayerPrefs.GetString("saveTime", fadedaystr);  // PlayerPrefsの値
        DateTime retTime = System.DateTime.FromBinary(Convert.ToInt64(loadstr));

        return retTime;
    }
}
