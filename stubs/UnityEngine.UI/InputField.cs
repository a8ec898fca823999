// Stand-in for the Unity engine: UnityEngine.UI.InputField.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
