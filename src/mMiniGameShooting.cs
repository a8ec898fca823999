//Mini game: shooting
public class mMiniGameShooting : mMatchInterface
{
}
