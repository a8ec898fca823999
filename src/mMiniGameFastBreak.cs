//Mini game: the fast break
public class mMiniGameFastBreak : mMatchInterface
{
}
