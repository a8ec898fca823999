using UnityEngine;
using System.Collections.Generic;

//A formation as one team plays it
public class mFormation
{
    private Dictionary<mFormationManager.Position_Names, Vector3> _Spots;

    public mFormation(Dictionary<mFormationManager.Position_Names, Vector3> n_Spots, mTeam n_Team)
    {
        _Spots = n_Spots;
    }

    //Team 0's spots as given, every other team's mirrored on x
    public Vector3 GetTransformPosition(mFormationManager.Position_Names n_Position, int n_Team_ID)
    {
        Vector3 spot = _Spots[n_Position];
        if (n_Team_ID != 0)
            spot = new Vector3(-spot.x, spot.y, spot.z);
        return spot;
    }
}
