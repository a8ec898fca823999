/*
 * Owns the ball's state machine and moves the ball during flights. Public transitions are called
 * by the match, the AI, mBall's trigger and its goal RPCs; Update advances passes and shots on
 * each frame. A pass ends when anyone but the passer catches it, or else drops the ball at its end
 * point as Recently_Free. A shot ends either in the goalie's hands or loose at the net. The team
 * stats are counted during these transitions.
 */
using UnityEngine;

/// <summary>
/// What the ball is doing: loose, owned, in a pass or a shot, or scored. Passes and shots fly by
/// mMathConstants.ShotLerp; the match's stats are counted here.
/// </summary>
public class mBallStateManager : MonoBehaviour
{
    public static mBallStateManager instance;

    /// <summary>
    /// Per CanBePickedUpBy, Free and Recently_Free balls can be picked up by anyone, a Passing ball
    /// by anyone except the passer, and an Owned, Shooting or Scored ball by no one.
    /// </summary>
    public enum Ball_State
    {
        Free,
        Recently_Free,
        Owned,
        Passing,
        Shooting,
        Scored
    };

    /// <summary>
    /// Kept after the flight ends; CelebrateGoal reads it as a sign that a shot has been made.
    /// </summary>
    public mShotData _Last_Shooting_Data;
    /// <summary>
    /// Null except while a pass is in flight; MakeFaceOff and MakeOwned clear it.
    /// </summary>
    private mPassData _Pass_Data;
    private Ball_State _State = Ball_State.Free;
    /// <summary>
    /// The state before the current one, updated on every SetState.
    /// </summary>
    private Ball_State _Last_State = Ball_State.Free;
    /// <summary>
    /// Seconds since the current pass or shot was launched; reset to 0 at each launch.
    /// </summary>
    private float _Flight_Timer;
    /// <summary>
    /// When the current state began; the Recently_Free timeout is measured from it.
    /// </summary>
    private float _State_Time_Stamp;
    /// <summary>
    /// Set by MakeFaceOff and cleared by the first pickup, so only that pickup counts as a face-off
    /// win.
    /// </summary>
    private bool _Is_Face_Off;

    //A ball let go stays Recently_Free this long
    public float _Recently_Free_Time = 0.5f;

    void Awake()
    {
        instance = this;
    }

    public Ball_State GetState() { return _State; }
    public Ball_State GetLastState() { return _Last_State; }
    public mPassData GetPassData() { return _Pass_Data; }

    public mPlayerControl GetPassTarget()
    {
        return _Pass_Data == null ? null : _Pass_Data._Target;
    }

    /// <summary>
    /// Every ball transition goes through here, so _Last_State and the time stamp stay current.
    /// </summary>
    private void SetState(Ball_State n_State)
    {
        _Last_State = _State;
        _State = n_State;
        _State_Time_Stamp = Time.time;
    }

    //Loose at the centre; the first player to it wins the face-off
    public void MakeFaceOff(Vector3 n_Center)
    {
        mBall.instance.Drop(n_Center);
        _Pass_Data = null;
        _Is_Face_Off = true;
        SetState(Ball_State.Free);
    }

    public bool CanBePickedUpBy(mPlayerControl n_Player)
    {
        if (_State == Ball_State.Passing)
            return n_Player != _Pass_Data._Passer;
        return _State == Ball_State.Free || _State == Ball_State.Recently_Free;
    }

    public void MakeOwned(mPlayerControl n_Player)
    {
        mTeam team = n_Player.GetPlayer()._Team;
        if (_Is_Face_Off)
        {
            _Is_Face_Off = false;
            team._Team_Stats._Face_Off_Wins++;
            GameController.instance.active_Interface.GetOtherTeam(team)._Team_Stats._Face_Off_Loses++;
        }
        // Catching a pass is not a ground ball; picking up a loose or recently dropped ball is.
        if (_State != Ball_State.Passing)
            team._Team_Stats._Ground_Balls++;
        // last_Owner is set by Release, so an intercepted pass or a loose ball picked up by the
        // other side adds a turnover to the side that last had it.
        if (mBall.instance.last_Owner != null && mBall.instance.last_Owner.GetPlayer()._Team != team)
            mBall.instance.last_Owner.GetPlayer()._Team._Team_Stats._Turnovers++;
        // The intended target loses its Passing_Target state even when someone else intercepts the
        // pass.
        if (_Pass_Data != null)
            _Pass_Data._Target.stateManager.setState(mPlayerStateManager.mPlayerState.Idle);
        _Pass_Data = null;

        mBall.instance.SetOwner(n_Player);
        SetState(Ball_State.Owned);
        mSoundManager.instance.TriggerCatchSFX();
        // Any pickup by the human team switches control to the player who got the ball.
        if (team == GameController.instance.GetPlayerTeam())
            MatchController.instance.SetInputPlayer(n_Player);
    }

    public void MakePass(mPlayerControl n_Passer, mPlayerControl n_Target)
    {
        _Pass_Data = new mPassData();
        _Pass_Data._Passer = n_Passer;
        _Pass_Data._Target = n_Target;
        _Pass_Data._Start = mBall.instance.transform.position;
        // Aimed one unit above where the target stands at launch; the end point does not follow
        // the target as it moves.
        _Pass_Data._End = n_Target.transform.position + Vector3.up;
        // Flight time is distance over _PASS_SPEED with a 0.1 s floor. For example, 8 units take 8
        // / 16 = 0.5 s, while 1 unit gives 0.0625 s and is raised to 0.1 s.
        _Pass_Data._Flight_Time = Mathf.Max(Vector3.Distance(_Pass_Data._Start, _Pass_Data._End) / STAT_SCALER_CONSTS._PASS_SPEED, 0.1f);
        _Pass_Data._Velocity = GetLaunchVelocity(_Pass_Data._Start, _Pass_Data._End, _Pass_Data._Flight_Time);
        n_Target.stateManager.setState(mPlayerStateManager.mPlayerState.Passing_Target);

        // The start point is captured before Release, and Release records the passer as
        // last_Owner.
        mBall.instance.Release();
        _Flight_Timer = 0f;
        SetState(Ball_State.Passing);
        mSoundManager.instance.TriggerPassSFX();
    }

    /// <summary>
    /// A shot at n_Net. From within _MAX_SCORING_SHOT_DISTANCE the goalie has a bad angle and the
    /// ball flies into the net; from further out the goalie reads it and the ball flies to him.
    /// </summary>
    public void MakeShot(mPlayerControl n_Shooter, GameObject n_Net)
    {
        mTeam team = n_Shooter.GetPlayer()._Team;
        mPlayer goalie = GameController.instance.active_Interface.GetOtherTeam(team).Goalie;
        _Last_Shooting_Data = new mShotData();
        _Last_Shooting_Data._Shooter = n_Shooter;
        _Last_Shooting_Data._Start = mBall.instance.transform.position;
        // Within 12 units the ball flies to the net's centre as BAD_ANGLE; from 15 units it is
        // SAVED and flies to the goalie.
        if (Vector3.Distance(n_Shooter.transform.position, n_Net.transform.position) <= mConstants._MAX_SCORING_SHOT_DISTANCE)
        {
            _Last_Shooting_Data.b_Event = mConstants.SCORE_EVENT.BAD_ANGLE;
            _Last_Shooting_Data._End = n_Net.transform.position;
        }
        else
        {
            _Last_Shooting_Data.b_Event = mConstants.SCORE_EVENT.SAVED;
            _Last_Shooting_Data._End = goalie.GetObject().transform.position + Vector3.up;
        }
        // For example, a 12-unit shot takes 12 / 24 = 0.5 s.
        _Last_Shooting_Data._Flight_Time = Vector3.Distance(_Last_Shooting_Data._Start, _Last_Shooting_Data._End) / STAT_SCALER_CONSTS._SHOT_SPEED;
        _Last_Shooting_Data._Velocity = GetLaunchVelocity(_Last_Shooting_Data._Start, _Last_Shooting_Data._End, _Last_Shooting_Data._Flight_Time);
        team._Team_Stats._Shots++;
        // Each shot adds to both Shots and Shots_On_Goal.
        team._Team_Stats._Shots_On_Goal++;

        mBall.instance.Release();
        _Flight_Timer = 0f;
        SetState(Ball_State.Shooting);
        mSoundManager.instance.TriggerShotSFX();
    }

    //The launch velocity that takes ShotLerp from _Start to _End in _Time
    private Vector3 GetLaunchVelocity(Vector3 _Start, Vector3 _End, float _Time)
    {
        Vector3 d = _End - _Start;
        // Solves dy = vy·t + ½·g·t² for vy, with g = _SHOT_GRAVITY, while x and z move evenly. For
        // a level shot of 0.5 s, vy = (0 + 0.5·9.8·0.25) / 0.5 = 2.45 upwards.
        return new Vector3(d.x / _Time, (d.y - 0.5f * STAT_SCALER_CONSTS._SHOT_GRAVITY * _Time * _Time) / _Time, d.z / _Time);
    }

    public void MakeScored(int n_Team_ID)
    {
        // n_Team_ID is the scoring team, with 0 for local and any other value for the visitor.
        mTeam team = n_Team_ID == 0 ? GameController.instance.active_Interface.GetLocalTeam() : GameController.instance.active_Interface.GetVisitorTeam();
        team._Team_Stats._Goals++;
        mBall.instance.Release();
        SetState(Ball_State.Scored);
        mSoundManager.instance.TriggerScoreSFX();
        // CelebrateGoal runs before the match enters Goal_Scored, and that state later triggers
        // the face-off reset.
        MatchController.instance.CelebrateGoal();
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Goal_Scored);
    }

    void Update()
    {
        if (_State == Ball_State.Passing)
        {
            _Flight_Timer += Time.deltaTime;
            // Time is capped at the flight time, so the ball stops at the end point and does not
            // overshoot.
            mBall.instance.transform.position = mMathConstants.ShotLerp(_Pass_Data._Start, _Pass_Data._End, _Pass_Data._Velocity, Mathf.Min(_Flight_Timer, _Pass_Data._Flight_Time));
            // Strictly greater, so the frame that reaches the end time leaves the ball at the end
            // point and the drop happens on a later frame. An uncaught pass sets its target back
            // to Idle.
            if (_Flight_Timer > _Pass_Data._Flight_Time)
            {
                _Pass_Data._Target.stateManager.setState(mPlayerStateManager.mPlayerState.Idle);
                mBall.instance.Drop(_Pass_Data._End);
                SetState(Ball_State.Recently_Free);
            }
        }
        else if (_State == Ball_State.Shooting)
        {
            // The flight ends one frame after the ball reaches its end, so the net's trigger sees
            // it while it is still a shot.
            if (_Flight_Timer >= _Last_Shooting_Data._Flight_Time)
            {
                EndShot();
                return;
            }
            _Flight_Timer += Time.deltaTime;
            mBall.instance.transform.position = mMathConstants.ShotLerp(_Last_Shooting_Data._Start, _Last_Shooting_Data._End, _Last_Shooting_Data._Velocity, Mathf.Min(_Flight_Timer, _Last_Shooting_Data._Flight_Time));
        }
        else if (_State == Ball_State.Recently_Free && Time.time - _State_Time_Stamp >= _Recently_Free_Time)
        {
            // Once _Recently_Free_Time has passed, the ball is plain Free; both states allow
            // pickup.
            SetState(Ball_State.Free);
        }
    }

    private void EndShot()
    {
        mTeam shooting = _Last_Shooting_Data._Shooter.GetPlayer()._Team;
        if (_Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.SAVED)
        {
            mTeam saving = GameController.instance.active_Interface.GetOtherTeam(shooting);
            saving._Team_Stats._Saves++;
            mSoundManager.instance.TriggerGoalieCall(mSoundManager.instance._Goalie_Top_Center);
            mSoundManager.instance.TriggerMissSFX();
            // The goalie gets the ball directly rather than through MakeOwned, so no ground ball
            // or turnover is counted and the input player does not switch.
            mBall.instance.SetOwner(saving.Goalie.GetObject());
            SetState(Ball_State.Owned);
        }
        else
        {
            // A shot that has not become a goal when its flight ends lies loose at the net for
            // anyone to pick up.
            mBall.instance.Drop(_Last_Shooting_Data._End);
            SetState(Ball_State.Recently_Free);
        }
    }
}
