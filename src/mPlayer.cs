//A player in the match: its data, team, role, brain and body
public class mPlayer
{
    public mPlayerData _Data;
    public mTeam _Team;
    private mFormationManager.Position_Names _Formation_Position;
    private mAIBrain _Brain;
    private mPlayerControl _Object;
    /// <summary>
    /// Stored by SetMovementState; this class does not read it.
    /// </summary>
    private MovementStateManager.MOVE_STATE _Movement_State;

    public mPlayer(mPlayerData n_Data, mTeam n_Team, mPlayerControl n_Object)
    {
        _Data = n_Data;
        _Team = n_Team;
        // Copied once, so changing the data's position later does not move this player.
        _Formation_Position = n_Data._Position;
        _Object = n_Object;
        // Built last, after the data, team and body are set, because the brain is given this
        // player.
        _Brain = new mAIBrain(this);
    }

    public mAIBrain GetBrain()
    {
        return _Brain;
    }

    public mPlayerControl GetObject()
    {
        return _Object;
    }

    public mFormationManager.Position_Names GetFormationPosition()
    {
        return _Formation_Position;
    }

    public void SetMovementState(MovementStateManager.MOVE_STATE n_State)
    {
        _Movement_State = n_State;
    }
}
