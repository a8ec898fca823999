/*
 * Sets up a match scene and carries out the human side's actions. Start needs GameController,
 * mFormationManager and mDataManager to be ready. It builds the local team as ID 0 and the visitor
 * as ID 1 from one prefab and hands both to the active interface. It then creates an mAIManager
 * for each team, which stores itself on that team so that Update and ResetForFaceOff can reach it.
 * The input player starts as the human team's first midfielder and moves to whoever on that team
 * catches the ball. Face-off spots come from one shared formation looked up by position and team
 * ID, both at spawn and at every reset.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The arena's start: builds both teams from the player prefab on their face-off spots, picks the
/// input player, gives each team its AI and places the ball. Pass and Shoot are the HUD's buttons.
/// </summary>
public class MatchController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that the AI managers and the ball state manager, created later, can reach
    /// this controller.
    /// </summary>
    public static MatchController instance;

    /// <summary>
    /// Team 0 defends Local_Net and attacks Visitor_Net, and team 1 does the reverse; both
    /// GetAttackedNet and mAIManager's friendly_Net rely on this.
    /// </summary>
    public GameObject Local_Net;
    public GameObject Visitor_Net;
    /// <summary>
    /// The prefab needs mPlayerControl and PlayerBehaviour components, because BuildTeam and
    /// SetInputPlayer fetch them with GetComponent.
    /// </summary>
    public GameObject _Player_Prefab;

    /// <summary>
    /// The one player that Pass and Shoot act for; SetInputPlayer keeps its PlayerBehaviour as the
    /// one marked Human.
    /// </summary>
    private mPlayerControl _Input_Player;
    /// <summary>
    /// Cached in Start as the team opposite the player's team; Update and ResetForFaceOff drive its
    /// AI manager through this field.
    /// </summary>
    private mTeam _CPU_Team;
    /// <summary>
    /// Built with no team, because GetTransformPosition takes the team ID on each call, so one
    /// formation serves both sides.
    /// </summary>
    private mFormation _Face_Off;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GameController gc = GameController.instance;
        _Face_Off = new mFormation(mFormationManager.instance.GetFormation("Face_Off"), null);
        // A mode started without a chosen opponent plays one from the team list.
        if (gc.enemy_Team_Data == null)
        {
            List<mTeamData> teams = mDataManager.instance._Teams_Data;
            // Random.Range with ints excludes the upper bound, so this picks an index from 0 to
            // Count-1; the team list must not be empty.
            gc.enemy_Team_Data = teams[Random.Range(0, teams.Count)];
        }

        mTeam local = BuildTeam(0, gc._Team_Data, gc._Match_Player_Color_Invert);
        mTeam visitor = BuildTeam(1, gc.enemy_Team_Data, gc._Match_Opponnet_Color_Invert);
        // Must come before GetPlayerTeam, GetOtherTeam and the AI managers, which all look the
        // teams up through the interface.
        gc.active_Interface.SetTeams(local, visitor);

        mTeam human = gc.GetPlayerTeam();
        _CPU_Team = gc.active_Interface.GetOtherTeam(human);
        SetInputPlayer(human.Midfielder_1.GetObject());
        // Each constructor stores itself in the team's _AI_Manager and assigns marks against the
        // other team, so both teams must already be set on the interface.
        new mAIManager(_CPU_Team);
        new mAIManager(human);

        // Runs after both managers exist, because the reset ends by calling ResetMode on each of
        // them.
        ResetForFaceOff();
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Start_Of_Match);
        mSoundManager.instance.StartCrowdLoop();
        gc.EnableSideCount();
    }

    private mTeam BuildTeam(int n_ID, mTeamData n_Data, bool n_Invert)
    {
        mTeam team = new mTeam(n_ID, n_Data);
        List<mPlayerData> roster = n_Data.GetTeamData();
        for (int i = 0; i < roster.Count; i++)
        {
            GameObject body = Instantiate(_Player_Prefab);
            body.name = roster[i]._Name;
            // The roster's position selects the spot, so two entries with the same position would
            // spawn on top of each other.
            body.transform.position = GetFaceOffSpot(roster[i]._Position, n_ID);
            mPlayerControl control = body.GetComponent<mPlayerControl>();
            mPlayer player = new mPlayer(roster[i], team, control);
            control.SetPlayer(player);
            control.AddStick("Stick");
            control.SetBaseColor(Invert(n_Data._Base_Uniform_Color, n_Invert));
            control.SetPrimaryColor(Invert(n_Data._Primary_Uniform_Color, n_Invert));
            control.SetSecondaryColor(Invert(n_Data._Secondary_Uniform_Color, n_Invert));
            team.AddPlayer(player);
        }
        return team;
    }

    private Color Invert(Color n_Color, bool n_Invert)
    {
        // Inverts each channel, so white (1,1,1) becomes black. The three-argument Color
        // constructor sets alpha to 1, so the input colour's alpha is not carried over.
        return n_Invert ? new Color(1 - n_Color.r, 1 - n_Color.g, 1 - n_Color.b) : n_Color;
    }

    private Vector3 GetFaceOffSpot(mFormationManager.Position_Names n_Position, int n_Team_ID)
    {
        return _Face_Off.GetTransformPosition(n_Position, n_Team_ID);
    }

    public mPlayerControl GetInputPlayer()
    {
        return _Input_Player;
    }

    public void SetInputPlayer(mPlayerControl n_Player)
    {
        // Null only on the first call from Start; from then on the previous input player is handed
        // back to the NPC side.
        if (_Input_Player != null)
            _Input_Player.GetComponent<PlayerBehaviour>().humanOrNPC = HumanOrNPC.NPC;
        _Input_Player = n_Player;
        _Input_Player.GetComponent<PlayerBehaviour>().humanOrNPC = HumanOrNPC.Human;
    }

    void Update()
    {
        // Both coaches run only while Playing, so they stay frozen during the start delay, the
        // goal celebration and after the end of the match.
        if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing)
        {
            _CPU_Team._AI_Manager.UpdateAI();
            GameController.instance.GetPlayerTeam()._AI_Manager.UpdateAI();
        }
    }

    //Passes to the nearest team-mate
    public void Pass()
    {
        if (mBall.instance.owner != _Input_Player)
            return;
        mPlayerControl target = null;
        float best = float.MaxValue;
        List<mPlayer> mates = _Input_Player.GetPlayer()._Team.player_List;
        for (int i = 0; i < mates.Count; i++)
        {
            float dist = Vector3.Distance(mates[i].GetObject().transform.position, _Input_Player.transform.position);
            // Skips the passer itself and keeps the closest mate. For example, with mates at 5 and
            // 3 units, the one at 3 is chosen; the goalie is a candidate like any other mate.
            if (mates[i].GetObject() != _Input_Player && dist < best)
            {
                best = dist;
                target = mates[i].GetObject();
            }
        }
        mBallStateManager.instance.MakePass(_Input_Player, target);
    }

    //Shoots at the other team's net
    public void Shoot()
    {
        if (mBall.instance.owner != _Input_Player)
            return;
        // Only the ball's owner can shoot; MakeShot decides from the distance whether the shot
        // goes in or is saved.
        mBallStateManager.instance.MakeShot(_Input_Player, GetAttackedNet(_Input_Player.GetPlayer()._Team));
    }

    public GameObject GetAttackedNet(mTeam n_Team)
    {
        // Any ID other than 0 attacks Local_Net.
        return n_Team.GetID() == 0 ? Visitor_Net : Local_Net;
    }

    private List<mPlayer> AllPlayers()
    {
        mMatchInterface match = GameController.instance.active_Interface;
        // Copies the local list so that AddRange does not grow the team's own player list.
        List<mPlayer> all = new List<mPlayer>(match.GetLocalTeam().player_List);
        all.AddRange(match.GetVisitorTeam().player_List);
        return all;
    }

    //After a goal every player walks back to its face-off spot and celebrates on the way
    public void CelebrateGoal()
    {
        // Returns without moving anyone when no shot has been made yet.
        if (mBallStateManager.instance._Last_Shooting_Data == null)
            return;
        List<mPlayer> all = AllPlayers();
        for (int i = 0; i < all.Count; i++)
        {
            // Players walk by movement goal here, whereas ResetForFaceOff teleports them;
            // MatchStateManager calls that reset once _Celebration_Time has passed.
            all[i].GetBrain().TryMoveTo(GetFaceOffSpot(all[i].GetFormationPosition(), all[i]._Team.GetID()));
            // Sets only the default state; ResetForFaceOff later replaces it and returns each
            // player to that new default.
            all[i].GetObject().movement_Manager.SetDefaultState(MovementStateManager.MOVE_STATE.GOAL_CELEBRATION);
        }
    }

    //Every player on its face-off spot in its default state and the ball loose at the centre
    public void ResetForFaceOff()
    {
        List<mPlayer> all = AllPlayers();
        // Drops the ball at the world origin and sets the face-off flag, so the first pickup
        // counts as a face-off win.
        mBallStateManager.instance.MakeFaceOff(Vector3.zero);
        for (int i = 0; i < all.Count; i++)
        {
            mPlayerControl body = all[i].GetObject();
            body.transform.position = GetFaceOffSpot(all[i].GetFormationPosition(), all[i]._Team.GetID());
            // Faces the centre line x = 0 at the player's own z, so each side looks across at the
            // other.
            body.transform.LookAt(new Vector3(0, 0, body.transform.position.z));
            // Sets the NavMesh destination to the new spot so the agent does not walk back toward
            // its old goal after the teleport.
            body.NM_Agent.destination = body.transform.position;
            body.movement_Manager.ResetVelocityAverage();
            bool goalie = all[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie;
            body.movement_Manager.SetDefaultState(goalie ? MovementStateManager.MOVE_STATE.GOALIE : MovementStateManager.MOVE_STATE.STANDARD);
            body.movement_Manager.ResetToDefaultState();
        }
        // Clears both coaches to NONE, so the next defensive frame starts a fresh fast break.
        _CPU_Team._AI_Manager.ResetMode();
        GameController.instance.GetPlayerTeam()._AI_Manager.ResetMode();
    }
}
