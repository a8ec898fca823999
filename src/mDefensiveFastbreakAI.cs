/*
 * Runs the defense during an opposing fast break, with the three defenders rotating through
 * first-cover, second-cover and offman roles. MakeActive installs the Fast_Break_Defense
 * formation, resets the roles and cover targets, and stores the centre of the defender triangle.
 * Each RunAI call watches for a new ball holder. On each change, NewBallOwner rotates the roles
 * through HandleRotationSwap and shifts the cover targets. It then orders each player: attackers
 * and midfielders stick to their targets, and defenders either stick or move by role through
 * TriangleDefenseMovement. Under a RED threat, defenders near the focus, or the closest one on its
 * net side, are bound to it.
 */
using UnityEngine;

public class mDefensiveFastbreakAI
{
    private mAIManager _AI;

    private float _Time_Stamp;
    
    /// <summary>
    /// The three defenders' current roles. HandleRotationSwap reassigns them, so the role a
    /// defender holds changes with each new ball holder.
    /// </summary>
    private mPlayerControl _First_Cover;
    private mPlayerControl _Second_Cover;
    private mPlayerControl _Offman;

    /// <summary>
    /// The last holder seen by RunAI, compared each call to detect a change of possession.
    /// </summary>
    private mPlayerControl _Cur_Ball_Owner;

    /// <summary>
    /// The first target is the newest ball holder and the second is the one before it. Both are
    /// cleared by MakeActive.
    /// </summary>
    private mPlayerControl _First_Cover_Target;
    private mPlayerControl _Second_Cover_Target;

    /// <summary>
    /// Counts possession changes since MakeActive. It is written but never read.
    /// </summary>
    private int _Num_Changes;
    /// <summary>
    /// The middle of the three defender formation spots, flattened to y = 0. The offman moves here
    /// once both cover targets are set.
    /// </summary>
    private Vector3 _Triangle_Center;

    /// <summary>
    /// This team's own net, used by HandleScreen. Team ID 0 takes the local net and any other ID
    /// the visitor net.
    /// </summary>
    private Vector3 _Our_Net_Pos;
    public mDefensiveFastbreakAI(mAIManager n_AI)
    {
        _AI = n_AI;   
        if(_AI._Team.GetID() == 0)
        {
            _Our_Net_Pos = MatchController.instance.Local_Net.transform.position;
        }
        else
        {
            _Our_Net_Pos = MatchController.instance.Visitor_Net.transform.position;
        }
    }
    public void MakeActive()
    {
        // Each activation builds a new formation from the Fast_Break_Defense template and makes it
        // current before any spots are read.
        mFormation _Defensive_Fastbreak = new mFormation(mFormationManager.instance.GetFormation("Fast_Break_Defense"), _AI._Team);

        _AI.SetCurrentFormation(_Defensive_Fastbreak, true);
        _AI._Defender_Triangle.SetTriangleData(_Defensive_Fastbreak.GetTransformPosition(mFormationManager.Position_Names.Defender_1, _AI._Team.GetID()),
                                               _Defensive_Fastbreak.GetTransformPosition(mFormationManager.Position_Names.Defender_2, _AI._Team.GetID()),
                                               _Defensive_Fastbreak.GetTransformPosition(mFormationManager.Position_Names.Defender_3, _AI._Team.GetID()));
        // With both targets null, the first holder change takes the full-rotation branch of
        // HandleRotationSwap.
        _First_Cover_Target = _Second_Cover_Target = null;

        // Initial roles: Defender_3 is first cover, Defender_2 is second cover and Defender_1 is
        // the offman.
        _First_Cover = _AI._Team.Defender_3.GetObject();
        _Second_Cover = _AI._Team.Defender_2.GetObject();
        _Offman = _AI._Team.Defender_1.GetObject();

        _Num_Changes = 0;
        Vector3 p1 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_1.GetFormationPosition(), _AI._Team.GetID());
        Vector3 p2 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_2.GetFormationPosition(), _AI._Team.GetID());
        Vector3 p3 = _AI.GetCurrentFormation().GetTransformPosition(_AI._Team.Defender_3.GetFormationPosition(), _AI._Team.GetID());
        // The centroid uses only x and z. For example, spots at (0,_,0), (6,_,0) and (3,_,9) give
        // (3,0,3).
        _Triangle_Center = new Vector3((p1.x + p2.x + p3.x) / 3f, 0, (p1.z + p2.z + p3.z) / 3f);
       // Defenders get FOCUSED_ENDFILED here, while midfielders keep SPLIT_ENDFILED and attackers
       // keep STANDARD.
       if (_AI._Team.Defender_1 != null)
        {
            _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Defender_2 != null)
        {
            _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Defender_3 != null)
        {
            _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED);
        }

        if (_AI._Team.Midfielder_1 != null)
        {
            _AI._Team.Midfielder_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Midfielder_2 != null)
        {
            _AI._Team.Midfielder_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Midfielder_3 != null)
        {
            _AI._Team.Midfielder_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Attacker_1 != null)
        {
            _AI._Team.Attacker_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }

        if (_AI._Team.Attacker_2 != null)
        {
            _AI._Team.Attacker_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }

        if (_AI._Team.Attacker_3 != null)
        {
            _AI._Team.Attacker_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.STANDARD);
        }
    }
    public void RunAI(mTeam _Team, Vector3 _Net)
    {
        // Only a non-null holder that differs from the last one seen counts as a change, so a
        // loose ball or a pass in flight leaves the roles as they are.
        if (mBall.instance.owner != null && mBall.instance.owner != _Cur_Ball_Owner)
        {
            NewBallOwner();
        }



        mPlayerControl _Focus;

        // The focus is the pass receiver while passing, the last holder when the ball is loose,
        // and otherwise the holder.
        if(mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
        {
            _Focus = mBallStateManager.instance.GetPassTarget();
        }
        else if(mBall.instance.owner == null)
        {
            _Focus = mBall.instance.last_Owner;
        }
        else
        {
            _Focus = mBall.instance.owner;
        }

        mPlayerControl _Best_Preventative_Target = null;
        // 999 is a starting bound that any real distance beats. The candidate is still only used
        // if it is under 10.
        float _Best_Prevent_Dist = 999;

        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            // The input player and any list member holding the ball are skipped entirely,
            // including the RED check below.
            if(_Team.player_List[i].GetObject() == MatchController.instance.GetInputPlayer() || _Team.player_List[i].GetObject() == mBall.instance.owner)
            {
                continue;
            }
            switch (_Team.player_List[i].GetFormationPosition())
            {
                case mFormationManager.Position_Names.Attacker_1:
                    // All attackers and midfielders stick to their current AI target, whatever the
                    // ball state.
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    break;
                case mFormationManager.Position_Names.Defender_1:
                    // A defender sticks if its target holds the ball, or if a pass is in flight
                    // and its target is the pass data's target. Otherwise it moves by its triangle
                    // role and may screen.
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }
                    else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing && _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassData()._Target))
                    {
                        Debug.Log("FUCKING REEE");
                        _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                    }else
                    {
                        TriangleDefenseMovement(_Team.player_List[i].GetObject());
                        HandleScreen(_Team.player_List[i].GetObject());
                    }
                    break;
                case mFormationManager.Position_Names.Goalie:
                    // Goalie work is handed to the manager's goalie AI, once for each list entry
                    // whose position is Goalie.
                    _AI._Goalie_AI.RunAI();
                    break;
            }
           
            // This runs after the switch, so for a defender a StickTarget issued here comes after
            // the role move in the same call.
            if (_AI._Last_Threat == mAIManager.THREAT_LEVEL.RED)
            {
                if (_Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_1 ||
                   _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_2 ||
                   _Team.player_List[i].GetFormationPosition() == mFormationManager.Position_Names.Defender_3)
                {
                    // Defenders already targeting the focus are left out. Each other defender is
                    // both tested as a candidate to block the net and, within 6 units, bound
                    // straight away.
                    if (_Team.player_List[i].GetBrain().GetAITarget() != _Focus.GetPlayer())
                    {
                        // Both vectors are flattened to the ground plane before comparing, and the
                        // net here is the manager's friendly_Net.
                        Vector3 _Owner_To_Net = (_AI.friendly_Net - _Focus.GetPlayer().GetObject().transform.position);
                        _Owner_To_Net = new Vector3(_Owner_To_Net.x, 0, _Owner_To_Net.z).normalized;

                        Vector3 _Owner_To_Me = _Team.player_List[i].GetObject().transform.position - _Focus.GetPlayer().GetObject().transform.position;
                        _Owner_To_Me = new Vector3(_Owner_To_Me.x, 0, _Owner_To_Me.z).normalized;

                        float _Angle = Vector3.Angle(_Owner_To_Net, _Owner_To_Me);
                        float dist = Vector3.Distance(_Focus.transform.position, _Team.player_List[i].GetObject().transform.position);
                        // An angle of 90° or less puts the defender on the net side of the focus.
                        // For example, with the focus at the origin, the net along +x and a
                        // defender at (3,0,4), the angle is about 53° and the distance is 5. That
                        // makes it a candidate, and since 5 ≤ 6 it also sticks.
                        if (_Angle <= 90)
                        {
                            if (dist < _Best_Prevent_Dist)
                            {
                                _Best_Prevent_Dist = dist;
                                _Best_Preventative_Target = _Team.player_List[i].GetObject();
                            }
                        }
                        if (dist <= 6)
                        {

                            _Team.player_List[i].GetBrain().StickTarget(_Focus.GetPlayer());
                            HandleScreen(_Team.player_List[i].GetObject());
                            continue;
                        }
                    }
                }
            }
        }
        // After the loop, the closest net-side defender within 10 units is bound to the focus,
        // even if it was more than 6 units away.
        if (_AI._Last_Threat == mAIManager.THREAT_LEVEL.RED)
        {
            if(_Best_Preventative_Target != null && _Best_Prevent_Dist < 10)
            {
                _Best_Preventative_Target.GetPlayer().GetBrain().StickTarget(_Focus.GetPlayer());
                HandleScreen(_Best_Preventative_Target);
            }
        }
    }
    /// <summary>
    /// HandleRotationSwap runs before the targets shift, so it sees the targets from before this
    /// change. The old first target then becomes the second, and the new holder becomes the first.
    /// </summary>
    private void NewBallOwner() 
    {
        _Num_Changes++;
        _Cur_Ball_Owner = mBall.instance.owner;

        HandleRotationSwap();
        if(_First_Cover_Target != null)
        {
            _Second_Cover_Target = _First_Cover_Target;
        }
        _First_Cover_Target = _Cur_Ball_Owner;

    }
    /// <summary>
    /// Moves a defender according to the role it holds right now. A cover whose target is still
    /// null falls through to its formation spot.
    /// </summary>
    private void TriangleDefenseMovement(mPlayerControl _Player)
    {
        if (_Player == _First_Cover && _First_Cover_Target != null)
        {
            // Distance is measured from the defender's formation spot, not from where the player
            // stands.
            Vector3 _Cur_Pos = _AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID());

            float dist = Vector3.Distance(_Cur_Pos, new Vector3(_First_Cover_Target.transform.position.x, 0, _First_Cover_Target.transform.position.z));
            Vector3 dest = _First_Cover_Target.transform.position;

            // Far targets are approached only 4 units out from the spot. For example, a spot at
            // (0,0,0) and a target at (10,0,0) give a distance of 10 > 8, so the destination is
            // (4,0,0). A target at 6 units is chased to its own position.
            if (dist > 8)
            {
                Vector3 _Dir = (new Vector3(_First_Cover_Target.transform.position.x, 0, _First_Cover_Target.transform.position.z) - new Vector3(_Cur_Pos.x, 0, _Cur_Pos.z)).normalized;

                dest = _Cur_Pos + (_Dir * 4f);
            }
            _Player.GetPlayer().GetBrain().TryMoveTo(dest);
        }else if (_Player == _Second_Cover && _Second_Cover_Target != null)
        {
            // Second cover covers what was the first's focus
            _Player.GetPlayer().GetBrain().TryMoveTo(_Second_Cover_Target.transform.position);
        }else if (_Player == _Offman)
        {
            // The offman holds the triangle centre once two holders have been tracked, and stays
            // on its own formation spot before that.
            if(_First_Cover_Target != null && _Second_Cover_Target != null)
            {
                _Player.GetPlayer().GetBrain().TryMoveTo(_Triangle_Center);
            }else
            {
                _Player.GetPlayer().GetBrain().TryMoveTo(_AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID()));
            }
        }
        else
        {
           // A defender holding none of the three roles returns to its formation spot.
           _Player.GetPlayer().GetBrain().TryMoveTo(_AI.GetCurrentFormation().GetTransformPosition(_Player.GetPlayer().GetFormationPosition(), _AI._Team.GetID()));
        }
    }
    /// <summary>
    /// While only one holder has been tracked, the first and second covers swap if the offman is
    /// farther from the ball than the second cover. Otherwise, and whenever both targets are set or
    /// both are empty, the roles rotate: offman to first cover, first to second, second to offman.
    /// For example, from D3/D2/D1 the first change gives D1/D3/D2.
    /// </summary>
    private void HandleRotationSwap()
    {
        if(_First_Cover_Target != null && _Second_Cover_Target == null)
        {
            Vector3 _Ball_Pos;
            if (mBall.instance.owner != null)
            {
                _Ball_Pos = new Vector3(mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z);
            }
            else
            {
                _Ball_Pos = new Vector3(mBallStateManager.instance.GetPassTarget().transform.position.x, 0, mBallStateManager.instance.GetPassTarget().transform.position.z);
            }

            // Both distances are measured on the ground plane, from the ball holder or, without
            // one, from the pass receiver.
            float _Off_Dist = Vector3.Distance(_Ball_Pos, new Vector3(_Offman.transform.position.x, 0f, _Offman.transform.position.z));
            float _Sec_Dist = Vector3.Distance(_Ball_Pos, new Vector3(_Second_Cover.transform.position.x, 0f, _Second_Cover.transform.position.z));
            
            if (_Off_Dist > _Sec_Dist)
            {
                mPlayerControl _T = _Second_Cover;
                _Second_Cover = _First_Cover;
                _First_Cover = _T;
            }else
            {
                mPlayerControl _T = _Second_Cover;
                _Second_Cover = _First_Cover;
                _First_Cover = _Offman;
                _Offman = _T;
            }
        }
        else
        {
            mPlayerControl _T = _Second_Cover;
            _Second_Cover = _First_Cover;
            _First_Cover = _Offman;
            _Offman = _T;
        }
    }

    /// <summary>
    /// Works like the end-field version, starting a screen within 3 units when the dot product is
    /// 0.8 or more. Here, though, a running screen ends as soon as the player is beyond 3 units,
    /// with no 3.5 margin.
    /// </summary>
    private void HandleScreen(mPlayerControl _Player)
    {
        if (_Player.GetPlayer().GetBrain()._Last_Stick_Target == mBall.instance.owner)
        {
            if (Vector3.Distance(_Player.transform.position, mBall.instance.owner.transform.position) <= 3)
            {
                Vector3 _To_Net = (_Our_Net_Pos - mBall.instance.owner.transform.position).normalized;
                Vector3 _To_Player = (_Player.transform.position - mBall.instance.owner.transform.position).normalized;

                float _Dot = Vector3.Dot(_To_Net, _To_Player);
                if (_Dot >= 0.8f)
                {
                    if (!_Player.isBlocking)
                    {
                        _Player.event_Manager.BeginScreen();
                    }
                }
                else
                {
                    if (_Player.isBlocking)
                    {
                        _Player.event_Manager.EndScreen();
                    }
                }
            }
            else
            {
                if (_Player.isBlocking)
                {
                    _Player.event_Manager.EndScreen();
                }
            }
        }
        else
        {
            if (_Player.isBlocking)
            {
                _Player.event_Manager.EndScreen();
            }
        }
    }
}
