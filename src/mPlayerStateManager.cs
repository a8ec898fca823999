//What a player is doing with the ball
public class mPlayerStateManager
{
    public enum mPlayerState
    {
        Idle,
        Carrying,
        Passing_Target
    };

    private mPlayerState _State = mPlayerState.Idle;

    public mPlayerState getState()
    {
        return _State;
    }

    public void setState(mPlayerState n_State)
    {
        _State = n_State;
    }
}
