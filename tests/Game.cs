using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as Program does, with fresh PlayerPrefs and a fixed random seed, drives it with
// the host's commands and reads back what it shows.
public class Game
{
    public static readonly string[] SeasonTeams = { "Bayview Otters", "Cedar Pioneers", "Harbor Gulls", "Ironwood Rams", "Juniper Foxes", "Lakeside Herons",
        "Mesa Bison", "Northgate Owls", "Oakridge Lynx", "Pinecrest Badgers", "Quarry Ravens", "Redfield Stallions" };

    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    public Game(bool keepPrefs = false)
    {
        if (!keepPrefs) PlayerPrefs.UseFile(null);
        Random.InitState(7);
        System.Console.SetOut(Output);
        Host = new Host(Output);
        Host.Start();
    }

    public static Game WithTeam()
    {
        return new Game().Run("FreshLaunchController.SetTeamName Hawks", "press Create Team");
    }

    //A season against the twelve weakest teams, its continue window open
    public static Game WithSeason()
    {
        Game game = WithTeam().Run("press League");
        foreach (string team in SeasonTeams) game.Run("press " + team);
        return game.Run("press Start Season");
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

    //Lets the match clock run out, once play is on, and fades back to the menus
    public Game EndMatch()
    {
        Run("MatchStateManager.Match_Time 0.1");
        for (int i = 0; i < 300 && Application.loadedLevel == 1; i++) Host.Frames(1);
        return Run("frames 12");
    }

    //Puts the input player with the ball at x, where a shot from x > -10 is within scoring range
    public Game Carry(float x, float z = 0)
    {
        mPlayerControl player = MatchController.instance.GetInputPlayer();
        player.transform.position = new Vector3(x, 0, z);
        player.NM_Agent.destination = player.transform.position;
        if (mBall.instance.owner != player) mBallStateManager.instance.MakeOwned(player);
        return Run("frames 1");
    }

    public Game ScoreForPlayer()
    {
        return Carry(-14).Run("MatchController.Shoot", "frames 15");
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
