/*
 * Each transition asks mUILeagueManager to close the current league screen, then opens the next
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

//Moves between the league screens; each transition closes one screen and opens the next
public class mMenuTransitions : MonoBehaviour
{
    public static mMenuTransitions instance;

    public Image _Screen_Transition;

    void Awake()
    {
        instance = this;
    }

    public void LeagueNewToMainMenu()
    {
        // Going back is left wholly to the league manager's back handler.
        mUILeagueManager.instance.OnClickNewBack();
    }

    public void LeagueNewToLeagueContinue()
    {
        // Closing first, then opening, keeps only one window showing.
        mUILeagueManager.instance.CloseNewSeasonUI();
        mUILeagueManager.instance.OpenContinuneWindow();
    }

    public void LeagueContinueToMainMenu()
    {
        mUILeagueManager.instance.OnClickContinueBack();
    }

    public void LeagueConfirmToContinue()
    {
        mUILeagueManager.instance.CloseConfirmLeagueUI();
        mUILeagueManager.instance.OpenContinuneWindow();
    }

    public void ConfirmToTournement()
    {
        mUILeagueManager.instance.CloseConfirmLeagueUI();
        mUILeagueManager.instance.OpenTournementUI();
    }
}
