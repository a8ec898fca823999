using UnityEngine;

/// <summary>
/// The phases of a match and its clock. When the clock runs out the result is recorded and the
/// menus are loaded.
/// </summary>
public class MatchStateManager : MonoBehaviour
{
    public static MatchStateManager instance;

    public enum Match_State
    {
        Start_Of_Match,
        Face_Off,
        Face_Off_Struggle,
        Face_Off_Free,
        Playing,
        Pause,
        Goal_Scored,
        End_Of_Match
    };

    //Seconds left on the clock
    public float Match_Time = 300f;
    public float _Start_Delay = 1f;
    public float _Celebration_Time = 3f;

    private Match_State _State = Match_State.Start_Of_Match;
    private float _Time_Stamp;

    void Awake()
    {
        instance = this;
    }

    public Match_State GetState()
    {
        return _State;
    }

    public void SetState(Match_State n_State)
    {
        _State = n_State;
        _Time_Stamp = Time.time;
    }

    void Update()
    {
        if (_State == Match_State.Start_Of_Match && Time.time - _Time_Stamp >= _Start_Delay)
        {
            SetState(Match_State.Playing);
            mMatchUI.instance.ShowHUD();
        }
        else if (_State == Match_State.Playing && GameController.instance.isMatchClockActive)
        {
            Match_Time -= Time.deltaTime;
            if (Match_Time <= 0f)
            {
                Match_Time = 0f;
                EndMatch();
            }
        }
        else if (_State == Match_State.Goal_Scored && Time.time - _Time_Stamp >= _Celebration_Time)
        {
            MatchController.instance.ResetForFaceOff();
            SetState(Match_State.Start_Of_Match);
        }
    }

    /// <summary>
    /// Records the winner and the coins; a standard match also counts as the tournament's or the
    /// season's game, where a tournament game that is not won is lost.
    /// </summary>
    public void EndMatch()
    {
        SetState(Match_State.End_Of_Match);
        GameController gc = GameController.instance;
        mTeam player = gc.GetPlayerTeam();
        mTeam other = gc.active_Interface.GetOtherTeam(player);
        int goals_For = player._Team_Stats._Goals;
        int goals_Against = other._Team_Stats._Goals;
        bool won = goals_For > goals_Against;

        gc._Last_Game_Winner = won ? player._Data : goals_Against > goals_For ? other._Data : null;
        gc._Coins_From_Match = 10 * goals_For + (won ? 100 : 25);

        if (gc.init_Game_Type == GameController.GAME_TYPE.STANDARD)
        {
            if (mDataManager.instance.isTournementActive())
            {
                if (!won)
                    gc._Last_Game_Winner = other._Data;
                mDataManager.instance.RecordTournementGame(won);
            }
            else if (mDataManager.instance.isSeasonActive())
            {
                mDataManager.instance.RecordSeasonGame(goals_For, goals_Against, player._Team_Stats);
            }
        }

        gc.DisableSideScount();
        gc.LoadMenuScene();
    }
}
