/*
 * Loads the single save lazily from SaveData.json under persistentDataPath with System.Text.Json,
 * including public fields since the data are fields, or makes a new one with defaults if there is
 * no file. Fields absent from the file keep their initial values. Save creates the folder if
 * needed and overwrites the file.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// セーブデータ。最初に使うときに読み込み、Saveで書き込む
/// </summary>
public class SaveData
{
    public int highScore = 0;               //ハイスコア
    public bool isFirstPlay = true;         //初回起動
    public int nextStage = 1;               //次に遊べるステージ

    static readonly JsonSerializerOptions option = new JsonSerializerOptions { IncludeFields = true };
    static string path { get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); } }

    private static SaveData instance;
    public static SaveData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = File.Exists(path) ? JsonSerializer.Deserialize<SaveData>(File.ReadAllText(path), option) : new SaveData();
            }
            return instance;
        }
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, JsonSerializer.Serialize(this, option));
    }
}
