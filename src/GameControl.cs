/*
 * The game's saved state. One GameControl object is kept across scene loads: control is the first
 * one made, and a second one destroys itself. Every game scene that loads (all but "MainMenu" and
 * "Loading") is recorded as LevelName and saved, so that Continue resumes there and a death
 * restarts that scene. Save and Load keep one XML file under Application.persistentDataPath.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    public static GameControl control;

    public string LevelName = string.Empty;
    public string Difficulty = "Normal";
    public string ResSelected = "Medium";
    public string MotionBlurSelected = "On";
    public string HDRSelected = "ON";
    public float SliderValue = 1;
    public float RimaHealthValue = 60;
    public float HuvaEnergy = 75;

    void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (control != this || scene.name == "MainMenu" || scene.name == "Loading")
        {
            return;
        }
        LevelName = scene.name;
        Save();
    }

    string FilePath()
    {
        return Path.Combine(Application.persistentDataPath, "playerInfo.xml");
    }

    public void Save()
    {
        PlayerData data = new PlayerData();
        data.LevelName = LevelName;
        data.Difficulty = Difficulty;
        data.ResSelected = ResSelected;
        data.MotionBlurSelected = MotionBlurSelected;
        data.HDRSelected = HDRSelected;
        data.SliderValue = SliderValue;
        data.RimaHealthValue = RimaHealthValue;
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream file = File.Create(FilePath()))
        {
            new XmlSerializer(typeof(PlayerData)).Serialize(file, data);
        }
    }

    public void Load()
    {
        if (!File.Exists(FilePath()))
        {
            return;
        }
        PlayerData data;
        using (FileStream file = File.OpenRead(FilePath()))
        {
            data = (PlayerData)new XmlSerializer(typeof(PlayerData)).Deserialize(file);
        }
        LevelName = data.LevelName ?? string.Empty;
        Difficulty = data.Difficulty;
        ResSelected = data.ResSelected;
        MotionBlurSelected = data.MotionBlurSelected;
        HDRSelected = data.HDRSelected;
        SliderValue = data.SliderValue;
        RimaHealthValue = data.RimaHealthValue;
    }

    public class PlayerData
    {
        public string LevelName;
        public string Difficulty;
        public string ResSelected;
        public string MotionBlurSelected;
        public string HDRSelected;
        public float SliderValue;
        public float RimaHealthValue;
    }
}
