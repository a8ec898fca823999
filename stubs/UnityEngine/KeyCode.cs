// Stand-in for the Unity engine: UnityEngine.KeyCode.
namespace UnityEngine
{
    public enum KeyCode { None, BackQuote, F1, JoystickButton7 }
}
