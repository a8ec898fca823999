// Stand-in for the Unity engine: UnityEngine.UI.Graphic.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
