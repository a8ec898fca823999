//Mini game: passing
public class mMiniGamePassing : mMatchInterface
{
}
