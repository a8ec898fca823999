/*
 * Checks start-up: a first launch asks for a team name before the main menu, and a second launch
 * on the same prefs file skips that step. It also checks that the mute pref silences the menu
 * theme and that the FPS label and debug keys respond.
 */
using System.IO;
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

    [Fact]
    public void SecondStartWithTheSamePrefsFileOpensTheMainMenuWithTheSavedTeamAndCoins()
    {
        string file = Path.GetTempFileName();
        // GetTempFileName creates the file, so it is deleted to leave only an unused path for
        // UseFile.
        File.Delete(file);
        PlayerPrefs.UseFile(file);
        new Game(keepPrefs: true).Run("FreshLaunchController.SetTeamName Hawks", "press Create Team", "mDataManager.SetCoins 1234");
        string roster = GameController.instance._Team_Data.Goalie._Name;

        // keepPrefs stops Game from switching to a null prefs file, so the same file is picked
        // again before the second launch.
        PlayerPrefs.UseFile(file);
        string screen = new Game(keepPrefs: true).Show();

        Assert.Contains("Main Menu/Team Name: Hawks", screen);
        Assert.Contains("Main Menu/Coins: 1234", screen);
        Assert.DoesNotContain("New Team/", screen);
        // An equal goalie name shows the saved roster was loaded rather than made anew.
        Assert.Equal(roster, GameController.instance._Team_Data.Goalie._Name);
        File.Delete(file);
    }

    [Fact]
    public void MutedMenuPlaysNoTheme()
    {
        PlayerPrefs.UseFile(null);
        // The mute pref is set before Game is built with keepPrefs, so it is already in place when
        // the menu starts.
        PlayerPrefs.SetInt("IS_MUTED", 1);
        Game game = new Game(keepPrefs: true);
        Assert.DoesNotContain("Main_Menu_Theme", game.Show());
    }

    [Fact]
    public void FpsLabelAndDebugKeys()
    {
        Game game = Game.WithTeam();
        Assert.DoesNotContain("GUI:", game.Show());

        game.Run("GameController.ShowFPS true", "frames 30");
        // After 30 frames the label reads about 30-something ms per frame.
        Assert.Matches(@"GUI: 3\d\.\d ms \(\d+ fps\)", game.Show());

        game.Run("key F1");
        Assert.Contains("Debug.Break: play paused", game.Output.ToString());

        // BackQuote clears the saved team, so isTeamCreated turns false.
        game.Run("key BackQuote");
        Assert.False(mDataManager.instance.isTeamCreated());
    }
}
