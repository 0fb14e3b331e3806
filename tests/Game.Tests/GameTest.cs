using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from fresh PlayerPrefs and an empty engine; Boot() runs the start program's boot to the open main menu.
/// </summary>
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
    }

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // TimeScale's pause count is static and outlives Engine.Reset: a fresh game starts unpaused.
        while (TimeScale.GetCurIsPause()) TimeScale.SetPause(false);
    }

    protected static void Boot() => Assert.True(Scenes.RunToMainMenu(_ => { }));

    /// <summary>Boots, running onUIScene when UIScene has loaded: after the first scene's Awake and Start, before the main menu reads the save.</summary>
    protected static void Boot(Action onUIScene)
    {
        UnityAction<Scene, LoadSceneMode> loaded = (scene, mode) => { if (scene.name == "UIScene") onUIScene(); };
        SceneManager.sceneLoaded += loaded;
        try { Boot(); } finally { SceneManager.sceneLoaded -= loaded; }
    }

    protected static void Frames(int count) => Engine.Steps(count);

    /// <summary>A finger (the mouse's first button) down at a screen point for a frame, then up for a frame.</summary>
    protected static void Tap(Vector2 at)
    {
        Input.PressPointer(at);
        Frames(1);
        Input.ReleasePointer();
        Frames(1);
    }

    /// <summary>A click on a button as the event system sends it (to its EventTriggerListener, its Button) at the finger's
    /// lifting a frame on, then 1.2 s in 8 frames: Data locks clicks for half a second after, a panel turns its roles for
    /// 1.1 s, the level goal reveals its start in 5 frames.</summary>
    protected static void Click(Component button)
    {
        Frames(1);
        ExecuteEvents.PointerClick(button.gameObject);
        Engine.Steps(8, 0.15f);
    }

    protected static int Count(int itemId) => LItemManager.Instance.GetItem(itemId).Count;

    /// <summary>What is logged as errors (and warnings) while run runs.</summary>
    protected static string Errors(Action run)
    {
        var errors = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(errors);
        try { run(); } finally { Console.SetError(stderr); }
        return errors.ToString();
    }

    /// <summary>How many scenes load while run runs.</summary>
    protected static int Loads(Action run)
    {
        int loads = 0;
        UnityAction<Scene, LoadSceneMode> loaded = (scene, mode) => loads++;
        SceneManager.sceneLoaded += loaded;
        try { run(); } finally { SceneManager.sceneLoaded -= loaded; }
        return loads;
    }

    public void Dispose() => Engine.Reset();
}
