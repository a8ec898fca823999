// Stand-in for Photon networking: PhotonView. An RPC runs the named method on this object's
// behaviours when its target includes this lone client.
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient))
            return;
        foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
        {
            System.Reflection.MethodInfo m = Engine.Find(b.GetType(), methodName);
            if (m != null) m.Invoke(b, parameters);
        }
    }
}
