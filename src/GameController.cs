/*
 * Holds level progress in one object that persists across scenes. Awake keeps the first instance
 * and destroys later copies. Start lists scene names from the build settings and reads NextLevel
 * from ThePit.sav in the persistent data path, or falls back to firstLevel. Save writes NextLevel
 * as one Int32, Load reads it back, and Delete removes the file and loads firstLevel.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{
    /// <summary>
    /// This static reference marks the surviving instance; a copy that finds it already set
    /// destroys itself.
    /// </summary>
    public static GameController instance;
    public int firstLevel = 4;
    public int NextLevel;
    public int currentFloor;
    /// <summary>
    /// Update copies this value into currentFloor every frame.
    /// </summary>
    public int nextFloor = -99;
    public bool created = false;
    public Text floor;
    public Scene activeScene;
    public List<string> Scenes = new List<string>();

    void Awake()
    {
        Application.targetFrameRate = 60;
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    private void Start()
    {
        // The loop runs before the coroutine's first yield, so Scenes is already full when
        // StartCoroutine returns.
        StartCoroutine(ListScenePopulator());
        if (File.Exists(Application.persistentDataPath + "/ThePit.sav"))
        {
            Load();
        }
        else
        {
            NextLevel = firstLevel;
        }
    }
    private void Update()
    {
        currentFloor = nextFloor;
        activeScene = SceneManager.GetActiveScene();

        if (activeScene.name == "InterStage")
        {
        }
    }
    public void LoadScene()
    {
        // NextLevel is used as a build index, not as a scene name.
        SceneManager.LoadScene(NextLevel, LoadSceneMode.Single);
    }
    IEnumerator ListScenePopulator()
    {
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(
            SceneUtility.GetScenePathByBuildIndex(i));
            Scenes.Add(name);
        }
        yield return Scenes;
    }
    public void Save()
    {
        // OpenOrCreate does not truncate, so the four bytes written here replace the file's first
        // four bytes.
        FileStream file = File.Open(Application.persistentDataPath + "/ThePit.sav", FileMode.OpenOrCreate);
        BinaryWriter writer = new BinaryWriter(file);

        StoredData data = new StoredData();
        data.NextLevel = NextLevel;

        // BinaryWriter writes the int as four little-endian bytes, which is what ReadInt32 in Load
        // expects.
        writer.Write(data.NextLevel);
        writer.Flush();
        file.Close();
    }
    public void Load()
    {
        FileStream file = File.Open(Application.persistentDataPath + "/ThePit.sav", FileMode.OpenOrCreate);
        BinaryReader reader = new BinaryReader(file);
        StoredData data = new StoredData();
        // ReadInt32 throws EndOfStreamException if the file holds fewer than four bytes.
        data.NextLevel = reader.ReadInt32();
        NextLevel = data.NextLevel;
        file.Close();
    }
    public void Delete()
    {
        if (File.Exists(Application.persistentDataPath + "/ThePit.sav"))
        {
            File.Delete(Application.persistentDataPath + "/ThePit.sav");
        }
        // After the save file is removed, play restarts from the scene at build index firstLevel.
        SceneManager.LoadScene(firstLevel, LoadSceneMode.Single);
    }
}
/// <summary>
/// This holds NextLevel only between its assignment and the write or read.
/// </summary>
[System.Serializable]
class StoredData
{
    public int NextLevel;
}
