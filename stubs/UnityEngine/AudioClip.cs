// Stand-in for the Unity engine: UnityEngine.AudioClip (blank placeholder art).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
}
