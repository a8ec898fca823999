/*
 * Runs the main menu panel: OpenUI shows it with the team name and coin count and then has the
 * league manager build any pending bracket stage before clearing that value, while CloseUI hides
 * it. The static instance is set in Awake, so callers reach it only after the object wakes.
 * AddCoinsOverTime starts Update counting the shown coins up toward mDataManager's coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public static MainMenuController instance;

    public GameObject _Main_Menu_Obj;
    public Text _Menu_Label;
    public Button _Control_Button;
    public Text _Test_Info;
    public Text _Team_Name_Text;
    public Text _Coins_Text;

    //Coins shown count up to the saved coins at this many a second
    public float _Coins_Per_Second = 2000f;
    private float _Shown_Coins;
    private bool _Adding_Coins;

    void Awake()
    {
        instance = this;
    }

    public void OpenUI()
    {
        _Main_Menu_Obj.SetActive(true);
        _Menu_Label.text = "Main Menu";
        _Control_Button.gameObject.SetActive(false);
        _Team_Name_Text.text = GameController.instance._Team_Data._Name;
        // While counting is under way, OpenUI keeps the partial figure instead of jumping to the
        // total.
        if (!_Adding_Coins)
            _Shown_Coins = mDataManager.instance.GetCoins();
        _Coins_Text.text = ((int)_Shown_Coins).ToString();

        // A tournament game won in the arena builds the bracket's next round once the menus are
        // back.
        switch (mDataManager.instance.GetPendingTournementRound())
        {
            case 2: mUILeagueManager.instance.MakeRoundTwo(); break;
            case 3: mUILeagueManager.instance.MakeRoundThree(); break;
            case 4: mUILeagueManager.instance.MakeRoundFour(); break;
            case 5: mUILeagueManager.instance.MakeWinner(); break;
        }
        // The pending value is cleared whatever it was, including values with no case above.
        mDataManager.instance.SetPendingTournementRound(0);
    }

    public void CloseUI()
    {
        _Main_Menu_Obj.SetActive(false);
    }

    public void AddCoinsOverTime()
    {
        _Adding_Coins = true;
    }

    void Update()
    {
        if (!_Adding_Coins)
            return;
        // At 2000 a second and a 0.05 s frame, the figure rises by 100 per frame, capped at the
        // saved coins; if the saved coins are below the shown figure, Min drops it to them at
        // once.
        _Shown_Coins = Mathf.Min(_Shown_Coins + _Coins_Per_Second * Time.deltaTime, mDataManager.instance.GetCoins());
        _Coins_Text.text = ((int)_Shown_Coins).ToString();
        if (_Shown_Coins >= mDataManager.instance.GetCoins())
            _Adding_Coins = false;
    }

    //Both preview players stand idle in their stance
    public void SetAnimationData()
    {
        Animator[] previews = { mUILeagueManager.instance._Player_Object_1._Animator, mUILeagueManager.instance._Player_Object_2._Animator };
        for (int i = 0; i < previews.Length; i++)
        {
            // Both animators get Movement_State 0 and Velocity 0.
            previews[i].SetInteger("Movement_State", 0);
            previews[i].SetFloat("Velocity", 0f);
        }
    }
}
