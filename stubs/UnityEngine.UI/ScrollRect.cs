// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
