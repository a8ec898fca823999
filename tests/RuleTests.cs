/*
 * Checks rules that need no UI: hex colour parsing, simulated results between rated teams, and how
 * the season streak counts.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void HexColoursReadAsRgb()
    {
        // FF gives 255/255 = 1, 80 gives 128/255 ≈ 0.502, and 00 gives 0.
        Color c = mConstants.hexToColor("FF8000");
        Assert.Equal(1f, c.r, 3);
        Assert.Equal(128 / 255f, c.g, 3);
        Assert.Equal(0f, c.b, 3);
    }

    [Fact]
    public void SimulatedGamesFavourTheHigherRating()
    {
        // A fixed seed makes the 2000 runs repeatable, and 90 against 60 must go to the stronger
        // second team 90% to 97.5% of the time, with equal ratings near half.
        Random.InitState(1);
        mTeamData strong = new mTeamData { _Rating = 90 }, weak = new mTeamData { _Rating = 60 }, even = new mTeamData { _Rating = 60 };
        int strong_Wins = 0, even_Wins = 0;
        for (int i = 0; i < 2000; i++)
        {
            if (mConstants.PlayTwoTeamsBehindScenes(weak, strong) == 2) strong_Wins++;
            if (mConstants.PlayTwoTeamsBehindScenes(even, weak) == 1) even_Wins++;
        }
        Assert.InRange(strong_Wins, 1800, 1950);
        Assert.InRange(even_Wins, 900, 1100);
    }

    [Fact]
    public void StreakCountsLossesDownAndATieEndsIt()
    {
        Game game = Game.WithSeason();
        mTeamStats none = new mTeamStats();
        // A 2 - 1 win then two losses leave the streak at -2, shown as 2L, and a 1 - 1 tie then
        // resets it, counts one tie and makes game 5 next.
        mDataManager.instance.RecordSeasonGame(2, 1, none);
        mDataManager.instance.RecordSeasonGame(0, 1, none);
        mDataManager.instance.RecordSeasonGame(0, 3, none);
        Assert.Equal(-2, mDataManager.instance.GetStreakCurrentSeason());
        game.Run("press Back", "press League");
        Assert.Equal("STREAK:\t2L", Game.TextOf("_Stats_Streak"));

        mDataManager.instance.RecordSeasonGame(1, 1, none);
        Assert.Equal(0, mDataManager.instance.GetStreakCurrentSeason());
        Assert.Equal(1, mDataManager.instance.GetTiesCurrentSeason());
        Assert.Equal(5, mDataManager.instance.GetCurrentSeasonGame());
        Assert.False(mDataManager.instance.isTournementActive());
    }
}
