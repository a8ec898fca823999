/*
 * Covers the tournament after the season: the sixteen-team bracket, progress after a win or a
 * loss, placement coins, and a team rated too low to enter. AfterSeason jumps to game 12 and plays
 * it out to make the tournament active, while other tests switch it on through the TOURN_ACTIVE
 * pref and mDataManager calls. Round results are read by round number, 1 to 5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentTests
{
    //Plays the season's twelfth game in the arena, which makes the tournament active
    static Game AfterSeason()
    {
        // Back then League reopen the continue window so it shows game 12 before Begin.
        Game game = Game.WithSeason().Run("mDataManager.SetCurrentSeasonGame 12", "press Back", "press League", "press Next Game", "press Begin", "frames 15");
        return game.EndMatch().Run("press League");
    }

    [Fact]
    public void AfterTheSeasonTheBracketOfSixteenLeadsToTheNextGame()
    {
        Game game = AfterSeason();
        Assert.True(mDataManager.instance.isTournementActive());
        string screen = game.Show();
        // Seed 1 meets seed 16 in game 1, Hawks are team 2 of game 5, and their first opponent is
        // Ashford Hornets.
        Assert.Contains("Round 1 Game 1/Seed 1: 1", screen);
        Assert.Contains("Round 1 Game 1/Team 1: Lions", screen);
        Assert.Contains("Round 1 Game 1/Seed 2: 16", screen);
        Assert.Contains("Round 1 Game 5/Team 2: Hawks", screen);
        Assert.Contains("Tournament Control/Label: Start Match", screen);
        Assert.DoesNotContain("Placement/", screen);

        game.Run("press Start Match");
        Assert.Equal("Ashford Hornets", Game.TextOf("Away Team"));
        Assert.Equal("TOURNAMENT 1", Game.TextOf("Game Info"));
        Assert.Equal("Hornets", GameController.instance.enemy_Team_Data._Name);
    }

    [Fact]
    public void AWonGameShowsTheNextRoundWithThePlayersTeam()
    {
        Game game = AfterSeason().Run("press Start Match", "press Begin", "frames 45");
        // A 1 - 0 win sets the game number to 2, puts Hawks in round 2 as team 1 of game 3, and
        // makes coins 135.
        game.ScoreForPlayer().EndMatch().Run("press League");

        Assert.Equal(2, mDataManager.instance.GetTournementGameNumber());
        Assert.Contains(mDataManager.instance.GetTournementTeams(2), t => t.isPlayerTeam);
        string screen = game.Show();
        Assert.Contains("Round 2 Game 3/Team 1: Hawks", screen);
        Assert.Contains("Tournament Control/Label: Start Match", screen);
        Assert.Equal(25 + 110, mDataManager.instance.GetCoins());
    }

    [Fact]
    public void ALossSimulatesTheRestAndTheNextPressEndsTheTournament()
    {
        // Ending without a goal counts as a loss, so the rest is simulated down to one round-5
        // team and the control reads New Season.
        Game game = AfterSeason().Run("press Start Match", "press Begin", "frames 15").EndMatch().Run("press League");

        Assert.True(mDataManager.instance.GetPlayerLose());
        Assert.Equal(5, mDataManager.instance.GetTournementGameNumber());
        Assert.Single(mDataManager.instance.GetTournementTeams(5));
        Assert.NotEqual("", Game.TextOf("Winner"));
        Assert.Contains("Tournament Control/Label: New Season", game.Show());
        Assert.DoesNotContain(mDataManager.instance.GetTournementTeams(2), t => t.isPlayerTeam);

        // New Season ends both tournament and season, moves to season 2 and returns to the main
        // menu.
        game.Run("press New Season");
        Assert.False(mDataManager.instance.isTournementActive());
        Assert.False(mDataManager.instance.isSeasonActive());
        Assert.Equal(2, mDataManager.instance.GetCurrentSeason());
        Assert.Contains("Main Menu/Team Name: Hawks", game.Show());
    }

    [Theory]
    [InlineData(2, 3, "3rd", 500)]
    [InlineData(4, 1, "1st", 2000)]
    public void PlacementPaysItsCoins(int rounds_Won_Before, int place, string text, int coins)
    {
        // Builds a bracket directly: TOURN_ACTIVE on, GenerateTournement, then one recorded win
        // per round with OpenUI after each.
        Game game = Game.WithTeam();
        PlayerPrefs.SetInt("TOURN_ACTIVE", 1);
        mDataManager.instance.GenerateTournement();
        for (int won = 1; won <= rounds_Won_Before; won++)
        {
            mDataManager.instance.RecordTournementGame(true);
            game.Run("MainMenuController.OpenUI");
        }
        game.Run("press League");
        // With 2 wins, a loss in round 3 gives 3rd and 500 coins, while 4 wins record no loss and
        // give 1st and 2000.
        if (rounds_Won_Before < 4)
        {
            // An opponent from the current round is made the last winner before the loss is
            // recorded.
            GameController.instance._Last_Game_Winner = mDataManager.instance.GetTournementTeams(rounds_Won_Before + 1).First(t => !t.isPlayerTeam);
            mDataManager.instance.RecordTournementGame(false);
            game.Run("press Back", "press League");
        }

        Assert.Equal(place, mDataManager.instance.GetTournementPlacement(1));
        Assert.Equal(text, Game.TextOf("Place"));
        game.Run("press New Season", "frames 30");
        Assert.Equal(coins, mDataManager.instance.GetCoins());
        Assert.False(mDataManager.instance.isTournementActive());
    }

    [Fact]
    public void ATeamOutOfTheTopSixteenHasTheWholeBracketSimulated()
    {
        Game game = Game.WithTeam();
        // Rating 40 keeps Hawks out of the bracket: place shows 25, the whole bracket runs to one
        // winner, and Continue closes the tournament.
        GameController.instance._Team_Data._Rating = 40;
        PlayerPrefs.SetInt("TOURN_ACTIVE", 1);
        game.Run("press League");

        Assert.Equal("25", Game.TextOf("Place"));
        Assert.DoesNotContain(mDataManager.instance.GetTournementTeams(1), t => t.isPlayerTeam);
        Assert.Single(mDataManager.instance.GetTournementTeams(5));
        game.Run("press Continue");
        Assert.False(mDataManager.instance.isTournementActive());
    }
}
