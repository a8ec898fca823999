using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstStartCreatesTheTeamAndOpensTheMainMenu()
    {
        Game game = new Game();
        Assert.Contains("New Team/Title: Name your team", game.Show());
        Assert.DoesNotContain("Main Menu/", game.Show());

        game.Run("FreshLaunchController.SetTeamName Hawks", "press Create Team");

        string screen = game.Show();
        Assert.Contains("Main Menu/Team Name: Hawks", screen);
        Assert.DoesNotContain("New Team/", screen);
        Assert.True(mDataManager.instance.isTeamCreated());
        Assert.Equal(10, GameController.instance._Team_Data.GetTeamData().FindAll(p => p._Name.Contains(" ")).Count);
        Assert.Contains("sound Background_1: Main_Menu_Theme", screen);
    }
}
