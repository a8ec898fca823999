using UnityEngine;

//A pass in flight from the passer to its target
public class mPassData
{
    public mPlayerControl _Passer;
    public mPlayerControl _Target;
    public Vector3 _Start;
    public Vector3 _End;
    public Vector3 _Velocity;
    public float _Flight_Time;
}
