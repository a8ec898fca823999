// Stand-in for the Unity engine: UnityEngine.Events.UnityEvent. Listeners wired in the inspector
// are persistent: RemoveAllListeners leaves them, as in Unity.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in persistent.ToArray()) call();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
