using System;
using System.Collections.Generic;
using UnityEngine;

//A team of the league with its colours, uniforms and roster
public class mTeamData : IComparable<mTeamData>
{
    public string _Name;
    public string _Display_Name;
    public int _Rating;
    public int _Position;
    public int _Team_Flag_ID;
    public bool isPlayerTeam;

    public string _Base_Hex;
    public string _Primary_Hex;
    public string _Secondary_Hex;
    public Color _Base_Uniform_Color;
    public Color _Primary_Uniform_Color;
    public Color _Secondary_Uniform_Color;

    public int _Upper_Uniform_ID;
    public int _Lower_Uniform_ID;
    public int _Head_Uniform_ID;
    public int _Stick_Uniform_ID;

    public mPlayerData Middie_1, Middie_2, Middie_3;
    public mPlayerData Attacker_1, Attacker_2, Attacker_3;
    public mPlayerData Defender_1, Defender_2, Defender_3;
    public mPlayerData Goalie;

    //The match's team, set when the arena builds it
    public mTeam _Team;

    public void SetColors(string n_Base, string n_Primary, string n_Secondary)
    {
        _Base_Hex = n_Base;
        _Primary_Hex = n_Primary;
        _Secondary_Hex = n_Secondary;
        _Base_Uniform_Color = mConstants.hexToColor(n_Base);
        _Primary_Uniform_Color = mConstants.hexToColor(n_Primary);
        _Secondary_Uniform_Color = mConstants.hexToColor(n_Secondary);
    }

    //Fills the roster in GetTeamData order
    public void SetTeamData(List<mPlayerData> n_Players)
    {
        Middie_1 = n_Players[0]; Middie_2 = n_Players[1]; Middie_3 = n_Players[2];
        Attacker_1 = n_Players[3]; Attacker_2 = n_Players[4]; Attacker_3 = n_Players[5];
        Defender_1 = n_Players[6]; Defender_2 = n_Players[7]; Defender_3 = n_Players[8];
        Goalie = n_Players[9];
    }

    public List<mPlayerData> GetTeamData()
    {
        return new List<mPlayerData> { Middie_1, Middie_2, Middie_3, Attacker_1, Attacker_2, Attacker_3, Defender_1, Defender_2, Defender_3, Goalie };
    }

    public int CompareTo(mTeamData other)
    {
        return _Rating.CompareTo(other._Rating);
    }
}
