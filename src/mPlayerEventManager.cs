//Starts and ends a player's actions, such as a screen against the ball carrier
public class mPlayerEventManager
{
    private mPlayerControl _Player;

    public mPlayerEventManager(mPlayerControl n_Player)
    {
        _Player = n_Player;
    }

    public void BeginScreen()
    {
        _Player.isBlocking = true;
        _Player._Animator.SetBool("Blocking", true);
    }

    public void EndScreen()
    {
        _Player.isBlocking = false;
        _Player._Animator.SetBool("Blocking", false);
    }
}
