// Stand-in for the Unity engine: UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
