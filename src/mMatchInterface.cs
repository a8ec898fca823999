//A match mode: which teams play and whether the match is online
public abstract class mMatchInterface
{
    protected mTeam _Local_Team;
    protected mTeam _Visitor_Team;

    public void SetTeams(mTeam n_Local, mTeam n_Visitor)
    {
        _Local_Team = n_Local;
        _Visitor_Team = n_Visitor;
    }

    public mTeam GetLocalTeam()
    {
        return _Local_Team;
    }

    public mTeam GetVisitorTeam()
    {
        return _Visitor_Team;
    }

    public mTeam GetOtherTeam(mTeam n_Team)
    {
        return n_Team == _Local_Team ? _Visitor_Team : _Local_Team;
    }

    public virtual bool isOnlineGame()
    {
        return false;
    }
}
