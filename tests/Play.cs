using System;
using ScriptableCore;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in has one player: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string Scene => SceneManager.GetActiveScene().name;
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static string Run(string command) => Program.Run(command);
    public static void Wait(float seconds) => Program.Wait(seconds);

    /// <summary>
    /// Starts the game, picks the language and loads the scene as the game's scripts do.
    /// </summary>
    public static void Load(string scene, string language = "EN_uk")
    {
        Program.Start();
        Run("flag " + language);
        if (scene == "mainStory") return;
        SceneManager.LoadScene(scene);
        Wait(2 * Program.Frame);
    }

    /// <summary>
    /// How often the event is raised from now on, through a listener of this scene.
    /// </summary>
    public static Func<int> Count(GameEvent gameEvent)
    {
        var go = new GameObject("counter");
        go.SetActive(false);
        var listener = go.AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        var count = 0;
        listener.Response.AddListener(() => count++);
        go.SetActive(true);
        return () => count;
    }
}
