// Stand-in for the Unity engine: UnityEngine.HideInInspector (inspector only).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
