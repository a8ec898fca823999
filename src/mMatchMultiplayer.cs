//An online match; goals go through the master client
public class mMatchMultiplayer : mMatchInterface
{
    public override bool isOnlineGame()
    {
        return true;
    }
}
