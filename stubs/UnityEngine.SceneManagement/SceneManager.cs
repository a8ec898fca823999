// Stand-in for the Unity engine: UnityEngine.SceneManagement. The scripts import the namespace and
// load scenes through Application.LoadLevel.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
