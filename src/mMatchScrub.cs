//A friendly match against one of the strongest teams
public class mMatchScrub : mMatchInterface
{
}
