/*
 * Holds one side of a match: its data, stats and AI manager, with its players both in a list and
 * in one field per formation position.
 */
using System.Collections.Generic;

//A team on the field: its players by role and its match stats
public class mTeam
{
    private int _ID;
    public mTeamData _Data;
    public List<mPlayer> player_List = new List<mPlayer>();
    public mTeamStats _Team_Stats = new mTeamStats();
    public mAIManager _AI_Manager;

    public mPlayer Attacker_1, Attacker_2, Attacker_3;
    public mPlayer Midfielder_1, Midfielder_2, Midfielder_3;
    public mPlayer Defender_1, Defender_2, Defender_3;
    public mPlayer Goalie;

    public mTeam(int n_ID, mTeamData n_Data)
    {
        _ID = n_ID;
        _Data = n_Data;
        // Links the data back to this team, so the data can reach the team it plays as.
        n_Data._Team = this;
    }

    public int GetID()
    {
        return _ID;
    }

    /// <summary>
    /// The player's own formation position picks which field gets the player.
    /// </summary>
    public void AddPlayer(mPlayer n_Player)
    {
        // The list keeps every player added, even if two share a position.
        player_List.Add(n_Player);
        // A second player with the same position takes over the field; the first stays only in
        // player_List.
        switch (n_Player.GetFormationPosition())
        {
            case mFormationManager.Position_Names.Attacker_1: Attacker_1 = n_Player; break;
            case mFormationManager.Position_Names.Attacker_2: Attacker_2 = n_Player; break;
            case mFormationManager.Position_Names.Attacker_3: Attacker_3 = n_Player; break;
            case mFormationManager.Position_Names.Midfielder_1: Midfielder_1 = n_Player; break;
            case mFormationManager.Position_Names.Midfielder_2: Midfielder_2 = n_Player; break;
            case mFormationManager.Position_Names.Midfielder_3: Midfielder_3 = n_Player; break;
            case mFormationManager.Position_Names.Defender_1: Defender_1 = n_Player; break;
            case mFormationManager.Position_Names.Defender_2: Defender_2 = n_Player; break;
            case mFormationManager.Position_Names.Defender_3: Defender_3 = n_Player; break;
            case mFormationManager.Position_Names.Goalie: Goalie = n_Player; break;
        }
    }
}
