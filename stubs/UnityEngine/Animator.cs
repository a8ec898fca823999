// Stand-in for the Unity engine: UnityEngine.Animator; keeps every value set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, object> ik = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get(parameters, name, 0f); }
        public bool GetBool(string name) { return Get(parameters, name, false); }

        public void SetLookAtWeight(float weight) { ik["LookAtWeight"] = weight; }
        public void SetLookAtPosition(Vector3 position) { ik["LookAtPosition"] = position; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ik[goal + "PositionWeight"] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ik[goal + "RotationWeight"] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ik[goal + "Position"] = position; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { ik[goal + "Rotation"] = rotation; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return Get(ik, goal + "Position", Vector3.zero); }

        static T Get<T>(Dictionary<string, object> d, string key, T defaultValue)
        {
            object v;
            return d.TryGetValue(key, out v) ? (T)v : defaultValue;
        }
    }
}
