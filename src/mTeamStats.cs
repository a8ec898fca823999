//What one team did in the current match
public class mTeamStats
{
    public int _Goals;
    public int _Shots;
    public int _Shots_On_Goal;
    public int _Saves;
    public int _Face_Off_Wins;
    public int _Face_Off_Loses;
    public int _Turnovers;
    public int _Ground_Balls;

    public void ResetData()
    {
        _Goals = _Shots = _Shots_On_Goal = _Saves = 0;
        _Face_Off_Wins = _Face_Off_Loses = _Turnovers = _Ground_Balls = 0;
    }
}
