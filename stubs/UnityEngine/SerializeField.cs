// Stand-in for the Unity engine: UnityEngine.SerializeField; Instantiate copies such fields.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
