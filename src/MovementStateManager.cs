//This class handles all movement and movement rules for a given player
using UnityEngine;

/// <summary>
/// Runs one player's per-frame movement rules. LateUpdate measures velocity from the position
/// change since the previous frame and feeds the animator. It then runs a locomotion routine chosen
/// by _Move_State; that routine turns the transform and sets the NavMeshAgent speed. Each SetTo
/// method sets the animator's Movement_State, the agent's avoidance priority and radius, and
/// reports the state to the player. The locomotion routines drop back to the standard state or
/// return to the state kept in _Default_State. Any code that moves the player by other means should
/// reset _Last_Pos, because the next velocity is that displacement divided by one frame's
/// deltaTime.
/// </summary>
public class MovementStateManager
{
    /// <summary>
    /// Selects the routine UpdateLocomotion runs each frame. It starts as STANDARD, but the
    /// animator and agent settings for a state are only applied once one of the SetTo methods runs.
    /// </summary>
    private MOVE_STATE _Move_State = MOVE_STATE.STANDARD;
    /// <summary>
    /// Agent speed factor in both endfield modes when the player's travel is sideways relative to
    /// its facing.
    /// </summary>
    public const float _SIDESTEP_SPEED_MULTIPLYER = 0.6f;
    /// <summary>
    /// Agent speed factor in both endfield modes when travel points mostly behind the player's
    /// facing.
    /// </summary>
    public const float _BACKSTEP_SPEED_MULTIPLER = 0.45f;
    /// <summary>
    /// Read only in the constructor, so changing it later does not change _SPEED_WITH_STATS.
    /// </summary>
    public float BASE_MOVE_SPEED = 6f;
    public enum MOVE_STATE
    {
        GOALIE, 
        STANDARD,
        AT_BALL,
        SPLIT_ENDFILED,
        FOCUSED_ENDFILED,
        GOAL_CELEBRATION
    }; 

    public mPlayerControl _Player;
    /// <summary>
    /// Written by TurnTo with its height replaced by the player's own height.
    /// </summary>
    public Vector3 _Look_Position = Vector3.zero;   //Goal we want to use as the target to lob the ball at  

    /// <summary>
    /// Computed once in the constructor. It is the base agent speed for every state except goalie
    /// and celebration, and it is the divisor that normalises the animation velocity samples.
    /// </summary>
    public float _SPEED_WITH_STATS = 1f;
    //DEFAULTS
    private float goal_Heading;
    private float heading_Delta;
    private float last_Heading_Delta;
    /// <summary>
    /// While true, LateUpdate skips everything, including the _Last_Pos update. The first velocity
    /// after resuming therefore spans the whole pause but is divided by a single frame's deltaTime.
    /// </summary>
    public bool PauseUpdate;
    /// <summary>
    /// Position at the end of the previous processed frame; GetDirection derives velocity from it.
    /// </summary>
    private Vector3 _Last_Pos;
    /// <summary>
    /// Last destination accepted by SetMovementGoal; it starts at the spawn position.
    /// </summary>
    private Vector3 _Movement_Goal;
    private Vector3 movement_Vector;
    /// <summary>
    /// Multiplies agent speed in StandardMove, so zero halts a player in the standard state. Move
    /// sets it to the caller's value, SetMovementGoal sets it to 1, and ClearMovementInformation
    /// sets it to 0.
    /// </summary>
    private float _Magnitude;

    /// <summary>
    /// Radius around the agent destination. Inside it the endfield modes can be entered and held;
    /// beyond it they fall back to the standard state.
    /// </summary>
    public float DISTANCE_TO_SWAP_TO_GENERAL = 1.5f;
    
    /// <summary>
    /// State that ResetToDefaultState re-applies and that the locomotion routines check before
    /// leaving or re-entering an endfield mode.
    /// </summary>
    MOVE_STATE _Default_State = MOVE_STATE.STANDARD;
    public float _MoveSpeed = 8f;
    /// <summary>
    /// Rotation lerp rate per second. At 60 fps the lerp factor is about 8/60 ≈ 0.13 of the
    /// remaining angle each frame.
    /// </summary>
    public float _RotationSpeed = 8f;
    private float _StrafeMoveSpeed = 10f;

	bool isGoalieMoving;
    public Transform _Stick;            //Needed for 2D Stickwork system
    public Transform _Stick_Idle_Ref;
    public Transform _Stick_Left_Ref;
    public Transform _Stick_Left_Forward_Ref;
    public Transform _Stick_Right_Ref;
    public Transform _Stick_Right_Forward_Ref;
    public Transform _Stick_Back_Ref;

    //Goalie Specific Data
    private Vector3 forward_movement = Vector3.zero;

    /// <summary>
    /// Time the current straight run started. StandardMove grants its speed bonus after 0.25 s of
    /// straight running.
    /// </summary>
    private float _Timer_Moving_Strait;
    private float _Timer_Moving_Interval;

    //Geometry
    private float _TIMER;
    /// <summary>
    /// Length in seconds of each animation velocity averaging window.
    /// </summary>
    private float _TIMER_RESET = .1f;
    /// <summary>
    /// Seconds the player has been counted as stationary. It is compared with
    /// mConstants._STANDSTILLE_TURN_TIMEOUT to decide when an idle player stops facing its travel
    /// direction.
    /// </summary>
    private float _STAND_STILLE_TIMER;
    [HideInInspector]
    public Animator _Anim; //Humanoid Animator Component
    public GameObject _Ball;                    //reference to the ball
    public float ball_Angle;                    //Normalized angle to the ball from player 1.0f being halfway down the left side of the goalie and 2.0f being pointing 180 from the left side
    /// <summary>
    /// World velocity for the current frame. Any magnitude below 0.7 is replaced by zero.
    /// </summary>
    public Vector3 velocity;
    /// <summary>
    /// Unit direction of velocity, or zero when the player counts as stationary.
    /// </summary>
    private Vector3 _Dir;
    /// <summary>
    /// _Dir from the previous frame; the turning lean compares it with the current _Dir.
    /// </summary>
    private Vector3 _Prev_Dir = Vector3.zero;
    /// <summary>
    /// Starts at 1 because each window begins with the previous average carried over as one sample.
    /// </summary>
    private int _Animation_Velocity_Count = 1;
    private float _TurnFactor;
    /// <summary>
    /// Mean of the normalised speed samples over the last completed window. The animator and the
    /// state routines read it.
    /// </summary>
    public float _Animation_Velocity_Average;
    public float _Animation_Velocity_Sum;

    public Vector3 previousPosition;
    public GameObject _Target;

    public Vector2 _Stick_Dir = Vector2.zero;
    /// <summary>
    /// Set once a celebrating player gets within 0.5 of its destination; it stops CelebrateMove
    /// until SetToCelebrate clears it.
    /// </summary>
    bool hasReachedCelebrateGoal = false;
    /// <summary>
    /// Set when StandardMove switches a blocking player into focused mode, so FocusedEndFieldMove
    /// can switch back to standard once blocking ends.
    /// </summary>
    bool wasBlocking = false;
    private PlayerBehaviour PlayerBehaviourComponent;
    public float dirNum = 0f;
	/// <summary>
	/// Set by UpdateLocomotion each frame. It can only be non-neutral in the standard state when
	/// the average speed is above 1.4.
	/// </summary>
	public Turninglean turning_Lean = Turninglean.Neutral;
	public enum Turninglean {Neutral, Right, Left}

    /// <summary>
    /// Reads the Animator and PlayerBehaviour from the player's GameObject and seeds _Last_Pos and
    /// the movement goal with the current position, so the first velocity measured is zero rather
    /// than a jump from the origin.
    /// </summary>
    public MovementStateManager(mPlayerControl player)
    {
        _Player = player;                                           //mPlayerControl component of current gameobject
        _Last_Pos = _Player.gameObject.transform.position;          //last position of this player        (fixed issues with player going underground)
        _Movement_Goal = player.transform.position;
        _Anim = _Player.gameObject.GetComponent<Animator>();
        PlayerBehaviourComponent = _Player.gameObject.GetComponent<PlayerBehaviour>();
        if (_Player.GetPlayer() != null)
        {
            // The speed stat is scaled to add up to 2 on top of the base. For example, SPEED 99
            // gives 6 + 2 = 8, SPEED 0 gives 6, and SPEED 50 gives about 7.01.
            _SPEED_WITH_STATS = BASE_MOVE_SPEED + (_Player.GetPlayer()._Data.SPEED / 99f) * 2f;
        }
        else
        {
            // With no player data the bonus is 1, so the speed becomes 7.
            _SPEED_WITH_STATS = BASE_MOVE_SPEED + (1f);
        }        
    }
    public MOVE_STATE GetCurrentMoveState()
    {
        return _Move_State;
    }
    /// <summary>
    /// Always stores the new default. It applies the default immediately only to a player that is
    /// neither the input player nor the ball owner; for those two it waits for a later
    /// ResetToDefaultState.
    /// </summary>
    public void SetDefaultState(MOVE_STATE _nState)
    {
        _Default_State = _nState;
        wasBlocking = false;
        // This return also skips the EndScreen call at the end, so that call only happens when the
        // state is applied.
        if (_Player == MatchController.instance.GetInputPlayer() || _Player == mBall.instance.owner)
        {
            return;
        }
        if (_Default_State == MOVE_STATE.STANDARD)
        {
            SetToGeneral();
        }
        else if (_Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            SetToEndFieldStrafe();
        }
        else if (_Default_State == MOVE_STATE.FOCUSED_ENDFILED)
        {
            SetToEndFieldNormal();
        }
        else if (_Default_State == MOVE_STATE.GOALIE)
        {
            SetToGoalie();
        }
        else if (_Default_State == MOVE_STATE.GOAL_CELEBRATION)
        {
            SetToCelebrate();
        }
		_Player.event_Manager.EndScreen ();
    }
    /// <summary>
    /// Unlike SetDefaultState, applies the default whoever controls the player or holds the ball,
    /// and does not call EndScreen. An AT_BALL default matches no branch and leaves the current
    /// state as it is.
    /// </summary>
    public void ResetToDefaultState()
    {
        wasBlocking = false;
        if (_Default_State == MOVE_STATE.STANDARD)
        {
            SetToGeneral();
        }
        else if (_Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            SetToEndFieldStrafe();
        }
        else if (_Default_State == MOVE_STATE.FOCUSED_ENDFILED)
        {
            SetToEndFieldNormal();
        }
        else if (_Default_State == MOVE_STATE.GOALIE)
        {
            SetToGoalie();
        }
        else if (_Default_State == MOVE_STATE.GOAL_CELEBRATION)
        {
            SetToCelebrate();
        }
    }
    //explicitly sets the last position to the players current position
    public void ResetLastPosition()
    {
        _Last_Pos = _Player.gameObject.transform.position;
    }
    //Returns the point one unit ahead of the player in its direction of travel
    public Vector3 GetAheadVector()
    {
        Vector3 t_Pos = _Player.transform.position;
        // A stationary player has zero velocity, whose normalized form is zero, so the result is
        // just the current position.
        if (GetMovementVector() != Vector3.zero)
        {
            t_Pos = t_Pos + GetMovementVector();
        }
        return t_Pos;
    }
    public Vector3 GetMovementVector()
    {
        // Reflects the last processed frame only. Speeds below 0.7 were already zeroed, so slow
        // drift reads as no movement.
        return velocity.normalized;
    }
    //Returns last magnitude
    public float GetLastMagnitude()
    {
        return _Magnitude;
    }

    //Sets movement_Vector and _Magnitude and asks the brain to move that way
    public void Move(Vector3 t_Dir, float n_Mag)
    {        
        movement_Vector = t_Dir.normalized;
        _Magnitude = n_Mag;
		// The target is two units along the normalized direction. For example, direction (3,0,4)
		// from the origin gives (1.2,0,1.6). A zero direction gives the player's own position.
		// n_Mag only affects agent speed in StandardMove.
		_Player.GetPlayer ().GetBrain ().TryMoveTo (_Player.transform.position + (movement_Vector*2f));
    }
    //Explicit call to the NavMeshAgent to choose a new path
    public void SetMovementGoal(Vector3 _Move)
    {
        if (_Player.NM_Agent.isActiveAndEnabled == true)
        {
            _Movement_Goal = _Move;
            _Player.NM_Agent.SetDestination(_Move);
            _Magnitude = 1f;
        }
    }

    //Turns the player to face the look pos
    public void TurnTo(Vector3 n_Look_Position)
    {
        // Replacing the height keeps LookAt a pure yaw, so the player never pitches toward targets
        // above or below it.
        _Look_Position = new Vector3(n_Look_Position.x, _Player.transform.position.y, n_Look_Position.z);
        _Player.transform.LookAt(_Look_Position);
    }
    /// <summary>
    /// Zero magnitude stops a standard-state player at its next StandardMove. Resetting _Last_Pos
    /// keeps a teleport from being read as velocity on the next frame.
    /// </summary>
    public void ClearMovementInformation()
    {
        _Magnitude = 0;
        _Dir = Vector3.zero;
        _Last_Pos = _Player.transform.position;
        _Anim.SetFloat("Velocity", 0f);
    }

    /// <summary>
    /// The goalie uses animator state 1, the smallest radius and a fixed agent speed of 3.
    /// GoalieMove never changes that speed. In NavMeshAgent avoidance a lower priority number takes
    /// precedence, and the goalie's 1 is lower than the 2 used by field states.
    /// </summary>
    public void SetToGoalie()
    {
        _Move_State = MOVE_STATE.GOALIE;
        _Player._Animator.SetInteger("Movement_State", 1);
        _Player.NM_Agent.avoidancePriority = 1;
        _Player.NM_Agent.radius = .2f;
        _Player.NM_Agent.speed = 3.0f;
		_Player.GetPlayer ().SetMovementState (MOVE_STATE.GOALIE);
    }
    public void SetToCelebrate()
    {
        // Clearing the flag lets CelebrateMove walk the player to its new destination for this
        // goal.
        _Move_State = MOVE_STATE.GOAL_CELEBRATION;
        hasReachedCelebrateGoal = false;
        _Player._Animator.SetInteger("Movement_State", 0);
        _Player.NM_Agent.avoidancePriority = 0;
        _Player.NM_Agent.radius = 0.66f;
        // Players not on the last shooter's team move at 2. The shooter's team, and everyone when
        // no shot is recorded, move at 6.
        if (mBallStateManager.instance._Last_Shooting_Data != null && mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID() != _Player.GetPlayer()._Team.GetID())
        {
            _Player.NM_Agent.speed = 2.0f;
        }
        else
        {
            _Player.NM_Agent.speed = 6.0f;
        }
		_Player.GetPlayer ().SetMovementState (MOVE_STATE.GOAL_CELEBRATION);
    }
    /// <summary>
    /// Sets no agent speed, because StandardMove recomputes it every frame. Resetting the forward
    /// tracking restarts the 0.25 s wait for the straight-run bonus.
    /// </summary>
    public void SetToGeneral()
    {
        wasBlocking = false;
        _Move_State = MOVE_STATE.STANDARD;
        _Player._Animator.SetInteger("Movement_State", 0);
        _Player.NM_Agent.avoidancePriority = 2;
        _Player.NM_Agent.radius = 0.66f;
		_Player.GetPlayer ().SetMovementState (MOVE_STATE.STANDARD);
        ResetForwardMovementData();
    }
    private void ResetForwardMovementData()
    {
        // Both timers start now, and the current facing becomes the heading that StandardMove
        // compares against for the 15 degree turn limit.
        _Timer_Moving_Interval = _Timer_Moving_Strait = Time.time;
        forward_movement = _Player.transform.forward;
    }
    /// <summary>
    /// Shares animator state 2 with focused mode; the two differ only in which locomotion routine
    /// runs.
    /// </summary>
    public void SetToEndFieldStrafe()
    {
        _Move_State = MOVE_STATE.SPLIT_ENDFILED;
        _Player._Animator.SetInteger("Movement_State", 2);
        _Player.NM_Agent.avoidancePriority = 2;
        _Player.NM_Agent.radius = 0.66f;
		_Player.GetPlayer ().SetMovementState (MOVE_STATE.SPLIT_ENDFILED);
    }
    public void SetToEndFieldNormal()
    {
        _Move_State = MOVE_STATE.FOCUSED_ENDFILED;
        _Player._Animator.SetInteger("Movement_State", 2);
        _Player.NM_Agent.avoidancePriority = 2;
        _Player.NM_Agent.radius = 0.66f;
		_Player.GetPlayer ().SetMovementState (MOVE_STATE.FOCUSED_ENDFILED);
    }

    public Vector3 GetMovementGoal()
    {
        return _Movement_Goal;
    }

	/// <summary>
	/// Order matters. GetDirection needs last frame's _Last_Pos, so _Last_Pos is only updated after
	/// it. UpdateLocomotion compares _Dir with _Prev_Dir before PostProcessing copies _Dir into
	/// _Prev_Dir.
	/// </summary>
	public void LateUpdate() {

        if(MatchController.instance == null) 
        {
            return;
        }


        //Skips update if game is paused
        if (PauseUpdate || Time.timeScale == 0f)
            return;

        GetDirection();
        UpdateGeometry();

        //updates the player last position
        _Last_Pos = _Player.transform.position;

        UpdateLocomotion();
        UpdatePlayerBehaviour();

        PostProcessing();
        //Calculate the animation speed
        _TIMER += Time.deltaTime;
        
        // The window closes on the first frame past 0.1 s, before this frame's sample is added.
        // For example, a sum of 4.0 over 4 samples gives an average of 1.0, and the next window
        // starts with sum 1.0 and count 1.
        if (_TIMER > _TIMER_RESET)
        {
            _TIMER = 0;
            _Animation_Velocity_Average = _Animation_Velocity_Sum / _Animation_Velocity_Count;
            _Animation_Velocity_Sum = _Animation_Velocity_Average;
            _Animation_Velocity_Count = 1;
            //setting to zero prevents this value from getting stuck on walk state
            if (_Animation_Velocity_Average < .1f)
            {
                // Only the published average is zeroed; the carried sum keeps the small value.
                _Animation_Velocity_Average = 0f;
            }
        }
        // Each sample is speed relative to stat speed times 1.33. Moving at 7 with stat speed 7
        // gives 1.33; moving at 6 with stat speed 8 gives about 1.0.
        _Animation_Velocity_Sum += velocity.magnitude * 1.33f / _SPEED_WITH_STATS;
        _Animation_Velocity_Count++;
    }
    /// <summary>
    /// Clears every part of the averaging window and re-seeds _Last_Pos. The animation then starts
    /// from zero with no carried speed after a reposition.
    /// </summary>
    public void ResetVelocityAverage()
    {
        _TIMER = 0;
        _Animation_Velocity_Sum = _Animation_Velocity_Average = 0;
        _Animation_Velocity_Count = 1;
        _Anim.SetFloat("Velocity", 0f);
        _Last_Pos = _Player.transform.position;
    }
    private void PostProcessing()
    {
        // previousPosition and _Prev_Dir are captured after locomotion, so next frame they
        // describe this frame's result.
        previousPosition = _Player.transform.position;
        _Prev_Dir = _Dir;
    }

    //Retrieves current direction of the player
    private void GetDirection()
    {
        // Skipping zero deltaTime avoids dividing by zero. velocity and _Dir then keep their
        // previous values.
        if (Time.deltaTime == 0)
            return;
        velocity = (_Player.transform.position - _Last_Pos) / Time.deltaTime;
        // After this step the magnitude is either zero or at least 0.7, so the check below holds
        // exactly when the player was counted as stationary.
        if (velocity.magnitude < .7f)
        {
            velocity = Vector3.zero;
        }
        _Dir = velocity.normalized;
        if (velocity.magnitude <= .1f)
        {
            _Dir = Vector3.zero;
            _STAND_STILLE_TIMER += Time.deltaTime;
        }
        else
        {
            _STAND_STILLE_TIMER = 0;
        }
		_Dir = _Dir.normalized;
    }
    private void UpdateGeometry()
    {        
        // A negative dot means travel against the facing direction. For example, facing +z while
        // moving -z gives -1.
        float player_forward_to_velocity_dot = Vector3.Dot(_Player.transform.forward, _Dir);
        //Now feed in the animator
        float _AVG = _Animation_Velocity_Average;
        if (_Player.GetPlayer().GetFormationPosition() != mFormationManager.Position_Names.Goalie)
        {
            // Field players moving backwards get Velocity -1 instead of their speed average; the
            // goalie always gets the plain average.
            if (player_forward_to_velocity_dot < 0f && _AVG != 0f)
            {
                _AVG = -1f;
            }
        }
        _Anim.SetFloat("Velocity", _AVG);
        UpdateGeometryMore();
    }
    private void UpdateGeometryMore()
    {
        // VelocityClamped is the average divided by 1.6, held within 0.1 to 1. For example, 0.8
        // gives 0.5, 2.0 gives 1, and 0 gives 0.1.
        float t_Val = _Animation_Velocity_Average / 1.6f;
        if (t_Val < .1f)
        {
            t_Val = .1f;            
        }
        else if (t_Val > 1f)
        {
            t_Val = 1f;
        }
        _Anim.SetFloat("VelocityClamped", t_Val);
    }

    //Updates the locomotion of the player- this has levels that can determine
    //which type of movement to expect. These are made into dynamic methods
    private void UpdateLocomotion()
    {
		// AT_BALL has no case, so in that state no rotation or agent speed is set here.
		switch (_Move_State)
        {            
            case MOVE_STATE.GOALIE:
                this.GoalieMove();
            break;
            case MOVE_STATE.STANDARD:
                this.StandardMove();
            break;
            case MOVE_STATE.AT_BALL:                  
            break;
            case MOVE_STATE.SPLIT_ENDFILED:
                this.SplitEndfieldLook();
            break;
            case MOVE_STATE.FOCUSED_ENDFILED:
                this.FocusedEndFieldMove();
                break;
            case MOVE_STATE.GOAL_CELEBRATION:
                this.CelebrateMove();
            break;
        }
        // prev_minus_dir is the previous direction minus the current one on the ground plane. The
        // z part of that change, read against the sign of x travel, picks the lean.
        if(_Move_State == MOVE_STATE.STANDARD)
        {
            Vector3 prev_minus_dir = new Vector3(_Prev_Dir.x - _Dir.x, 0, _Prev_Dir.z - _Dir.z);
            if (_Animation_Velocity_Average > 1.4f)
            {
                // For example, with previous direction (1,0,0) and current (0.98,0,-0.2), the z
                // difference is 0.2 and x is positive, so the lean is Right. The same z change
                // while moving toward negative x gives Left.
                if(_Dir.x < 0f) //this is the negative x direction
                {
                    if(prev_minus_dir.z > 0) //if we are heading right
                    {
                        float val = prev_minus_dir.z;
                        // Changes of 0.01 or less in z count as straight running.
                        if (val > .01f)
                        {
                            turning_Lean = Turninglean.Left;
                        }
                        else
                        {
                            turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else if(prev_minus_dir.z < 0) //if we are heading left
                    {
                        float val = prev_minus_dir.z * -1f;
                        if (val > .01f)
                        {
                            turning_Lean = Turninglean.Right;
                        }
                        else
                        {
                            turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else
                    {
                        turning_Lean = Turninglean.Neutral;
                    }
                }
                else if (_Dir.x > 0f)  //this is the positive x direction
                {
                    if (prev_minus_dir.z > 0)   //if we are heading right
                    {
                        float val = prev_minus_dir.z;
                        if (val > .01f)
                        {
                            turning_Lean = Turninglean.Right;
                        }
                        else
                        {
                            turning_Lean = Turninglean.Neutral;
                        }

                    }
                    else if (prev_minus_dir.z < 0)  //if we are heading left
                    {
                        float val = prev_minus_dir.z * -1f;
                        if (val > .01f)
                        {
                            turning_Lean = Turninglean.Left;
                        }
                        else
                        {
                            turning_Lean = Turninglean.Neutral;
                        }
                    }
                    else
                    {
                        turning_Lean = Turninglean.Neutral;
                    }
                }
                else //we hit this case when there is no x direction and nothing should happen
                {                    
                    turning_Lean = Turninglean.Neutral;
                }
            }
            else
            {
                turning_Lean = Turninglean.Neutral;
            }
        }        
        else
        {
            turning_Lean = Turninglean.Neutral;
        }
        // Runs after the state routine, so outside the standard state a passing target ends the
        // frame turned toward the ball's last owner. A zero direction, with the last owner on the
        // same spot, leaves rotation alone.
        if(_Player.stateManager.getState() == mPlayerStateManager.mPlayerState.Passing_Target && _Move_State != MOVE_STATE.STANDARD)
        {
            Vector3 t_Dir = Vector3.zero;
            if (MatchController.instance != null)
            {
                t_Dir = (mBall.instance.last_Owner.transform.position - _Player.transform.position).normalized;
            }
            if (t_Dir != Vector3.zero)
            {
                _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(t_Dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
                 _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
            }
        }
    }
    private void CelebrateMove()
    {
        // A player who has reached its celebration spot, or who took the scoring shot, or any player
        // when no shot is recorded, no longer moves or turns here. SetToCelebrate clears
        // hasReachedCelebrateGoal for each goal.
        if (hasReachedCelebrateGoal || mBallStateManager.instance._Last_Shooting_Data == null || mBallStateManager.instance._Last_Shooting_Data._Shooter == _Player)
        {
            return;
        }
        // On arrival the destination is pinned to the current position, so the agent stops here
        // and later frames return early.
        float t_dist = Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position);
        if (t_dist < .5f)
        {
            hasReachedCelebrateGoal = true;
            _Player.NM_Agent.destination = _Player.transform.position;
            //We set this player to return to a neutral position
        }
        Vector3 t_Dir;
        // Teammates of the shooter turn toward their own goalie; players on the other team turn
        // toward the shooter.
        if (_Player.GetPlayer()._Team.GetID() == mBallStateManager.instance._Last_Shooting_Data._Shooter.GetPlayer()._Team.GetID())
        {
            t_Dir = _Player.GetPlayer()._Team.Goalie.GetObject().transform.position;
        }
        else
        {
            t_Dir = mBallStateManager.instance._Last_Shooting_Data._Shooter.transform.position;            
        }
        Vector3 look_dir = _Player.transform.forward;
        // While more than 0.1 from the destination the player faces its travel. On the arrival
        // frame the destination was just pinned to its own position, so it turns toward the target
        // straight away.
        if (Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position) > .1f)
        {
            look_dir = _Dir;
        }
        else
        {
            look_dir = (t_Dir - _Player.transform.position).normalized;
        }
        if (look_dir != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(look_dir, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Steps run in order: the blocking takeover, a possible return to the default state for AI
    /// players, the straight-run bonus, the choice of facing, and finally the agent speed.
    /// </summary>
    private void StandardMove()
    {
        // Blocking hands the player to focused mode at 0.8 of stat speed. That speed stays until
        // FocusedEndFieldMove sets its own on a frame with movement.
        if (_Player.isBlocking == true)
        {
            wasBlocking = true;
            _Player.NM_Agent.speed = _SPEED_WITH_STATS * .8f;
            SetToEndFieldNormal();
            return;
        }
        // Only AI players without the ball may drop back to their default state here, and only
        // while the match is Playing or Pause.
        if (MatchController.instance.GetInputPlayer() != _Player && mBall.instance.owner != _Player)
        {
            if(MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Pause)
            {
                // A split default resumes only when all of these hold: the AI target is not the
                // ball carrier, the agent is within the swap distance of its destination, the
                // target lies at least 120 degrees off the net direction, and the player is closer
                // than 18 to that net.
                if(_Default_State == MOVE_STATE.SPLIT_ENDFILED)
                {
                    if (MatchController.instance != null && _Player.GetPlayer().GetBrain().GetAITarget() != null)
                    {
                        //null out the check for defenders
                        if (mBall.instance.owner == null || _Player.GetPlayer().GetBrain().GetAITarget() != mBall.instance.owner.GetPlayer())
                        {
                            if (Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position) <= DISTANCE_TO_SWAP_TO_GENERAL)
                            {
                                Vector3 t_Net = Vector3.zero;
                                // Team 0 measures against Local_Net and any other team against
                                // Visitor_Net. SplitEndfieldLook uses the same choice.
                                if (_Player.GetPlayer()._Team.GetID() == 0)
                                {
                                    t_Net = MatchController.instance.Local_Net.transform.position;
                                }
                                else
                                {
                                    t_Net = MatchController.instance.Visitor_Net.transform.position;
                                }
                                Vector3 t_Dir = t_Net - _Player.transform.position;
                                t_Dir = new Vector3(t_Dir.x, 0, t_Dir.z).normalized;
                                Vector3 n_Dir = _Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - _Player.transform.position;
                                n_Dir = new Vector3(n_Dir.x, 0, n_Dir.z).normalized;
                                // Both directions are flattened unit vectors, so a dot of -0.5
                                // means the two are 120 degrees apart.
                                float dot = Vector3.Dot(t_Dir, n_Dir);
                                //If ball is more than sight up field
                                if (dot <= -.5f)
                                {
                                    float t_dist_net = Vector3.Distance(t_Net, _Player.transform.position);
                                    if (t_dist_net < 18f)
                                    {
                                        ResetToDefaultState();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else if(_Default_State == MOVE_STATE.FOCUSED_ENDFILED)
                {
                    // A focused default resumes once the player is closer than
                    // DISTANCE_TO_SWAP_TO_GENERAL to its destination, where FocusedEndFieldMove keeps it.
                    if(Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position) < DISTANCE_TO_SWAP_TO_GENERAL)
                    {
                        ResetToDefaultState();
                    }
                }
            }            
        }
        // The bonus needs the facing to stay within 15 degrees of the tracked heading and the
        // average speed to stay at 0.9 or more. Breaking either condition restarts the 0.25 s
        // wait.
        float t_StrafeBonus = 0f;
        float angle = Vector3.Angle(forward_movement, _Player.transform.forward);
        if(angle > 15f ||  _Animation_Velocity_Average < .9f)
        {
            ResetForwardMovementData();
        }
        else
        {
            if (Time.time - _Timer_Moving_Strait > .25f)
            {
                float final_timer = (Mathf.Abs((Time.time - _Timer_Moving_Strait)) - .25f) / 0.5f;
                final_timer = 1;                    
                if (final_timer > 1f)
                {
                    final_timer = 1f;                        
                }
                if (final_timer <= .1f)
                {
                    final_timer = .1f;                        
                }
                // final_timer ends at 1, so the bonus is 2.5; with stat speed 7 and magnitude 1
                // the agent speed is 9.5. Setting Velocity to 1.6 overrides the value
                // UpdateGeometry wrote earlier this frame.
                t_StrafeBonus = 2.5f * final_timer;
                _Anim.SetFloat("Velocity", 1.6f);
                // The heading is re-captured on every bonus frame, so the 15 degree limit is
                // measured against the previous frame, not the start of the run.
                forward_movement = _Player.transform.forward;
            }                                      
        }    

        Vector3 pos = Vector3.zero;

        // The input player faces its travel until it has stood still past the timeout with a zero
        // average. It then faces a loose ball or an opposing carrier, or a net chosen by its own
        // team's carrier.
        if (MatchController.instance != null && MatchController.instance.GetInputPlayer() == _Player)
        {
            if(_STAND_STILLE_TIMER < mConstants._STANDSTILLE_TURN_TIMEOUT || _Animation_Velocity_Average != 0f)
            {
                pos = _Dir;
            }
            else
            {
                if(mBall.instance != null && (mBall.instance.owner == null || mBall.instance.owner.GetPlayer()._Team.GetID() != _Player.GetPlayer()._Team.GetID()))
                {
                    if(mBall.instance.owner == null)
                        pos = (mBall.instance.transform.position - _Player.transform.position).normalized;
                    else
                        pos = (mBall.instance.owner.transform.position - _Player.transform.position).normalized;
                }
                else
                {
                    // With team 0 holding the ball the player faces Visitor_Net; otherwise it
                    // faces Local_Net.
                    if(mBall.instance != null && mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
                    {
                        pos = (MatchController.instance.Visitor_Net.transform.position - _Player.transform.position).normalized;
                    }
                    else
                    {
                        pos = (MatchController.instance.Local_Net.transform.position - _Player.transform.position).normalized;
                    }
                }
            }            
        }
        else if (MatchController.instance != null)
        {
            // Outside face-offs an AI player faces its travel until the standstill timeout. After
            // that it faces the carrier when the carrier is its AI target, and the ball otherwise.
            if(MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Face_Off && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Face_Off_Struggle)
            {
                if(_STAND_STILLE_TIMER < mConstants._STANDSTILLE_TURN_TIMEOUT)
                {
                    pos = _Dir;
                }
                else if (_Player.GetPlayer().GetBrain().GetAITarget() != null && mBall.instance.owner != null && _Player.GetPlayer().GetBrain().GetAITarget() == mBall.instance.owner.GetPlayer())
                {
                    pos = (mBall.instance.owner.transform.position - _Player.transform.position).normalized;
                }
                else if(mBall.instance != null)                
                {
                    pos = (mBall.instance.transform.position - _Player.transform.position).normalized;                    
                }
            }
            else
            {
                // During face-offs, with the ball loose, a moving player faces its travel and a
                // still one faces the ball. With the ball carried, it faces the net picked by the
                // carrier's team, team 0 giving Local_Net.
                if(mBall.instance.owner == null)
                {
                    if (velocity.magnitude > .05f)
                    {
                        pos = _Dir;
                    }
                    else
                    {
                        pos = (mBall.instance.transform.position - _Player.transform.position).normalized;
                    }
                }
                else  
                {                    
                    Vector3 t_Net = Vector3.zero;
                    if(mBall.instance.owner.GetPlayer()._Team.GetID() == 0)
                    {
                        t_Net = MatchController.instance.Local_Net.transform.position;
                    }
                    else
                    {
                        t_Net = MatchController.instance.Visitor_Net.transform.position;
                    }
                    pos = (t_Net - _Player.transform.position).normalized;
                }
            }            
        }

        // A zero facing vector leaves the rotation unchanged, because LookRotation cannot take it.
        if(pos != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(pos, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
        }
        // Magnitude scales stat speed plus bonus. For example, stat 7, no bonus and magnitude 0.5
        // give 3.5; magnitude 0 stops the agent.
        _Player.NM_Agent.speed = (_SPEED_WITH_STATS + t_StrafeBonus) * _Magnitude;
    }
    private void GoalieMove()
    {        
        // The goalie keeps its facing while holding the ball or while the ball is being shot or
        // has scored; otherwise it tracks the ball.
        if (mBall.instance.owner == _Player || mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting || mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Scored)
		{
            //nothing
        }
        else
        {
            _Player.transform.LookAt(mBall.instance.transform.position);
        }
        // A dot above 0.7, within about 45 degrees of the facing, sets the X travel parameter to
        // 1. A dot below -0.7 sets -1, and anything between sets 0.
        float dot = Vector3.Dot(_Dir.normalized, _Player.transform.forward);
        if (dot > .7f)
        {
            _Anim.SetFloat("transformedNormalisedTravelX", 1);
        }
        else if (dot < -.7f)
        {
            _Player._Animator.SetFloat("transformedNormalisedTravelX", -1);
        }
        else
        {
            _Player._Animator.SetFloat("transformedNormalisedTravelX", 0);
        }
        // LookAt toward a ball above or below the goalie pitches it, so only yaw is kept.
        _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
        // The Z parameter follows the world z sign of travel and is only written while moving.
        // When still it keeps its last value.
        if (_Animation_Velocity_Average > .05f)
		{
            if (_Dir.z > 0)
            {
                _Anim.SetFloat("transformedNormalisedTravelZ", 0);
            }
            else
            {
                _Anim.SetFloat("transformedNormalisedTravelZ", 1);
            }
        }
       
        return;
	}
    /// <summary>
    /// Faces the ball, keeping only yaw.
    /// </summary>
    private void BallLook()
    {
        _Player.transform.LookAt(mBall.instance.transform.position);
        _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
    }
    private void SplitEndfieldLook()
    {
        Vector3 pos = Vector3.zero;
        // The exit rules mirror StandardMove's entry rules with a margin. Entering needs a dot of
        // -0.5 or lower, but staying only needs a dot below -0.2. A target at a dot of -0.3
        // therefore keeps split mode once entered.
        if (_Default_State == MOVE_STATE.SPLIT_ENDFILED)
        {
            if(MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Pause)
            {
                SetToGeneral();
                return;
            }
            if (MatchController.instance != null && _Player.GetPlayer().GetBrain().GetAITarget() != null)
            {
                //null out the check for defenders
                if(mBall.instance.owner != null && _Player.GetPlayer().GetBrain().GetAITarget() == mBall.instance.owner.GetPlayer())
                {
                    SetToGeneral();
                    return;
                }
                Vector3 t_Net = Vector3.zero;
                if (_Player.GetPlayer()._Team.GetID() == 0)
                {
                    t_Net = MatchController.instance.Local_Net.transform.position;
                }
                else
                {
                    t_Net = MatchController.instance.Visitor_Net.transform.position;
                }
                Vector3 t_Dir = t_Net - _Player.transform.position;
                t_Dir = new Vector3(t_Dir.x, 0, t_Dir.z).normalized;
                Vector3 n_Dir = _Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - _Player.transform.position;
                n_Dir = new Vector3(n_Dir.x, 0, n_Dir.z).normalized;
                //Distance is too far and not forward enough
                float t_dist_net = Vector3.Distance(t_Net, _Player.transform.position);
                float dot = Vector3.Dot(t_Dir, n_Dir);
                //If ball is more than sight up field
                if (dot >= -.2f || Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position) > DISTANCE_TO_SWAP_TO_GENERAL || t_dist_net >= 18)
                {
                    SetToGeneral();
                    return;
                }
            }
        }

        // The facing blends the ball direction, weighted 1.2, with the AI target direction. For
        // example, ball ahead at (0,0,1) and target at (1,0,0) give (0.64,0,0.77) after
        // normalising, about 40 degrees toward the target.
        if (MatchController.instance != null && _Player.GetPlayer().GetBrain().GetAITarget() != null)
        {
            Vector3 _B_Dir = (_Player.GetPlayer().GetBrain().GetAITarget().GetObject().transform.position - _Player.transform.position);
            _B_Dir = _B_Dir.normalized;
            Vector3 _M_Dir = (mBall.instance.transform.position - _Player.transform.position);
            _M_Dir = _M_Dir.normalized * 1.2f;
            pos = _M_Dir + _B_Dir;
            pos = pos.normalized;
        }

        // With no AI target the facing vector stays zero and the player does not turn.
        if (pos != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(pos, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
        }
        if(_Animation_Velocity_Average >= .05f)
        {
            // Travel is converted into the player's local frame. Moving backwards (below -0.66
            // forward) the speed drops to 0.45 of stat speed, sideways (below 0.33) to 0.6,
            // otherwise it is 0.8; with stat speed 7 that is 3.15, 4.2 or 5.6.
            Vector3 local_Dir = _Player.transform.InverseTransformDirection(_Dir);
            local_Dir = local_Dir.normalized;
            _Player._Animator.SetFloat("transformedNormalisedTravelX", local_Dir.x);
            _Player._Animator.SetFloat("transformedNormalisedTravelZ", local_Dir.z);
            if (local_Dir.z < -.66)
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * _BACKSTEP_SPEED_MULTIPLER;
            }
            else if (local_Dir.z < .33)
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * _SIDESTEP_SPEED_MULTIPLYER;
            }
            else
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * .8f;
            }
        }
        else
        {
            // Without movement only the animator parameters are zeroed; the agent speed keeps its
            // last value.
            _Player._Animator.SetFloat("transformedNormalisedTravelX", 0);
            _Player._Animator.SetFloat("transformedNormalisedTravelZ", 0);
        }
    }
    /// <summary>
    /// A focused default holds only while the match is Playing or Pause and the agent is within the
    /// swap distance of its destination. StandardMove re-enters once the distance drops back below
    /// it.
    /// </summary>
    private void FocusedEndFieldMove()
    {
        Vector3 pos = Vector3.zero;
        // Checked before the default rules, so a player that entered through blocking always
        // returns to standard when blocking ends, whatever its default.
        if(wasBlocking && !_Player.isBlocking)
        {
            wasBlocking = false;
            SetToGeneral();
            return;
        }
        if (_Default_State == MOVE_STATE.FOCUSED_ENDFILED)
        {
            if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing && MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Pause)
            {
                SetToGeneral();
                return;
            }
            if (Vector3.Distance(_Player.NM_Agent.destination, _Player.transform.position) >= DISTANCE_TO_SWAP_TO_GENERAL)
            {
                SetToGeneral();
                return;
            }
        }
        if (MatchController.instance != null)
        {
			Vector3 t_MyTargetPos = Vector3.zero;
			// A blocker watches the carrier, then the last owner, then the ball itself. A
			// non-blocker always watches the ball.
			if (_Player.isBlocking) {
				if (mBall.instance.owner != null) {
					t_MyTargetPos = mBall.instance.owner.transform.position;
				} else if (mBall.instance.last_Owner != null) {
					t_MyTargetPos = mBall.instance.last_Owner.transform.position;
				} else {
					t_MyTargetPos = mBall.instance.transform.position;
				}
			} else {
				t_MyTargetPos = mBall.instance.transform.position;
			}
			pos = (t_MyTargetPos - _Player.transform.position).normalized;
        }
        if (pos != Vector3.zero)
        {
            _Player.transform.rotation = Quaternion.Lerp(_Player.transform.rotation, Quaternion.LookRotation(pos, _Player.transform.up), Time.deltaTime * _RotationSpeed);
            _Player.transform.eulerAngles = new Vector3(0, _Player.transform.eulerAngles.y, 0);
        }
 
        // Unlike split mode, this tests _Dir, which is a unit vector or zero, so any counted
        // movement passes. The speed bands match split mode.
        if(_Dir.magnitude >= .05f)
        {
            Vector3 local_Dir = _Player.transform.InverseTransformDirection(_Dir);
            local_Dir = local_Dir.normalized;
            _Player._Animator.SetFloat("transformedNormalisedTravelX", local_Dir.x);
            _Player._Animator.SetFloat("transformedNormalisedTravelZ", local_Dir.z);
            if (local_Dir.z < -.66)
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * _BACKSTEP_SPEED_MULTIPLER;
            }
            else if (local_Dir.z < .33)
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * _SIDESTEP_SPEED_MULTIPLYER;
            }
            else
            {
                _Player.NM_Agent.speed = _SPEED_WITH_STATS * .8f;
            }
        }
        else
        {
            _Player._Animator.SetFloat("transformedNormalisedTravelX", 0);
            _Player._Animator.SetFloat("transformedNormalisedTravelZ", 0);
        }
    }

    #region Update PlayerBehaviour
    /// <summary>
    /// Runs after locomotion each frame and copies the movement result into the PlayerBehaviour
    /// component.
    /// </summary>
    private void UpdatePlayerBehaviour()
    {
        if(PlayerBehaviourComponent.humanOrNPC == HumanOrNPC.Human)
        {
			// Only human players get a travel state. Any nonzero direction counts as Forwards,
			// including sideways or backwards travel.
			if (_Dir.magnitude == 0)
            {
                //We speculate the player is idle
                PlayerBehaviourComponent.travelTypeState = TravelTypeState.Idle;
            }
            else
            {
                PlayerBehaviourComponent.travelTypeState = TravelTypeState.Forwards;
            }
        }
        // The turn state is copied from the animator for every player, human or not.
        if (_Anim.GetBool("TurningStateActive"))
        {
            PlayerBehaviourComponent.turnTypeState = TurnTypeState.Turning;
        }
        else
        {
            PlayerBehaviourComponent.turnTypeState = TurnTypeState.NotTurning;
        }
    }
    #endregion
}
