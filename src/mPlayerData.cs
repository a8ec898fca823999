//One player of a roster
public class mPlayerData
{
    public string _Name;
    /// <summary>
    /// The player's default role, which mPlayer copies and mTeam uses to assign its slot.
    /// </summary>
    public mFormationManager.Position_Names _Position;
    public int SPEED;

    public mPlayerData(string n_Name, mFormationManager.Position_Names n_Position, int n_Speed)
    {
        _Name = n_Name;
        _Position = n_Position;
        SPEED = n_Speed;
    }
}
