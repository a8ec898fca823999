/*
 * Holds the named formations as ten spots each, keyed by position and written from team 0's side.
 * Init must run before any lookup, because it both sets the shared instance and builds the table;
 * GetFormation then hands a stored formation to callers such as mFormation, which mirrors it on x
 * for the other team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The formations by name, each spot given for team 0, which defends the net on +x; team 1's
/// spots are mirrored on x.
/// </summary>
public class mFormationManager : MonoBehaviour
{
    /// <summary>
    /// Set in Init rather than in Awake, so it stays null until Init has been called.
    /// </summary>
    public static mFormationManager instance;

    public enum Position_Names
    {
        Attacker_1, Attacker_2, Attacker_3,
        Midfielder_1, Midfielder_2, Midfielder_3,
        Defender_1, Defender_2, Defender_3,
        Goalie
    };

    /// <summary>
    /// Formation name to spots; the names are the string keys written in Init.
    /// </summary>
    private Dictionary<string, Dictionary<Position_Names, Vector3>> _Formations;

    public void Init()
    {
        instance = this;
        _Formations = new Dictionary<string, Dictionary<Position_Names, Vector3>>();
        // Arguments go in enum order, so the tenth spot of each formation, (19.5, 0, 0), is the
        // goalie's.
        _Formations["Face_Off"] = Make(new Vector3(-10, 0, -6), new Vector3(-10, 0, 6), new Vector3(-14, 0, 0),
                                       new Vector3(1, 0, 0), new Vector3(0, 0, -10), new Vector3(0, 0, 10),
                                       new Vector3(12, 0, -6), new Vector3(12, 0, 6), new Vector3(15, 0, 0), new Vector3(19.5f, 0, 0));
        _Formations["Defense"] = Make(new Vector3(2, 0, -8), new Vector3(2, 0, 8), new Vector3(0, 0, 0),
                                      new Vector3(10, 0, -6), new Vector3(10, 0, 6), new Vector3(8, 0, 0),
                                      new Vector3(16, 0, -5), new Vector3(16, 0, 5), new Vector3(13, 0, 0), new Vector3(19.5f, 0, 0));
        _Formations["Fast_Break_Defense"] = Make(new Vector3(4, 0, -8), new Vector3(4, 0, 8), new Vector3(2, 0, 0),
                                                 new Vector3(9, 0, -8), new Vector3(9, 0, 8), new Vector3(7, 0, 0),
                                                 new Vector3(17, 0, -4), new Vector3(17, 0, 4), new Vector3(14, 0, 0), new Vector3(19.5f, 0, 0));
    }

    /// <summary>
    /// Keys each spot by its index cast to Position_Names, so the argument order must match the
    /// enum order: index 0 is Attacker_1, 6 is Defender_1, 9 is Goalie.
    /// </summary>
    private Dictionary<Position_Names, Vector3> Make(params Vector3[] spots)
    {
        Dictionary<Position_Names, Vector3> formation = new Dictionary<Position_Names, Vector3>();
        for (int i = 0; i < spots.Length; i++)
            formation[(Position_Names)i] = spots[i];
        return formation;
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException; the stored dictionary itself is returned, so a
    /// caller's edits change the formation for everyone.
    /// </summary>
    public Dictionary<Position_Names, Vector3> GetFormation(string n_Name)
    {
        return _Formations[n_Name];
    }
}
