using System.IO;
using System.Linq;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean world: the example's scenes, a fresh SDK and the given save.</summary>
public abstract class World
{
    protected readonly StringWriter output = new();

    protected void Start(GameManager.ProgramRunMode mode = GameManager.ProgramRunMode.Game_SDKFunc, string save = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        if (save != null)
        {
            PlayerPrefs.SetString("SaveData", save);
        }
        PlayerPrefs.Save();
        Restart(mode);
    }

    /// <summary>A new run of the game that keeps what the last one saved.</summary>
    protected void Restart(GameManager.ProgramRunMode mode = GameManager.ProgramRunMode.Game_SDKFunc)
    {
        Engine.Reset();
        TJSDKBase.Instance = new TJSDKBase();
        TJMain.Instance = new TJMain();
        System.Console.SetOut(output);
        Scenes.Register(mode);
        SceneManager.LoadScene("GameMenu");
        Engine.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Player.Do(command);
        }
    }

    protected static void Play(int level)
    {
        LevelSelect.LoadLevel(level);
        Engine.Frame();
    }

    protected static GameManager Game => GameManager.Instance;
    protected static GameObject Find(string name) => Player.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static string Sprite(string name) => Get<Image>(name).sprite.name;
    protected static string Saved => PlayerPrefs.GetString("SaveData");

    /// <summary>Whether a skin item's marker shows it chosen.</summary>
    protected static bool Chosen(string item) => Find(item).transform.GetChild(0).gameObject.activeSelf;

    /// <summary>The shown markers of a level button: Finished, Current or Locked.</summary>
    protected static string Marker(string level)
    {
        var button = Find(level).transform;
        return string.Join(",", Enumerable.Range(0, button.childCount).Select(button.GetChild)
            .Where(t => t.gameObject.activeSelf && t.name != "Number").Select(t => t.name));
    }
}
