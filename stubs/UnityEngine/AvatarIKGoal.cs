// Stand-in for the Unity engine: UnityEngine.AvatarIKGoal.
namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
}
