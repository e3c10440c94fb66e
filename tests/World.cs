using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as a fresh install, with saved values in a file of its own, and
/// plays it through the start's commands.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    private readonly StringWriter errors = new StringWriter();

    protected World()
    {
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Console.SetOut(log);
        Console.SetError(errors);
        Scenes.Boot();
    }

    // No script threw.
    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.DoesNotContain("   at ", errors.ToString());
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    protected static NetworkPlayer Me
    {
        get { return Get<NetworkPlayer>("me"); }
    }

    protected static InventoryController Inventory
    {
        get { return UnityEngine.Object.FindObjectOfType<InventoryController>(); }
    }

    // A later start of the program on the same saved values, up to the lobby.
    protected static void Restart()
    {
        Scenes.Boot();
        Do("wait 0.1");
    }

    protected static void ToLobby()
    {
        Do("wait 0.1", "type NameInput Rex", "click Lobby.OnSaveNick", "click Lobby.OnCloseSettings");
    }

    protected static void ToWorld()
    {
        ToLobby();
        Do("click Lobby.JoinOrCreateRoom", "wait 0.1");
    }

    protected static void ToArena()
    {
        ToLobby();
        Do("click Lobby.JoinOrCreateArena", "wait 0.2");
    }
}
