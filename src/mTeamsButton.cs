using System;
using UnityEngine;
using UnityEngine.UI;

//A team entry of the league lists; the season slots carry their slot number in _ID
public class mTeamsButton : MonoBehaviour, IComparable<mTeamsButton>
{
    public int _ID;
    public mTeamData _Data;
    public mTeamsButton _Ref_Button;
    public bool isClaimed;

    public Image _Background;
    public Text _Name_Text;
    public Text _Rating_Text;
    public Text _Rank_Text;
    public Color _Claimed_Color = new Color(0.5f, 0.5f, 0.5f);

    public void SetData(mTeamData n_Data)
    {
        _Data = n_Data;
        _Name_Text.text = n_Data._Display_Name;
        _Rating_Text.text = n_Data._Rating.ToString();
    }

    public void Clear()
    {
        _Data = null;
        _Ref_Button = null;
        _Name_Text.text = string.Empty;
        _Rating_Text.text = string.Empty;
    }

    public void SetAsLeague()
    {
        GetComponent<Button>().onClick.AddListener(() => mUILeagueManager.instance.ClickTeamUnactiveList(this));
    }

    public void SetClaimed()
    {
        isClaimed = true;
        _Background.color = _Claimed_Color;
    }

    public void SetUnclaimed()
    {
        isClaimed = false;
        _Background.color = Color.white;
    }

    public void SetRankPosition(int n_Rank)
    {
        _Rank_Text.text = "#" + n_Rank;
    }

    //Highest rating first
    public int CompareTo(mTeamsButton other)
    {
        return other._Data.CompareTo(_Data);
    }
}
