//A league or tournament match against the chosen opponent
public class mMatchStandard : mMatchInterface
{
}
