/*
 * Lets the player name a team on a hidden panel and, on the create button, builds a player team
 * with the new-team rating, default colours and a roster for that rating. It then saves the team,
 * makes it the game's current team and opens the main menu. The text that SetTeamName fills is
 * what CreateTeam reads.
 */
using UnityEngine;
using UnityEngine.UI;

//First launch: the player names a team, which is made and saved before the main menu opens
public class FreshLaunchController : MonoBehaviour
{
    public static FreshLaunchController instance;

    public GameObject _New_Team_Panel;
    public Text _Team_Name_Text;
    public Button _Create_Button;

    public string _Default_Base_Hex = "1E3A8A";
    public string _Default_Primary_Hex = "FFFFFF";
    public string _Default_Secondary_Hex = "F59E0B";

    void Awake()
    {
        instance = this;
        _New_Team_Panel.SetActive(false);
        // Wired once in Awake, so any press of the button runs CreateTeam.
        _Create_Button.onClick.AddListener(CreateTeam);
    }

    public void StartNewTeam()
    {
        _New_Team_Panel.SetActive(true);
    }

    //What the name field hands on when typing ends
    public void SetTeamName(string n_Name)
    {
        _Team_Name_Text.text = n_Name;
    }

    public void CreateTeam()
    {
        mTeamData team = new mTeamData();
        team.isPlayerTeam = true;
        // The label's text is copied as it stands, so an empty name gives an empty team name.
        team._Name = team._Display_Name = _Team_Name_Text.text;
        team._Rating = mConstants._NEW_TEAM_RATING;
        team.SetColors(_Default_Base_Hex, _Default_Primary_Hex, _Default_Secondary_Hex);
        // The roster is made after the rating is set, so it follows the new-team rating.
        team.SetTeamData(mDataManager.MakeRoster(null, team._Rating));

        mDataManager.instance.SaveTeam(team);
        GameController.instance._Team_Data = team;

        _New_Team_Panel.SetActive(false);
        MainMenuController.instance.OpenUI();
    }
}
