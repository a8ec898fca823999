// Stand-in for the Unity engine: UnityEngine.AudioSource; plays nothing, tracks what would play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
