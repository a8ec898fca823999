using UnityEngine;
using UnityEngine.UI;

//One game of the tournament bracket: two names with their seeds
public class mUITournementBurb : MonoBehaviour
{
    public Text _Name_1;
    public Text _Number_1;
    public Text _Name_2;
    public Text _Number_2;
}
