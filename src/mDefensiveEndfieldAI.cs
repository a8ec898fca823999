/*
 * Runs the defense while the ball is in this team's end of the field. MakeActive loads the
 * defender triangle from the defensive formation's three defender spots and gives every filled
 * role slot a default movement state. Each RunAI call first decides whether the ball is in a
 * scorable area and which opposing player to focus on. It then walks the team's players: it binds
 * nearby ones to the focus under a RED threat, and otherwise gives each player an order by
 * formation position. HandleScreen starts or stops a screen from the player's distance to the ball
 * owner and the owner's line to this team's net, which the constructor stores.
 */
using UnityEngine;

public class mDefensiveEndfieldAI
{
    private mAIManager _AI;
    private mPlayer _Temp_Cover;



    /// <summary>
    /// Never read.
    /// </summary>
    private mPlayer _Temp_Cover_Default_Target; 

    /// <summary>
    /// This team's own net position, used only by HandleScreen to judge whether a player stands
    /// between the ball owner and the net.
    /// </summary>
    private Vector3 _Our_Net_Pos;
    public mDefensiveEndfieldAI(mAIManager n_AI)
    {
        _AI = n_AI;   
        // Team ID 0 takes the local net and any other ID the visitor net. Vector3 is a struct, so
        // this is a snapshot taken once, at construction.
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
        // The triangle is built from the formation that GetDefensiveFormation returns, which this
        // method does not replace, unlike the fast-break version.
        _AI._Defender_Triangle.SetTriangleData(_AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_1, _AI._Team.GetID()),
                                           _AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_2, _AI._Team.GetID()),
                                           _AI.GetDefensiveFormation().GetTransformPosition(mFormationManager.Position_Names.Defender_3, _AI._Team.GetID()));

        // Each role slot is null-checked, so a team missing a role just skips it. Defenders and
        // midfielders get SPLIT_ENDFILED and attackers keep STANDARD.
        if (_AI._Team.Defender_1 != null)
        {
            _AI._Team.Defender_1.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Defender_2 != null)
        {
            _AI._Team.Defender_2.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
        }

        if (_AI._Team.Defender_3 != null)
        {
            _AI._Team.Defender_3.GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.SPLIT_ENDFILED);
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
    /// <summary>
    /// Must run after MakeActive, because the STICK_TARGET and HOVER_DEFENSE orders below rely on
    /// the default states set there. The ball owner, pass state and threat level are all read from
    /// shared singletons and the AI manager at call time.
    /// </summary>
    public void RunAI(mTeam _Team, Vector3 _Net)
    {
        // First we check to see if the ball is near a scorable zone:

        bool In_Scorable_Area = false;
        // A held ball counts as scorable from the holder's x position. For a holder on team 0 the
        // test is x ≤ -11; for any other team it is x ≥ 11. For example, a team-1 holder at x = 12
        // sets the flag, and one at x = 10 does not.
        if (mBall.instance.owner != null)
        {
            if (mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
            {
                if (mBall.instance.owner.transform.position.x <= -11)
                {
                    In_Scorable_Area = true;
                }
            }
            else 
            {
                if (mBall.instance.owner.transform.position.x >= 11)
                {
                    In_Scorable_Area = true;
                }
            }
        }
        else if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Passing)
        {
            // A ball in flight uses the ball's own position with a looser bound of 8 and the last
            // owner's team. A loose ball that is not being passed never counts as scorable.
            if (mBall.instance.last_Owner.GetPlayer()._Team.GetID() == 0)
            {
                if (mBall.instance.transform.position.x <= -8)
                {
                    In_Scorable_Area = true;
                }
            }
            else
            {
                if (mBall.instance.transform.position.x >= 8)
                {
                    In_Scorable_Area = true;
                }
            }
        }

        // The focus is the pass receiver while passing, the last holder when the ball is loose,
        // and otherwise the holder.
        mPlayerControl _Focus;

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

        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            // The human-controlled player is left alone so the AI never fights the input.
            if(_Team.player_List[i].GetObject() == MatchController.instance.GetInputPlayer())
            {
                continue;
            }
            // Under a RED threat, any non-goalie within 6 units of the focus is bound to that
            // player and may screen. Continue skips its positional order for this call. For
            // example, a player 4 units away sticks, and one 7 units away falls through to the
            // switch.
            if(_AI._Last_Threat == mAIManager.THREAT_LEVEL.RED)
            {
                if(_Team.player_List[i].GetFormationPosition() != mFormationManager.Position_Names.Goalie)
                {
                    float dist = Vector3.Distance(_Focus.transform.position, _Team.player_List[i].GetObject().transform.position);
                    if(dist <= 6)
                    {

                        _Team.player_List[i].GetBrain().StickTarget(_Focus.GetPlayer());
                        HandleScreen(_Team.player_List[i].GetObject());
                        continue;
                    }
                }
            }

            switch (_Team.player_List[i].GetFormationPosition())
            {       
                // All three attackers do the same thing: they fall back to their defensive spot
                // and take no part in marking.
                case mFormationManager.Position_Names.Attacker_1:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Attacker_2:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Attacker_3:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Midfielder_1:
                    // A midfielder whose AI target holds the ball or is the pass receiver marks
                    // tightly, but only when the ball is in a scorable area. Otherwise it falls
                    // through to hovering.
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            // This break leaves the switch, so a sticking player gets no hover
                            // order in the same call.
                            break;
                        }
                    }
                    // The hover percent is 0.1 when the target holds the ball and 0.35 otherwise,
                    // including when the target is only the pass receiver. It is set before
                    // switching the brain to HOVER_DEFENSE so that state picks up the new value.
                    float hp = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            break;
                        }
                    }
                    float hp1 = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp1 = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp1);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);                    
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            break;
                        }
                    }
                    float hp2 = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp2 = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp2);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);                    
                    break;
                // Defenders use the same stick-or-hover rule as the midfielders, with the same
                // 0.35 and 0.1 hover values.
                case mFormationManager.Position_Names.Defender_1:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            break;
                        }
                    }
                    float hp3 = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp3 = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp3);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);                    
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            break;
                        }
                    }
                    float hp4 = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp4 = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp4);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner || _Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBallStateManager.instance.GetPassTarget())
                    {
                        if (In_Scorable_Area)
                        {
                            _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.STICK_TARGET);
                            HandleScreen(_Team.player_List[i].GetObject());
                            break;
                        }
                    }
                    float hp5 = 0.35f;
                    if (_Team.player_List[i].GetBrain().GetAITarget().GetObject() == mBall.instance.owner)
                    {
                        hp5 = 0.1f;
                    }
                    _Team.player_List[i].GetBrain().SetHoverPercent(hp5);
                    _Team.player_List[i].GetBrain().UseReactionBasedMovement(mAIBrain.Brain_State.HOVER_DEFENSE);
                    break;
                // Goalie work is handed to the manager's goalie AI, once for each list entry whose
                // position is Goalie.
                case mFormationManager.Position_Names.Goalie:
                    _AI._Goalie_AI.RunAI();
                    break;
            }
        }
    }
    /// <summary>
    /// Called only for players that were just told to stick. It toggles the player's screen through
    /// the event manager, so isBlocking is read before each call to avoid starting a screen twice
    /// or ending one that is not running.
    /// </summary>
    private void HandleScreen(mPlayerControl _Player)
    {
        // Screening only applies while the player's last stick target is the current ball holder.
        // Any other case ends a running screen at the bottom of this method.
        if(_Player.GetPlayer().GetBrain()._Last_Stick_Target == mBall.instance.owner)
        {
            if(Vector3.Distance(_Player.transform.position, mBall.instance.owner.transform.position) <= 3)
            {
                // Both directions are unit vectors from the holder, so their dot product is the
                // cosine of the angle between the holder-to-net line and the holder-to-player
                // line.
                Vector3 _To_Net = (_Our_Net_Pos - mBall.instance.owner.transform.position).normalized;
                Vector3 _To_Player = (_Player.transform.position - mBall.instance.owner.transform.position).normalized;

                float _Dot = Vector3.Dot(_To_Net, _To_Player);
                // A dot of 0.8 or more means an angle of about 37° or less, so the player is
                // roughly between the holder and the net. For example, net direction (1,0,0) and
                // player direction (0.6,0,0.8) give 0.6, so any running screen ends.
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
                // Beyond 3 units a screen is not started, but a running one only ends past 3.5
                // units. Between 3 and 3.5 the current state is kept, which stops it flickering at
                // the edge.
                if (_Player.isBlocking && Vector3.Distance(_Player.transform.position, mBall.instance.owner.transform.position) >= 3.5f)
                {
                    _Player.event_Manager.EndScreen();
                }
            }
        }
        else
        {
            if(_Player.isBlocking)
            {
                _Player.event_Manager.EndScreen();
            }
        }
    }
}
