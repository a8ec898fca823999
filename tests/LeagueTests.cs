/*
 * Covers the league screens: picking twelve opponents for a new season, the continue window with
 * saved results and rankings, and the confirm screen before a season match. Tests press buttons by
 * name through Game, then read mUILeagueManager fields, saved season data and label text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeagueTests
{
    static mTeamsButton Entry(string team)
    {
        // Only team buttons with _ID 0 and set data qualify, and First throws if no entry has that
        // display name.
        return Engine.allObjects.Select(go => go.GetComponent<mTeamsButton>()).First(b => b != null && b._ID == 0 && b._Data != null && b._Data._Display_Name == team);
    }

    [Fact]
    public void NewSeasonLocksStrongTeamsFillsSlotsInOrderAndStartsWithTwelve()
    {
        Game game = Game.WithTeam().Run("press League");
        Transform list = mUILeagueManager.instance._Unselected_Point.transform;
        // Ratings are read in child order: 24 teams, listed strongest first.
        List<int> shown = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<mTeamsButton>()._Data._Rating).ToList();
        Assert.Equal(24, shown.Count);
        Assert.Equal(shown.OrderByDescending(r => r), shown);
        // Westbrook Falcons can be picked but Yarrow Knights is locked, so pressing it leaves slot
        // 1 empty.
        Assert.True(Entry("Westbrook Falcons").GetComponent<Button>().interactable);
        Assert.False(Entry("Yarrow Knights").GetComponent<Button>().interactable);
        game.Run("press Yarrow Knights");
        Assert.Null(mUILeagueManager.instance.season_Team_1._Data);

        // Picks fill slots in order, first into slot 1 and second into slot 2, and the two teams
        // average 51.
        game.Run("press Bayview Otters", "press Cedar Pioneers");
        Assert.Equal("Bayview Otters", mUILeagueManager.instance.season_Team_1._Data._Display_Name);
        Assert.Equal("Cedar Pioneers", mUILeagueManager.instance.season_Team_2._Data._Display_Name);
        Assert.Equal("51", Game.TextOf("Average Rating"));

        // Pressing Slot 1 chooses it for the next pick, so Harbor Gulls replaces Bayview Otters,
        // the Otters are released, and the average moves to 53.
        game.Run("press Slot 1", "press Harbor Gulls");
        Assert.Equal("Harbor Gulls", mUILeagueManager.instance.season_Team_1._Data._Display_Name);
        Assert.False(Entry("Bayview Otters").isClaimed);
        Assert.Equal("53", Game.TextOf("Average Rating"));

        // With two slots filled, Start Season does nothing: no season starts and the New Season
        // window stays.
        game.Run("press Start Season");
        Assert.False(mDataManager.instance.isSeasonActive());
        Assert.Contains("New Season/Start Season", game.Show());

        // After Slot 3 is chosen, the ten remaining teams fill slots 3 to 12.
        game.Run("press Slot 3");
        foreach (string team in Game.SeasonTeams.Where(t => t != "Cedar Pioneers" && t != "Harbor Gulls")) game.Run("press " + team);
        game.Run("press Start Season");

        Assert.True(mDataManager.instance.isSeasonActive());
        // Saved order follows the slots, so slot 1's Harbor Gulls is entry 0 of twelve.
        Assert.Equal("Harbor Gulls", mDataManager.instance.LoadSeasonData()[0]._Display_Name);
        Assert.Equal(12, mDataManager.instance.LoadSeasonData().Count);
        Assert.Contains("Continue Season/continue_Current_Game: Game 1", game.Show());
        Assert.DoesNotContain("New Season/", game.Show());
    }

    [Fact]
    public void ContinueWindowShowsTheSavedSeasonAndNewLeagueStartsOver()
    {
        Game game = Game.WithSeason();
        // Two games with the same stats double each total: face-offs 2 and 1 give 4 - 2, ground
        // balls 12, and 0.75 matches 6 saves over 8 shots on goal.
        mTeamStats stats = new mTeamStats { _Goals = 3, _Shots = 5, _Shots_On_Goal = 4, _Saves = 3, _Face_Off_Wins = 2, _Face_Off_Loses = 1, _Turnovers = 1, _Ground_Balls = 6 };
        // Arguments are goals for, then against, so 3 - 1 and 2 - 0 are two wins: record 2 - 0,
        // streak 2W, next game 3.
        mDataManager.instance.RecordSeasonGame(3, 1, stats);
        mDataManager.instance.RecordSeasonGame(2, 0, stats);
        // Back then League rebuilds the window from the saved data.
        game.Run("press Back", "press League");

        string screen = game.Show();
        Assert.Contains("continue_Season_Field: Season 1", screen);
        Assert.Contains("continue_Current_Game: Game 3", screen);
        // Game 3 is against the third saved team, Harbor Gulls.
        Assert.Contains("continue_Current_Info: Hawks \nvs\nHarbor Gulls", screen);
        Assert.Contains("continue_Team_Rating: Rank #12", screen);
        Assert.Contains("continue_Enemy_Team_Rating: Rank #: 23", screen);
        Assert.Contains("_Stats_Record: RECORD:\t2 - 0", screen);
        Assert.Contains("_Stats_Streak: STREAK:\t2W", screen);
        Assert.Contains("_Stats_Faceoffs: FO: \t4 - 2", screen);
        Assert.Contains("_Stats_Save_Percent: SAVE %:\t0.75", screen);
        Assert.Contains("_Stats_Groundballs: GB: \t12", screen);

        game.Run("press Team Rankings");
        List<mTeamRankingBulb> rows = Engine.allObjects.Select(go => go.GetComponent<mTeamRankingBulb>()).Where(b => b != null && b.gameObject.activeInHierarchy).ToList();
        // 25 rows are listed: one is Hawks at #12, drawn in the selected colour.
        Assert.Equal(25, rows.Count);
        mTeamRankingBulb mine = rows.Single(r => r._Name_Text.text == "Hawks");
        Assert.Equal("#12", mine._Rank_Text.text);
        Assert.Equal(mine._Selected_Color, mine._Background.color);

        // New League drops the season: wins 0, game counter 1, and the new-season window replaces
        // the rankings.
        game.Run("press New League");
        Assert.False(mDataManager.instance.isSeasonActive());
        Assert.Equal(0, mDataManager.instance.GetWinsCurrentSeason());
        Assert.Equal(1, mDataManager.instance.GetCurrentSeasonGame());
        Assert.Contains("New Season/Start Season", game.Show());
        Assert.DoesNotContain("Team Rankings/", game.Show());
    }

    [Fact]
    public void ConfirmScreenDressesBothTeamsTogglesColoursAndBeginsTheMatch()
    {
        Game game = Game.WithSeason().Run("press Next Game");
        mUILeagueManager league = mUILeagueManager.instance;
        mTeamData otters = mDataManager.instance.LoadSeasonData()[0];
        Assert.Equal("Bayview Otters", Game.TextOf("Away Team"));
        Assert.Equal("Game 1", Game.TextOf("Game Info"));
        // Opponents are listed with the goalie at index 9, and the player's side starts with
        // Middie_1 at index 0.
        Assert.Equal(otters.Goalie._Name, league.confirm_Enemys_Player[9]._Name_Text.text);
        Assert.Equal(GameController.instance._Team_Data.Middie_1._Name, league.confirm_Players_Player[0]._Name_Text.text);
        Assert.True(league._Player_Object_1.gameObject.activeSelf && league._Player_Object_2.gameObject.activeSelf);
        // The home model wears the player's base colour, and the away model takes the opponent's
        // helmet, base colour and left-handed pose.
        Assert.Equal(GameController.instance._Team_Data._Base_Uniform_Color, league._Player_Object_1._Upper_Material.color);
        Assert.Equal("Helmet_" + otters._Head_Uniform_ID, league._Player_Object_2._Head_Material.name);
        Assert.Equal(otters._Base_Uniform_Color, league._Player_Object_2._Base_Color);
        Assert.True(league._Player_Object_2._Animator.GetBool("Left_Handed"));

        // Each press flips the GameController flag: when set, the away red becomes 1 - r, and a
        // second press restores it.
        game.Run("press Invert Away Colors");
        Assert.True(GameController.instance._Match_Opponnet_Color_Invert);
        Assert.Equal(1 - otters._Base_Uniform_Color.r, league._Player_Object_2._Base_Color.r, 3);
        game.Run("press Invert Away Colors");
        Assert.False(GameController.instance._Match_Opponnet_Color_Invert);
        Assert.Equal(otters._Base_Uniform_Color, league._Player_Object_2._Base_Color);

        // Begin stores the opponent, loads level 1 and sets a mMatchStandard interface.
        game.Run("press Begin", "frames 15");
        Assert.Same(otters, GameController.instance.enemy_Team_Data);
        Assert.Equal(1, Application.loadedLevel);
        Assert.IsType<mMatchStandard>(GameController.instance.active_Interface);
    }
}
