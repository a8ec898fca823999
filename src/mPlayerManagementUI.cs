/*
 * Shows the player's own roster in the training screen, filling one prepared label per player.
 */
using UnityEngine;
using System.Collections.Generic;

//Training: the player's roster, one label a player
public class mPlayerManagementUI : MonoBehaviour
{
    public static mPlayerManagementUI instance;

    public GameObject _Management_Obj;
    public List<mPlayerLabelUI> _Roster_Labels = new List<mPlayerLabelUI>();

    void Awake()
    {
        instance = this;
        // The panel stays hidden until OpenUI.
        _Management_Obj.SetActive(false);
    }

    public void OpenUI()
    {
        _Management_Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "Training";
        List<mPlayerData> roster = GameController.instance._Team_Data.GetTeamData();
        // There must be at least as many labels as roster players; labels past the roster keep
        // their old text.
        for (int i = 0; i < roster.Count; i++)
            _Roster_Labels[i].SetData(roster[i]);
    }

    public void CloseUI()
    {
        _Management_Obj.SetActive(false);
        // Closing hands control back to the main menu.
        MainMenuController.instance.OpenUI();
    }
}
