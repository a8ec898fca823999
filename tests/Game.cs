using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as Program does, with fresh PlayerPrefs and a fixed random seed, and reads back
// what the host printed.
public class Game
{
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    public Game(bool keepPrefs = false)
    {
        if (!keepPrefs) PlayerPrefs.UseFile(null);
        Random.InitState(7);
        Host = new Host(Output);
        Host.Start();
    }

    public static Game WithTeam()
    {
        Game game = new Game();
        game.Run("FreshLaunchController.SetTeamName Hawks", "press Create Team");
        return game;
    }

    public Game Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
        return this;
    }

    public string Show()
    {
        Output.GetStringBuilder().Clear();
        Host.Show();
        return Output.ToString();
    }

    public static T Find<T>(string name) where T : Component
    {
        return Engine.allObjects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    public static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }
}
