using UnityEngine;
using UnityEngine.UI;

//One roster line: the player's name and position
public class mPlayerLabelUI : MonoBehaviour
{
    public Text _Name_Text;
    public Text _Position_Text;

    public void SetData(mPlayerData n_Data)
    {
        _Name_Text.text = n_Data._Name;
        _Position_Text.text = n_Data._Position.ToString();
    }
}
