// Stand-in for the Unity engine: UnityEngine.UI.Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // What a click does: nothing while not interactable.
        public void Press()
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }
}
