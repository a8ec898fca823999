// Stand-in for the Unity engine: UnityEngine.KeyCode.
namespace UnityEngine
{
    public enum KeyCode { None, Space, Return, Escape, BackQuote, F1, JoystickButton7 }
}
