/*
 * Static helpers for flat, ground-plane geometry on the XZ plane: perpendicular directions,
 * angles, the ball's nearest player and a ballistic shot position over time. Every helper except
 * ShotLerp drops or zeroes Y, so height never affects their directions or distances.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

//holds main methods and math equations with constants
public class mMathConstants
{
    /// <summary>
    /// Rotates the XZ part a quarter turn and drops Y; (1,0,0) gives (0,0,-1) here and (0,0,1) from
    /// the right version, while a vertical or zero input yields a zero vector.
    /// </summary>
    public static Vector3 GetPerpendicularDirectionLeft(Vector3 _V)
    {
        return new Vector3(_V.z, 0, -_V.x).normalized;
    }
    public static Vector3 GetPerpendicularDirectionRight(Vector3 _V)
    {
        return new Vector3(-_V.z, 0, _V.x).normalized;
    }

    public static float GetAngleBetweenTwoTransforms(Transform A, Transform B)
    {
        Vector2 dif = (new Vector2(A.position.x, A.position.z) - new Vector2(B.position.x, B.position.z)).normalized;
        return Vector2.Angle(dif, new Vector2(B.forward.x, B.forward.z));
    }
    public static float GetAngleBetweenTwoVectors(Vector3 A, Vector3 B)
    {
        Vector2 dif = (new Vector2(A.x, A.z) - new Vector2(B.x, B.z)).normalized;
        return Vector2.Angle(dif, new Vector2(B.x, B.z));
    }

    /// <summary>
    /// Atan2 of the XZ offset from p1 to p2, in degrees from -180 to 180; p2 one unit along +Z from
    /// p1 gives 90.
    /// </summary>
    public static float GetSignedAngle(Vector3 p1, Vector3 p2)
    {
        return Mathf.Atan2(p2.z - p1.z, p2.x - p1.x) * 180 / Mathf.PI;
    }

    public static mPlayer FindClosestPlayerToBall(List<mPlayer> _Players)
    {
        mPlayer _P = null;
        // A player must be closer than 999 units to be chosen, so an empty list, or one where
        // every player is that far away, returns null.
        float _Dist = 999f;
        Vector3 _Ball_Pos = mBall.instance.transform.position;
        _Ball_Pos = new Vector3(_Ball_Pos.x, 0, _Ball_Pos.z);
        for (int x = 0; x < _Players.Count; x++)
        {
            Vector3 _Pos = _Players[x].GetObject().transform.position;
            _Pos = new Vector3(_Pos.x, 0, _Pos.z);

            float _Temp = Vector3.Distance(_Pos, _Ball_Pos);
            if (_Temp < _Dist)
            {
                _Dist = _Temp;
                _P = _Players[x];
            }
        }
        return _P;
    }

    public static Vector3 ShotLerp(Vector3 Start, Vector3 End, Vector3 Start_Velocity, float _Time)
    {
        float _Vel_X = Start_Velocity.x * _Time;
        float _Vel_Z = Start_Velocity.z * _Time;
        float _Vel_Y = Start_Velocity.y * _Time;
        // Gravity term 0.5·g·t²; at t = 2 the height change is 2·v.y + 2·g, while X and Z move
        // linearly with the start velocity.
        float _Vel_Y_G = (.5f * STAT_SCALER_CONSTS._SHOT_GRAVITY * Mathf.Pow(_Time, 2));
        float _Vel_Y_Add = _Vel_Y + _Vel_Y_G;

        return new Vector3(Start.x + _Vel_X, Start.y + _Vel_Y_Add, Start.z + _Vel_Z);
    }

}
