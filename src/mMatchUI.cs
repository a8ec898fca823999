/*
 * Redraws the match HUD every frame from the active match's teams and the match clock. The score
 * and clock are read from GameController and MatchStateManager each Update, and ShowHUD turns on
 * the joysticks and playing container.
 */
using UnityEngine;
using UnityEngine.UI;

//The arena's HUD: joysticks, the playing container with score and clock, and the fade image
public class mMatchUI : MonoBehaviour
{
    public static mMatchUI instance;

    public GameObject _Joysticks;
    public GameObject _Playing_Container;
    public Image _Transition_Image;
    public Text _Score_Text;
    public Text _Clock_Text;

    void Awake()
    {
        instance = this;
    }

    public void ShowHUD()
    {
        _Joysticks.SetActive(true);
        _Playing_Container.SetActive(true);
    }

    void Update()
    {
        mMatchInterface match = GameController.instance.active_Interface;
        // Nothing is drawn until the match has its teams set.
        if (match.GetLocalTeam() == null)
            return;
        _Score_Text.text = match.GetLocalTeam()._Data._Name + " " + match.GetLocalTeam()._Team_Stats._Goals + " - " + match.GetVisitorTeam()._Team_Stats._Goals + " " + match.GetVisitorTeam()._Data._Name;
        // Negative time shows as 0:00; for example, 125.4 seconds rounds to 125 and shows as
        // "2:05".
        int seconds = Mathf.RoundToInt(Mathf.Max(MatchStateManager.instance.Match_Time, 0f));
        _Clock_Text.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }
}
