/*
 * Base class for the scene tests. It resets shared static state, drives the game through text
 * commands, and reads objects, components and database rows. Tests run one at a time because the
 * game state is static and shared.
 */
using System;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the host's scenes and commands, on a fresh database in its own working folder.
public abstract class Play
{
    protected Play()
    {
        // Each test gets a new temporary folder as its current directory.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("game").FullName);
        // These statics persist between tests in the same process, so they are reset here.
        World.quit = false;
        Time.timeScale = 1;
        Menu.toggle = false;
        Input.held.Clear();
        // A discharging level of 0.8 keeps the low-battery alarm from pausing the game.
        Game.Command("battery 0.8 Discharging");
        Game.Begin();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Game.Command(command);
    }

    protected static void Go(string scene)
    {
        SMGameEnvironment.Instance.SceneManager.LoadScreen(scene);
        // Tests inspect the loaded scene only after these two frames have passed.
        Do("frames 2");
    }

    // The lobby, then the mission of missionbtn0 after the jet clip.
    protected static void Mission()
    {
        Go("U2");
        Do("click missionbtn0", "frames 190");
    }

    protected static GameObject Find(string name) => Game.Find(name);
    /// <summary>
    /// Returns false for an object that is missing as well as for one that is inactive.
    /// </summary>
    protected static bool Shown(string name) => World.objects.Any(o => o.name == name && o.activeInHierarchy);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string Sql(string query)
    {
        using var connection = new SqliteConnection("URI=file:" + Game.Database);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = query;
        using var row = command.ExecuteReader();
        // Returns the first row joined with "|", or null when there is no row, as for UPDATE.
        return row.Read() ? string.Join("|", Enumerable.Range(0, row.FieldCount).Select(row.GetValue)) : null;
    }
}
