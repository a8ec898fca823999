using UnityEngine;

//A shot in flight: who shot, where from and to, and how the goalie reads it
public class mShotData
{
    public mPlayerControl _Shooter;
    public mConstants.SCORE_EVENT b_Event;
    public Vector3 _Start;
    public Vector3 _End;
    public Vector3 _Velocity;
    public float _Flight_Time;
}
