// Stand-in for the Unity engine: UnityEngine.Sprite (blank placeholder art).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}
