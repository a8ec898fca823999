/*
 * Keeps the single-player career in PlayerPrefs and holds the league read from a CSV. InitData
 * must run before any saved list is loaded, because season and tournament lists store team names
 * and are matched against _Teams_Data. The player's team is stored as a marker and resolved to
 * GameController._Team_Data. A season is counted game by game until the game number passes 12,
 * which switches the tournament on. The tournament keeps one team list per round, starting with
 * the sixteen seeds in round 1, and EndTournement wipes the tournament and the season's totals
 * before starting the next season. Most setters call PlayerPrefs.Save at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the league's teams and keeps the player's team, coins, season and tournament in
/// PlayerPrefs. Made by GameController; the last one made is the instance.
/// </summary>
public class mDataManager
{
    /// <summary>
    /// Set by each constructor, so the instance is whichever mDataManager was created last.
    /// </summary>
    public static mDataManager instance;

    public List<mTeamData> _Teams_Data = new List<mTeamData>();

    /// <summary>
    /// Caches one sprite per id, so repeated lookups return the same object.
    /// </summary>
    private Dictionary<int, Sprite> _Icons = new Dictionary<int, Sprite>();

    //Stands for the player's team in the saved team lists
    private const string PLAYER_TEAM_KEY = "*";

    public mDataManager()
    {
        instance = this;
    }

    /// <summary>
    /// Reads the teams from GameController.csvTeamData, one a line: name, display name, rating,
    /// flag id, three hex colours and four uniform ids. Rosters get random names and speeds
    /// around the team's rating. A saved team is loaded into GameController._Team_Data.
    /// </summary>
    public void InitData()
    {
        _Teams_Data.Clear();
        // Splits on '\n' only; the Trim below removes the '\r' that CRLF files leave at each line
        // end.
        string[] lines = GameController.instance.csvTeamData.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] f = lines[i].Trim().Split(',');
            // Lines with fewer than 11 comma fields, such as blank or trailing lines, are skipped;
            // extra fields are ignored.
            if (f.Length < 11)
                continue;
            mTeamData team = new mTeamData();
            team._Name = f[0];
            team._Display_Name = f[1];
            team._Rating = int.Parse(f[2]);
            team._Team_Flag_ID = int.Parse(f[3]);
            // The three hex strings are passed as they are and kept for SaveTeam.
            team.SetColors(f[4], f[5], f[6]);
            team._Upper_Uniform_ID = int.Parse(f[7]);
            team._Lower_Uniform_ID = int.Parse(f[8]);
            team._Head_Uniform_ID = int.Parse(f[9]);
            team._Stick_Uniform_ID = int.Parse(f[10]);
            // A null names list makes every player's name random.
            team.SetTeamData(MakeRoster(null, team._Rating));
            _Teams_Data.Add(team);
        }

        // The saved player team is kept apart from _Teams_Data, which holds only CSV teams.
        if (isTeamCreated())
            GameController.instance._Team_Data = LoadTeam();
    }

    //Ten players in GetTeamData order; names are kept when given
    public static List<mPlayerData> MakeRoster(List<string> n_Names, int n_Rating)
    {
        mFormationManager.Position_Names[] order = {
            mFormationManager.Position_Names.Midfielder_1, mFormationManager.Position_Names.Midfielder_2, mFormationManager.Position_Names.Midfielder_3,
            mFormationManager.Position_Names.Attacker_1, mFormationManager.Position_Names.Attacker_2, mFormationManager.Position_Names.Attacker_3,
            mFormationManager.Position_Names.Defender_1, mFormationManager.Position_Names.Defender_2, mFormationManager.Position_Names.Defender_3,
            mFormationManager.Position_Names.Goalie };
        List<mPlayerData> roster = new List<mPlayerData>();
        for (int i = 0; i < order.Length; i++)
        {
            // A given names list must hold at least ten entries; name i goes to position order[i],
            // matching the indices that SaveTeam writes.
            string name = n_Names != null ? n_Names[i] : mRandomNameGenerator.instance.GetName();
            // Random.Range with ints excludes its maximum, so the spread is -5 to +5. For example,
            // rating 97 plus 5 gives 102, which is clamped to 99.
            int speed = Mathf.Clamp(n_Rating + Random.Range(-5, 6), 0, 99);
            roster.Add(new mPlayerData(name, order[i], speed));
        }
        return roster;
    }

    #region Player Team
    public bool isTeamCreated()
    {
        return PlayerPrefs.GetInt("TEAM_CREATED", 0) == 1;
    }

    public void SaveTeam(mTeamData team)
    {
        PlayerPrefs.SetString("TEAM_NAME", team._Name);
        PlayerPrefs.SetInt("TEAM_RATING", team._Rating);
        PlayerPrefs.SetInt("TEAM_FLAG", team._Team_Flag_ID);
        // Comma-joined hex strings that LoadTeam splits back in the same order.
        PlayerPrefs.SetString("TEAM_COLORS", team._Base_Hex + "," + team._Primary_Hex + "," + team._Secondary_Hex);
        PlayerPrefs.SetString("TEAM_UNIFORM", team._Upper_Uniform_ID + "," + team._Lower_Uniform_ID + "," + team._Head_Uniform_ID + "," + team._Stick_Uniform_ID);
        List<mPlayerData> roster = team.GetTeamData();
        // Names are saved by roster index; LoadTeam reads back indices 0 to 9.
        for (int i = 0; i < roster.Count; i++)
            PlayerPrefs.SetString("TEAM_PLAYER_" + i, roster[i]._Name);
        // The created flag is written after the team data, and isTeamCreated checks it.
        PlayerPrefs.SetInt("TEAM_CREATED", 1);
        PlayerPrefs.Save();
    }

    public mTeamData LoadTeam()
    {
        mTeamData team = new mTeamData();
        team.isPlayerTeam = true;
        // Only one name is saved, so the display name is the same as the name.
        team._Name = team._Display_Name = PlayerPrefs.GetString("TEAM_NAME");
        team._Rating = PlayerPrefs.GetInt("TEAM_RATING");
        team._Team_Flag_ID = PlayerPrefs.GetInt("TEAM_FLAG");
        string[] colors = PlayerPrefs.GetString("TEAM_COLORS").Split(',');
        team.SetColors(colors[0], colors[1], colors[2]);
        string[] uniform = PlayerPrefs.GetString("TEAM_UNIFORM").Split(',');
        team._Upper_Uniform_ID = int.Parse(uniform[0]);
        team._Lower_Uniform_ID = int.Parse(uniform[1]);
        team._Head_Uniform_ID = int.Parse(uniform[2]);
        team._Stick_Uniform_ID = int.Parse(uniform[3]);
        List<string> names = new List<string>();
        for (int i = 0; i < 10; i++)
            names.Add(PlayerPrefs.GetString("TEAM_PLAYER_" + i));
        // Only names are saved, so player speeds are rolled again around the saved rating on every
        // load.
        team.SetTeamData(MakeRoster(names, team._Rating));
        return team;
    }

    public int GetCoins() { return PlayerPrefs.GetInt("COINS", 0); }
    public void SetCoins(int coins) { PlayerPrefs.SetInt("COINS", coins); PlayerPrefs.Save(); }
    public bool IsGameBought() { return PlayerPrefs.GetInt("GAME_BOUGHT", 0) == 1; }
    public void SetGameBought(bool bought) { PlayerPrefs.SetInt("GAME_BOUGHT", bought ? 1 : 0); PlayerPrefs.Save(); }

    //Blank placeholder flag per id
    public Sprite GetIconSprite(int id)
    {
        if (!_Icons.ContainsKey(id))
            _Icons[id] = new Sprite("Flag_" + id);
        return _Icons[id];
    }

    //Ranks every team and the player's by rating, highest first
    public void UpdateAllTeamRanks()
    {
        List<mTeamData> all = new List<mTeamData>(_Teams_Data);
        all.Add(GameController.instance._Team_Data);
        // Comparing c2 to c1 reverses CompareTo so the greatest team comes first and gets
        // _Position 1. List.Sort is not stable, so equal teams may swap places.
        all.Sort((c1, c2) => c2.CompareTo(c1));
        for (int i = 0; i < all.Count; i++)
            all[i]._Position = i + 1;
    }
    #endregion

    #region Season
    public int GetCurrentSeason() { return PlayerPrefs.GetInt("SEASON_NUMBER", 1); }
    public bool isSeasonActive() { return PlayerPrefs.GetInt("SEASON_ACTIVE", 0) == 1; }
    public void setSeasonActive() { PlayerPrefs.SetInt("SEASON_ACTIVE", 1); PlayerPrefs.Save(); }
    public void setSeasonInactive() { PlayerPrefs.SetInt("SEASON_ACTIVE", 0); PlayerPrefs.Save(); }
    public int GetCurrentSeasonGame() { return PlayerPrefs.GetInt("SEASON_GAME", 1); }
    public void SetCurrentSeasonGame(int game) { PlayerPrefs.SetInt("SEASON_GAME", game); PlayerPrefs.Save(); }

    public void ConfirmSeasonData(List<mTeamData> teams)
    {
        // Stored by team name with the player's team as the marker, so InitData must have loaded
        // the same CSV teams before LoadSeasonData.
        PlayerPrefs.SetString("SEASON_TEAMS", SaveTeamList(teams));
        PlayerPrefs.Save();
    }

    public List<mTeamData> LoadSeasonData()
    {
        return LoadTeamList(PlayerPrefs.GetString("SEASON_TEAMS"));
    }

    public int GetWinsCurrentSeason() { return PlayerPrefs.GetInt("SEASON_WINS", 0); }
    public int GetLosesCurrentSeason() { return PlayerPrefs.GetInt("SEASON_LOSES", 0); }
    public int GetTiesCurrentSeason() { return PlayerPrefs.GetInt("SEASON_TIES", 0); }
    public int GetStreakCurrentSeason() { return PlayerPrefs.GetInt("SEASON_STREAK", 0); }
    public int GetFaceOffWinsCurrentSeasons() { return PlayerPrefs.GetInt("SEASON_FO_WINS", 0); }
    public int GetFaceOffLosesCurrentSeason() { return PlayerPrefs.GetInt("SEASON_FO_LOSES", 0); }
    public int GetShotsCurrentSeason() { return PlayerPrefs.GetInt("SEASON_SHOTS", 0); }
    public int GetGoalsCurrentSeason() { return PlayerPrefs.GetInt("SEASON_GOALS", 0); }
    public int GetShotsOnGOalCurrentSeason() { return PlayerPrefs.GetInt("SEASON_SOG", 0); }
    public int GetGoalSavesCurrentSeason() { return PlayerPrefs.GetInt("SEASON_SAVES", 0); }
    public int GetTurnoversCurrentSeason() { return PlayerPrefs.GetInt("SEASON_TURNOVERS", 0); }
    public int GetGroundballsCurrentSeason() { return PlayerPrefs.GetInt("SEASON_GROUNDBALLS", 0); }

    /// <summary>
    /// The keys zeroed by ClearCurrentSeasonData; the season number and the game counter are not
    /// among them.
    /// </summary>
    private static readonly string[] SEASON_STATS = { "SEASON_WINS", "SEASON_LOSES", "SEASON_TIES", "SEASON_STREAK", "SEASON_FO_WINS", "SEASON_FO_LOSES",
        "SEASON_SHOTS", "SEASON_GOALS", "SEASON_SOG", "SEASON_SAVES", "SEASON_TURNOVERS", "SEASON_GROUNDBALLS" };

    public void ClearCurrentSeasonData()
    {
        for (int i = 0; i < SEASON_STATS.Length; i++)
            PlayerPrefs.SetInt(SEASON_STATS[i], 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds a played season game: the record, the streak (wins up, losses down, a tie ends it),
    /// the team's stats, and the next game; after the twelfth the tournament becomes active.
    /// </summary>
    public void RecordSeasonGame(int goals_For, int goals_Against, mTeamStats stats)
    {
        int streak = GetStreakCurrentSeason();
        if (goals_For > goals_Against)
        {
            Add("SEASON_WINS", 1);
            // For example, a win after a streak of 3 makes 4, and a win after a streak of -2 makes
            // 1.
            streak = streak > 0 ? streak + 1 : 1;
        }
        else if (goals_For < goals_Against)
        {
            Add("SEASON_LOSES", 1);
            // For example, a loss after a streak of 2 makes -1, and a loss after -1 makes -2.
            streak = streak < 0 ? streak - 1 : -1;
        }
        else
        {
            Add("SEASON_TIES", 1);
            streak = 0;
        }
        PlayerPrefs.SetInt("SEASON_STREAK", streak);
        // The stats are the player's team's counts for this one match, added onto the season
        // totals.
        Add("SEASON_FO_WINS", stats._Face_Off_Wins);
        Add("SEASON_FO_LOSES", stats._Face_Off_Loses);
        Add("SEASON_SHOTS", stats._Shots);
        Add("SEASON_GOALS", stats._Goals);
        Add("SEASON_SOG", stats._Shots_On_Goal);
        Add("SEASON_SAVES", stats._Saves);
        Add("SEASON_TURNOVERS", stats._Turnovers);
        Add("SEASON_GROUNDBALLS", stats._Ground_Balls);

        SetCurrentSeasonGame(GetCurrentSeasonGame() + 1);
        // After the twelfth game the counter reads 13, which is greater than 12, so the tournament
        // is switched on; the season's active flag is left as it is.
        if (GetCurrentSeasonGame() > 12)
            PlayerPrefs.SetInt("TOURN_ACTIVE", 1);
        PlayerPrefs.Save();
    }

    private void Add(string key, int amount)
    {
        // A missing key counts as 0, so the first Add creates the key.
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
    }
    #endregion

    #region Tournement
    public bool isTournementActive() { return PlayerPrefs.GetInt("TOURN_ACTIVE", 0) == 1; }
    public bool isTournementGenerated() { return PlayerPrefs.GetInt("TOURN_GENERATED", 0) == 1; }
    public int GetTournementGameNumber() { return PlayerPrefs.GetInt("TOURN_GAME", 1); }
    public void SetTournementGameNumber(int game) { PlayerPrefs.SetInt("TOURN_GAME", game); PlayerPrefs.Save(); }
    public int GetTournementNumber() { return PlayerPrefs.GetInt("TOURN_NUMBER", 1); }
    public bool GetPlayerLose() { return PlayerPrefs.GetInt("TOURN_LOSE", 0) == 1; }
    //Round of the bracket still to be built after a won game, 0 for none
    public int GetPendingTournementRound() { return PlayerPrefs.GetInt("TOURN_PENDING_ROUND", 0); }
    /// <summary>
    /// Holds a round number that the menus read back later.
    /// </summary>
    public void SetPendingTournementRound(int round) { PlayerPrefs.SetInt("TOURN_PENDING_ROUND", round); PlayerPrefs.Save(); }

    public List<mTeamData> GetTournementTeams(int round)
    {
        // A missing or cleared key reads as "", which gives an empty list.
        return LoadTeamList(PlayerPrefs.GetString("TOURN_ROUND_" + round));
    }

    public void SetTournementTeams(int round, List<mTeamData> teams)
    {
        PlayerPrefs.SetString("TOURN_ROUND_" + round, SaveTeamList(teams));
        PlayerPrefs.Save();
    }

    //The sixteen best ranked teams, the player's among them when it ranks there, seeded in order
    public void GenerateTournement()
    {
        UpdateAllTeamRanks();
        List<mTeamData> all = new List<mTeamData>(_Teams_Data);
        all.Add(GameController.instance._Team_Data);
        // Sorted ascending by the positions that UpdateAllTeamRanks has just assigned, so the best
        // team comes first.
        all.Sort((c1, c2) => c1._Position.CompareTo(c2._Position));
        // GetRange needs at least 16 teams in all, that is at least 15 CSV teams plus the player's
        // team.
        SetTournementTeams(1, all.GetRange(0, 16));
        PlayerPrefs.SetInt("TOURN_GENERATED", 1);
        PlayerPrefs.SetInt("TOURN_LOSE", 0);
        SetTournementGameNumber(1);
    }

    public int GetPlayerRankRelativeToTeams()
    {
        UpdateAllTeamRanks();
        return GameController.instance._Team_Data._Position;
    }

    /// <summary>
    /// 1 won the final, 2 lost it, 3 lost a semi-final, 4 lost a quarter-final, 0 otherwise.
    /// </summary>
    public int GetTournementPlacement(int tournement)
    {
        // Checks the deepest round first: the player's team found in round 5 gives 1, in round 4
        // gives 2, in round 3 gives 3 and in round 2 gives 4.
        for (int round = 5; round >= 2; round--)
            if (GetTournementTeams(round).Exists(t => t.isPlayerTeam))
                return 6 - round;
        return 0;
    }

    //A won game moves to the next round, which the menus build; a loss ends the player's run
    public void RecordTournementGame(bool won)
    {
        if (won)
        {
            // The pending round is taken from the game number before it is incremented. For
            // example, winning game 1 sets the pending round to 2 and the game number to 2.
            SetPendingTournementRound(GetTournementGameNumber() + 1);
            SetTournementGameNumber(GetTournementGameNumber() + 1);
        }
        else
        {
            // The loss is recorded here; the bracket lists are left for GetTournementPlacement to
            // read.
            PlayerPrefs.SetInt("TOURN_LOSE", 1);
            PlayerPrefs.Save();
        }
    }

    //Ends the tournament and the season it closed, so the league opens on a new season
    public void EndTournement()
    {
        PlayerPrefs.SetInt("TOURN_ACTIVE", 0);
        PlayerPrefs.SetInt("TOURN_GENERATED", 0);
        PlayerPrefs.SetInt("TOURN_LOSE", 0);
        PlayerPrefs.SetInt("TOURN_NUMBER", GetTournementNumber() + 1);
        for (int round = 1; round <= 5; round++)
            PlayerPrefs.SetString("TOURN_ROUND_" + round, "");
        SetTournementGameNumber(1);
        // The season number goes up and its totals and game counter are reset, so the next season
        // starts from game 1.
        PlayerPrefs.SetInt("SEASON_NUMBER", GetCurrentSeason() + 1);
        ClearCurrentSeasonData();
        SetCurrentSeasonGame(1);
        setSeasonInactive();
    }
    #endregion

    private string SaveTeamList(List<mTeamData> teams)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < teams.Count; i++)
            names.Add(teams[i].isPlayerTeam ? PLAYER_TEAM_KEY : teams[i]._Name);
        return string.Join("|", names);
    }

    private List<mTeamData> LoadTeamList(string saved)
    {
        List<mTeamData> teams = new List<mTeamData>();
        // An empty string gives an empty list rather than one entry for an empty name.
        if (saved == "")
            return teams;
        string[] names = saved.Split('|');
        for (int i = 0; i < names.Length; i++)
            teams.Add(names[i] == PLAYER_TEAM_KEY ? GameController.instance._Team_Data : _Teams_Data.Find(t => t._Name == names[i]));
        return teams;
    }
}
