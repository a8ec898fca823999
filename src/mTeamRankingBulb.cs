using UnityEngine;
using UnityEngine.UI;

//One row of the team rankings
public class mTeamRankingBulb : MonoBehaviour
{
    public Image _Background;
    public Text _Rank_Text;
    public Text _Name_Text;
    public Text _Rating_Text;
    public Color _Selected_Color = new Color(1f, 0.8f, 0.2f);

    public void SetData(mTeamData n_Data, int n_Rank)
    {
        _Rank_Text.text = "#" + n_Rank;
        _Name_Text.text = n_Data._Display_Name;
        _Rating_Text.text = n_Data._Rating.ToString();
    }

    public void SetSelected()
    {
        _Background.color = _Selected_Color;
    }
}
