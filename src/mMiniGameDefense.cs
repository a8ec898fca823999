//Mini game: defence
public class mMiniGameDefense : mMatchInterface
{
}
