/*
 * Drives one team's AI on each frame that MatchController.Update calls it. UpdateAI picks a branch
 * from the ball: our carrier means offense, no carrier and no opposing pass in flight means
 * chasing, and anything else means defence. Defence starts in fast-break mode and switches once to
 * end-field mode when the carrier enters our half. The mode persists between frames, and offense
 * or ResetMode (run at every face-off) make the next defensive frame start a new fast break. The
 * constructor ties the manager to its team and sets each player's mark.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A team's coach, which never steers the input player. While the other team has the ball it runs
/// the fast-break defence after the change of possession and the end-field defence once the carrier
/// is in our end; with the ball it carries it at the other net and shoots, and a loose ball is
/// chased.
/// </summary>
public class mAIManager
{
    /// <summary>
    /// Computed from the carrier's flat distance to our net on each defending frame and stored in
    /// _Last_Threat.
    /// </summary>
    public enum THREAT_LEVEL
    {
        GREEN,
        YELLOW,
        RED
    };

    /// <summary>
    /// Held in _Mode between frames; only FAST_BREAK and END_FIELD survive from one defending frame
    /// to the next.
    /// </summary>
    private enum AI_MODE
    {
        NONE,
        FAST_BREAK,
        END_FIELD,
        OFFENSE
    };

    public mTeam _Team;
    public mDefenderTriangle _Defender_Triangle = new mDefenderTriangle();
    public mGoalieAI _Goalie_AI;
    public THREAT_LEVEL _Last_Threat = THREAT_LEVEL.GREEN;
    /// <summary>
    /// Our own net's position, captured once in the constructor; team 0 defends Local_Net.
    /// </summary>
    public Vector3 friendly_Net;

    //A carrier this close to our net is a red threat, this close a yellow one
    public float _Red_Distance = 14f;
    /// <summary>
    /// For example, a carrier 10 units from our net is RED, one 20 units away is YELLOW and one 30
    /// units away is GREEN.
    /// </summary>
    public float _Yellow_Distance = 24f;

    private mFormation _Defensive_Formation;
    /// <summary>
    /// Starts as the defensive formation; ResetMode and the switch to end-field mode set it back to
    /// that formation.
    /// </summary>
    private mFormation _Current_Formation;
    private mDefensiveFastbreakAI _Fast_Break_AI;
    private mDefensiveEndfieldAI _Endfield_AI;
    private AI_MODE _Mode = AI_MODE.NONE;

    public mAIManager(mTeam n_Team)
    {
        _Team = n_Team;
        _Team._AI_Manager = this;
        // Reads the nets through MatchController.instance, so that controller must have run Awake
        // first.
        friendly_Net = _Team.GetID() == 0 ? MatchController.instance.Local_Net.transform.position : MatchController.instance.Visitor_Net.transform.position;
        _Defensive_Formation = new mFormation(mFormationManager.instance.GetFormation("Defense"), _Team);
        _Current_Formation = _Defensive_Formation;
        _Goalie_AI = new mGoalieAI(this);
        _Fast_Break_AI = new mDefensiveFastbreakAI(this);
        _Endfield_AI = new mDefensiveEndfieldAI(this);
        // Needs both teams on the interface, because the marks are taken from the other team.
        AssignTargets();
    }

    //Man to man: defenders mark attackers, middies middies, attackers defenders
    private void AssignTargets()
    {
        mTeam other = GameController.instance.active_Interface.GetOtherTeam(_Team);
        // Marks are mirrored by slot number, so Defender_1 always marks the other team's
        // Attacker_1, and so on.
        Mark(_Team.Defender_1, other.Attacker_1); Mark(_Team.Defender_2, other.Attacker_2); Mark(_Team.Defender_3, other.Attacker_3);
        Mark(_Team.Midfielder_1, other.Midfielder_1); Mark(_Team.Midfielder_2, other.Midfielder_2); Mark(_Team.Midfielder_3, other.Midfielder_3);
        Mark(_Team.Attacker_1, other.Defender_1); Mark(_Team.Attacker_2, other.Defender_2); Mark(_Team.Attacker_3, other.Defender_3);
        Mark(_Team.Goalie, other.Goalie);
    }

    private void Mark(mPlayer n_Player, mPlayer n_Target)
    {
        n_Player.GetBrain().SetAITarget(n_Target);
    }

    public mFormation GetDefensiveFormation() { return _Defensive_Formation; }
    public mFormation GetCurrentFormation() { return _Current_Formation; }

    /// <summary>
    /// With n_Move_Now set, every player except the ball owner and the input player is sent to its
    /// spot in the new formation.
    /// </summary>
    public void SetCurrentFormation(mFormation n_Formation, bool n_Move_Now)
    {
        _Current_Formation = n_Formation;
        if (!n_Move_Now)
            return;
        for (int i = 0; i < _Team.player_List.Count; i++)
            if (_Team.player_List[i].GetObject() != mBall.instance.owner && _Team.player_List[i].GetObject() != MatchController.instance.GetInputPlayer())
                _Team.player_List[i].GetBrain().TryMoveTo(n_Formation.GetTransformPosition(_Team.player_List[i].GetFormationPosition(), _Team.GetID()));
    }

    public void ResetMode()
    {
        _Mode = AI_MODE.NONE;
        _Last_Threat = THREAT_LEVEL.GREEN;
        // Also drops any formation chosen during the last phase of play.
        _Current_Formation = _Defensive_Formation;
    }

    public void UpdateAI()
    {
        mPlayerControl carrier = mBall.instance.owner;
        // Our team holds the ball, so the team is on offense.
        if (carrier != null && carrier.GetPlayer()._Team == _Team)
        {
            Offense(carrier);
            return;
        }
        bool passing = mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing;
        // Chases when the ball has no owner, unless an opponent's pass is in flight. Our own pass
        // in flight still counts as a loose ball, so a mate runs at it.
        if (carrier == null && !(passing && mBall.instance.last_Owner.GetPlayer()._Team != _Team))
        {
            ChaseLooseBall();
            return;
        }

        _Last_Threat = GetThreat(carrier);
        // Coming from offense or NONE, defence restarts in fast-break mode.
        if (_Mode != AI_MODE.FAST_BREAK && _Mode != AI_MODE.END_FIELD)
        {
            _Mode = AI_MODE.FAST_BREAK;
            _Fast_Break_AI.MakeActive();
        }
        // The carrier is in our half when its x has the same sign as our net's x (the centre line
        // is x = 0). For example, a net at x = -40 and a carrier at -5 give a product of 200,
        // which is greater than 0.
        if (_Mode == AI_MODE.FAST_BREAK && carrier != null && carrier.transform.position.x * friendly_Net.x > 0f)
        {
            _Mode = AI_MODE.END_FIELD;
            // n_Move_Now is false, so the formation is recorded without sending any player to it.
            SetCurrentFormation(_Defensive_Formation, false);
            _Endfield_AI.MakeActive();
        }

        if (_Mode == AI_MODE.FAST_BREAK)
            _Fast_Break_AI.RunAI(_Team, friendly_Net);
        else
            _Endfield_AI.RunAI(_Team, friendly_Net);
    }

    private THREAT_LEVEL GetThreat(mPlayerControl n_Carrier)
    {
        if (n_Carrier == null)
            return THREAT_LEVEL.GREEN;
        // Height is dropped so that a carried or jumping ball does not change the threat.
        float dist = Vector3.Distance(new Vector3(n_Carrier.transform.position.x, 0, n_Carrier.transform.position.z), new Vector3(friendly_Net.x, 0, friendly_Net.z));
        if (dist < _Red_Distance)
            return THREAT_LEVEL.RED;
        return dist < _Yellow_Distance ? THREAT_LEVEL.YELLOW : THREAT_LEVEL.GREEN;
    }

    //The goalie clears to the nearest team-mate; anyone else runs at the net and shoots when close
    private void Offense(mPlayerControl n_Carrier)
    {
        _Mode = AI_MODE.OFFENSE;
        // The human steers the input player, so only the goalie AI runs here.
        if (n_Carrier == MatchController.instance.GetInputPlayer())
        {
            _Goalie_AI.RunAI();
            return;
        }
        if (n_Carrier.GetPlayer() == _Team.Goalie)
        {
            // Our goalie clears the ball at once to the mate the helper picks from the players who
            // are not goalies.
            mPlayer mate = mMathConstants.FindClosestPlayerToBall(_Team.player_List.FindAll(p => p != _Team.Goalie));
            mBallStateManager.instance.MakePass(n_Carrier, mate.GetObject());
            return;
        }
        GameObject net = MatchController.instance.GetAttackedNet(_Team);
        // Shoots from within 12 - 2 = 10 units, which is inside MakeShot's 12-unit scoring range,
        // so the AI's shot is always a BAD_ANGLE shot into the net.
        if (Vector3.Distance(n_Carrier.transform.position, net.transform.position) <= mConstants._MAX_SCORING_SHOT_DISTANCE - 2f)
            mBallStateManager.instance.MakeShot(n_Carrier, net);
        else
            n_Carrier.GetPlayer().GetBrain().TryMoveTo(net.transform.position);
        _Goalie_AI.RunAI();
    }

    private void ChaseLooseBall()
    {
        // The goalie and the input player are left out, so the goalie stays home and the human is
        // never redirected.
        mPlayer chaser = mMathConstants.FindClosestPlayerToBall(_Team.player_List.FindAll(p => p != _Team.Goalie && p.GetObject() != MatchController.instance.GetInputPlayer()));
        // No one chases during a shot, so the flight plays out.
        if (chaser != null && mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Shooting)
            chaser.GetBrain().TryMoveTo(mBall.instance.transform.position);
        _Goalie_AI.RunAI();
    }
}
