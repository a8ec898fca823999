/*
 * Drives the league and tournament menus: choosing the twelve teams for a new season, showing an
 * ongoing season with its stats and rankings, previewing a match with two 3D player models, and
 * running a sixteen-team knockout bracket. OpenUI is the entry point and sends control to the
 * tournament view if one is active, else to the season view if a season is active, else to the
 * season-creation view. A flow moves between views through the shared MainMenuController control
 * button, whose listener each opener swaps for the way back. Team and season data come from
 * mDataManager and GameController. The opponent picked by a confirm view is held in
 * _Active_Enemy_Team_Data until OnClickBegin passes it to GameController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mUILeagueManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance that woke; other scripts reach this menu through it.
    /// </summary>
    public static mUILeagueManager instance;
    /// <summary>
    /// Buttons built by OpenUI, one per team in mDataManager._Teams_Data, shown under
    /// _Unselected_Point; CloseNewSeasonUI destroys them and empties the list, so each opening
    /// builds a fresh set.
    /// </summary>
    private List<mTeamsButton> _Inactive_Objects = new List<mTeamsButton>();

    //General
    private int _Current_Index = 1;
    /// <summary>
    /// Background of the season slot that the next team click will fill; Un_Selection_Color is used
    /// for every other slot.
    /// </summary>
    public Color _Selection_Color = new Color(0.0f,0.0f,0.0f);
    private Color Un_Selection_Color = Color.white;

    [Header("New Season Fields")]
    public GameObject _Create_Season_Obj;
    public GameObject _Pop_Up;
    public GameObject _Unselected_Point;
    public GameObject _Unselected_Rect_Scroll;
    public GameObject _Selected_Point;
    public GameObject _Selected_Rect_Scroll;
    public Text new_Average_Season_Rating;
    public mTeamsButton season_Team_1;
    public mTeamsButton season_Team_2;
    public mTeamsButton season_Team_3;
    public mTeamsButton season_Team_4;
    public mTeamsButton season_Team_5;
    public mTeamsButton season_Team_6;
    public mTeamsButton season_Team_7;
    public mTeamsButton season_Team_8;
    public mTeamsButton season_Team_9;
    public mTeamsButton season_Team_10;
    public mTeamsButton season_Team_11;
    public mTeamsButton season_Team_12;
    public Text _Active_Button_Text;
    public Text _Count_Text;
    public GameObject List_Element_Prefab;
    public Text _Selected_Team_Name;
    public Text _Selected_team_Motto;
    public Image _Selected_Team_Sprite;
    public Text new_Season_Field;
    public ScrollRect _New_Season_Scroll;

    [Header("Continune Season Fields")]
    public GameObject _Current_Season_Obj;
    public GameObject continue_Player_Roster;
    public GameObject continue_Team_List;
    public GameObject continue_Player_Prefab;
    public GameObject continue_Team_Scroll_Rect;
    public mTeamsButton continue_Team_1;
    public mTeamsButton continue_Team_2;
    public mTeamsButton continue_Team_3;
    public mTeamsButton continue_Team_4;
    public mTeamsButton continue_Team_5;
    public mTeamsButton continue_Team_6;
    public mTeamsButton continue_Team_7;
    public mTeamsButton continue_Team_8;
    public mTeamsButton continue_Team_9;
    public mTeamsButton continue_Team_10;
    public mTeamsButton continue_Team_11;
    public mTeamsButton continue_Team_12;
    public Text continue_Season_Field;
    public Text continue_Player_WINLOSE;
    public Text continue_Enemy_WINLOSE;
    public Text continue_Current_Game;
    public Text continue_Current_Info;
    public Text continue_Team_Rating;
    public Text continue_Enemy_Team_Rating;
    public Image continue_Enemy_Flag;
    public Image continue_Player_Flag;
    public GameObject _Team_Ranking_Obj;
    public GameObject _Team_Ranking_Prefab;
    public GameObject _Team_Ranking_Content_Pane;
    public GameObject _Team_Ranking_Scroll;

    public Text _Stats_Games_Played;
    public Text _Stats_Record;
    public Text _Stats_Streak;
    public Text _Stats_Faceoffs;
    public Text _Stats_Shots;
    public Text _Stats_Goals;
    public Text _Stats_Shots_On_Goal;
    public Text _Stats_Turnover;
    public Text _Stats_Groundballs;
    public Text _Stats_Saves;
    public Text _Stats_Save_Percent;

    /// <summary>
    /// Emptied by CloseContinueLeagueUI, which destroys each GameObject it holds.
    /// </summary>
    private List<GameObject> _Continue_Team_Data = new List<GameObject>();
    /// <summary>
    /// Ranking rows made by OnClickTeamRankings and destroyed by CloseTeamRankings.
    /// </summary>
    private List<mTeamRankingBulb> _Team_Ranking_Blubs = new List<mTeamRankingBulb>();
    private List<GameObject> _continue_Player_1_List = new List<GameObject>();
    private List<GameObject> _continue_Player_2_List = new List<GameObject>();

    [Header("Confirm Game Fields")]
    public GameObject _Confirm_Game_Obj;
    public GameObject confirm_Player_Roster_1;
    public GameObject confirm_Player_Rect_1;
    public GameObject confirm_Player_Roster_2;
    public GameObject confirm_Player_Rect_2;
    public Text confirm_Team_1_TXT;
    public Text confirm_Team_2_TXT;
    public Text confirm_Game_Info_TXT;
    public Image confirm_Team_1_Flag;
    public Image confirm_Team_2_Flag;
    /// <summary>
    /// Opponent for the match being confirmed, set by OpenConfirmLeagueUI or
    /// OpenConfirmFromTournement; ClickColorInvertAway and OnClickBegin read it, so one of those
    /// openers must run first.
    /// </summary>
    mTeamData _Active_Enemy_Team_Data;
    public Text confirm_Team_Rating;
    public Text confirm_Enemy_Rating;
    public Transform _Player_1_OBJ_Position;
    public Transform _Player_2_OBJ_Position;
    public Image confirm_Player_Flag;
    public Image confirm_Enemy_Flag;
    /// <summary>
    /// Your lineup labels; the confirm openers write indexes 0 to 9, so at least ten must be
    /// assigned in the inspector.
    /// </summary>
    public List<mPlayerLabelUI> confirm_Players_Player = new List<mPlayerLabelUI>();
    /// <summary>
    /// Opponent lineup labels, filled by index from the enemy's GetTeamData list, so there must be
    /// at least as many labels as that list has players.
    /// </summary>
    public List<mPlayerLabelUI> confirm_Enemys_Player = new List<mPlayerLabelUI>();

    [Header("Tournement Fields")]
    public GameObject _Tournement_Object;
    public GameObject _Tournement_PopUp;
    public Button tournement_Control;
    public Text tournement_Control_Text;
    public Text tournement_Top_Text;
    public Text tournement_Place_Text;
    public Text tournement_Bellow_Text;
    public Image tournement_Reward_Image;
    public mUITournementBurb Bracket_Round1_Game1;
    public mUITournementBurb Bracket_Round1_Game2;
    public mUITournementBurb Bracket_Round1_Game3;
    public mUITournementBurb Bracket_Round1_Game4;
    public mUITournementBurb Bracket_Round1_Game5;
    public mUITournementBurb Bracket_Round1_Game6;
    public mUITournementBurb Bracket_Round1_Game7;
    public mUITournementBurb Bracket_Round1_Game8;
    public mUITournementBurb Bracket_Round2_Game1;
    public mUITournementBurb Bracket_Round2_Game2;
    public mUITournementBurb Bracket_Round2_Game3;
    public mUITournementBurb Bracket_Round2_Game4;
    public mUITournementBurb Bracket_Round3_Game1;
    public mUITournementBurb Bracket_Round3_Game2;
    public mUITournementBurb Bracket_Round4_Game1;
    public Text _Winner_Text;

    [Header("Standard Infomation")]
    public mPlayerControl _Player_Object_1;
    public mPlayerControl _Player_Object_2;
	/// <summary>
	/// Zero-based index of this game's opponent in the season list: game N of the season is against
	/// team N-1, so game 1 uses slot 1's team.
	/// </summary>
	public int active_team_id;

    /// <summary>
    /// Hides every panel and both preview models at load, so nothing shows until an opener turns
    /// its own panel on.
    /// </summary>
    void Awake()
    {
        instance = this;

		// These are the panels' starting states; the openers below assume they begin hidden.
		_Create_Season_Obj.SetActive(false);
		_Pop_Up.SetActive(false);
		_Current_Season_Obj.SetActive(false);
		_Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
        _Confirm_Game_Obj.SetActive(false);
        _Tournement_Object.SetActive(false);
    }
	
	/// <summary>
	/// Opens the league menu and decides which view to show. A running tournament takes priority
	/// over a running season, and with neither the season-creation view is built. The first-run
	/// pop-up is shown before that choice, so it can appear over any of the three views.
	/// </summary>
	public void OpenUI()
    {
		// The PlayerPrefs key is set to 1 as soon as it is read as 0, so the pop-up shows only on
		// the first call on this device.
		if(PlayerPrefs.GetInt("League_First_Run", 0) == 0)
		{
			PlayerPrefs.SetInt("League_First_Run", 1);
			_Pop_Up.SetActive(true);
		}
		
        if(mDataManager.instance.isTournementActive())
        {
            OpenTournementUI();
            return;
        }

        if(mDataManager.instance.isSeasonActive())
        {
            OpenContinuneWindow();
            return;
        }

        _Create_Season_Obj.SetActive(true);

       // The preview models are only used by the confirm views, so they stay hidden while teams
       // are being chosen.
       _Player_Object_1.gameObject.SetActive(false);
       _Player_Object_2.gameObject.SetActive(false);

        MainMenuController.instance._Menu_Label.text = "League";
       

        // Empties all twelve slots first, then gives slot 1 the highlight to match _Current_Index
        // being reset to 1 further down.
        ClearNewSeasonTeamButtons(); 

        season_Team_1._Background.color = _Selection_Color; 
        

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueNewToMainMenu);

        List<mTeamData> _Teams = mDataManager.instance._Teams_Data;

        // One list button per team in the data manager. The buttons are parented and ordered only
        // later by SortLists.
        for(int i = 0; i < _Teams.Count; i++)
        {
            GameObject New_Entry = Instantiate(List_Element_Prefab);
            New_Entry.GetComponent<mTeamsButton>().SetData(_Teams[i]);
            New_Entry.GetComponent<mTeamsButton>().SetAsLeague();

            _Inactive_Objects.Add(New_Entry.GetComponent<mTeamsButton>());
            New_Entry.SetActive(true);
        }


        // Must run before the lock pass, which walks the list in its sorted order.
        SortLists();

        // Counts the teams rated above your team. Walking from the end of the sorted list, the
        // first mConstants._MAX_TEAMS_ABOVE_ME_FOR_LOCK of them stay clickable, and every later
        // one found is disabled.
        int lockCount = 0;

        //Lock teams so you cannot play above yourself + some.
        for(int i = _Inactive_Objects.Count-1; i >= 0; i--)
        {
            if(_Inactive_Objects[i]._Data._Rating > GameController.instance._Team_Data._Rating)
            {
                lockCount++;

                if(lockCount > mConstants._MAX_TEAMS_ABOVE_ME_FOR_LOCK)
                {
                    _Inactive_Objects[i].gameObject.GetComponent<Button>().interactable = false;
                }
            }
        }


        // Both divisions are integer divisions done before the value becomes a float, so they
        // count whole groups of four. Example: 20 locked teams of 48 gives shift 5, reduced by 2
        // to 3, and shift2 12, so ratio 0.25 and the scroll sits at 0.75. With 11 or fewer locked
        // teams the shift is 0 and the list opens at the top.
        float shift = lockCount / 4;
        float shift2 = _Inactive_Objects.Count / 4;

        if(shift > 2)
        {
            shift -= 2;
        }
        else
        {
            shift = 0;
        }

        // The share of the list taken by locked groups beyond the first two, clamped to 0..1
        // below.
        float ratio = shift / shift2;

        if(ratio > 1)
        {
            ratio = 1;
        }

        if(ratio < 0)
        {
            ratio = 0;
        }

        // ScrollRect's verticalNormalizedPosition is 1 at the top, so the ratio is flipped: more
        // locked teams scroll the list further down.
        ratio = 1 - ratio;

        _New_Season_Scroll.verticalNormalizedPosition = ratio;

        new_Season_Field.text = "Season " + mDataManager.instance.GetCurrentSeason().ToString();
        // Starts with the labelled form; ClickTeamUnactiveList later writes only the bare number
        // into this field.
        new_Average_Season_Rating.text = "Average Rating: " + "0";
        _Current_Index = 1;

        // Refreshes every team's rank, which the season view and rankings read later as _Position.
        mDataManager.instance.UpdateAllTeamRanks();
    }

    /// <summary>
    /// Empties all twelve season slots and clears their highlight. Callers set the highlight
    /// themselves afterwards.
    /// </summary>
    void ClearNewSeasonTeamButtons()
    {
        season_Team_1.Clear();
        season_Team_1._Background.color = Un_Selection_Color;
        season_Team_2.Clear();
        season_Team_2._Background.color = Un_Selection_Color;
        season_Team_3.Clear();
        season_Team_3._Background.color = Un_Selection_Color;
        season_Team_4.Clear();
        season_Team_4._Background.color = Un_Selection_Color;
        season_Team_5.Clear();
        season_Team_5._Background.color = Un_Selection_Color;
        season_Team_6.Clear();
        season_Team_6._Background.color = Un_Selection_Color;
        season_Team_7.Clear();
        season_Team_7._Background.color = Un_Selection_Color;
        season_Team_8.Clear();
        season_Team_8._Background.color = Un_Selection_Color;
        season_Team_9.Clear();
        season_Team_9._Background.color = Un_Selection_Color;
        season_Team_10.Clear();
        season_Team_10._Background.color = Un_Selection_Color;
        season_Team_11.Clear();
        season_Team_11._Background.color = Un_Selection_Color;
        season_Team_12.Clear();
        season_Team_12._Background.color = Un_Selection_Color;
    }

    /// <summary>
    /// Back from creation: destroys the built list through CloseNewSeasonUI, hides the pop-up and
    /// returns to the main menu.
    /// </summary>
    public void OnClickNewBack()
    {
        CloseNewSeasonUI();
        _Pop_Up.SetActive(false);
        MainMenuController.instance.OpenUI(); 
    }

    public void ClosePopUp()
    {
        _Pop_Up.SetActive(false);
        
    }

    /// <summary>
    /// Handler for a team button in the full list. The team goes into the highlighted slot
    /// (_Current_Index). A button already claimed is ignored, so one team cannot fill two slots. If
    /// the slot already held a team, that team's button is released and the cursor stays put.
    /// Otherwise the highlight moves to the next slot and the index advances. Last comes the
    /// average rating of all filled slots.
    /// </summary>
    public void ClickTeamUnactiveList(mTeamsButton _entry)
    {
        if(_entry.isClaimed)
        {
            return;
        }

        // Claiming happens before the switch, so the button is marked claimed whichever slot it
        // lands in.
        _entry.SetClaimed();

        bool replace = false;

        switch (_Current_Index)
        {
            case 1:
                // A filled slot is being overwritten. Releasing its previous button lets that team
                // be picked again.
                if(season_Team_1._Ref_Button != null) 
                {
                    season_Team_1._Ref_Button.SetUnclaimed();
                    replace = true;
                }

                season_Team_1._Ref_Button = _entry; 
                season_Team_1.SetData(_entry._Data);

                // Only when an empty slot is filled does the highlight move to the next slot. A
                // replacement leaves the cursor where it is so the user can keep editing that
                // slot.
                if(!replace)
                {
                    season_Team_1._Background.color = Un_Selection_Color;
                    season_Team_2._Background.color = _Selection_Color;
                }
            break; 

            case 2:
            if(season_Team_2._Ref_Button != null) 
            {
                season_Team_2._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_2._Ref_Button = _entry; 
            season_Team_2.SetData(_entry._Data);

            if(!replace)
            {
                season_Team_2._Background.color = Un_Selection_Color;
                season_Team_3._Background.color = _Selection_Color;
            }
            break; 

            case 3:
            if(season_Team_3._Ref_Button != null) 
            {
                season_Team_3._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_3._Ref_Button = _entry; 
            season_Team_3.SetData(_entry._Data);

            if(!replace)
            {
                season_Team_3._Background.color = Un_Selection_Color;
                season_Team_4._Background.color = _Selection_Color;
            }
            break; 

            case 4:
            if(season_Team_4._Ref_Button != null) 
            {
                season_Team_4._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_4._Ref_Button = _entry; 
            season_Team_4.SetData(_entry._Data);

            if(!replace)
            {
                season_Team_4._Background.color = Un_Selection_Color;
                season_Team_5._Background.color = _Selection_Color;
            }
            break; 

            case 5:
            if(season_Team_5._Ref_Button != null) 
            {
                season_Team_5._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_5._Ref_Button = _entry; 
            season_Team_5.SetData(_entry._Data);

            if(!replace)
            {
                season_Team_5._Background.color = Un_Selection_Color;
                season_Team_6._Background.color = _Selection_Color;
            }
            break; 

            case 6:
            if(season_Team_6._Ref_Button != null) 
            {
                season_Team_6._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_6._Ref_Button = _entry; 
            season_Team_6.SetData(_entry._Data);

            if(!replace)
            {
                season_Team_6._Background.color = Un_Selection_Color;
                season_Team_7._Background.color = _Selection_Color;
            }
            break; 

            case 7:
            if(season_Team_7._Ref_Button != null) 
            {
                season_Team_7._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_7._Ref_Button = _entry; 
            season_Team_7.SetData(_entry._Data); 

            if(!replace)
            {
                season_Team_7._Background.color = Un_Selection_Color;
                season_Team_8._Background.color = _Selection_Color;
            }
            break; 

            case 8:
            if(season_Team_8._Ref_Button != null) 
            {
                season_Team_8._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_8._Ref_Button = _entry; 
            season_Team_8.SetData(_entry._Data); 

            if(!replace)
            {
                season_Team_8._Background.color = Un_Selection_Color;
                season_Team_9._Background.color = _Selection_Color;
            }
            break; 

            case 9:
            if(season_Team_9._Ref_Button != null) 
            {
                season_Team_9._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_9._Ref_Button = _entry; 
            season_Team_9.SetData(_entry._Data); 

            if(!replace)
            {
                season_Team_9._Background.color = Un_Selection_Color;
                season_Team_10._Background.color = _Selection_Color;
            }
            break; 

            case 10:
            if(season_Team_10._Ref_Button != null) 
            {
                season_Team_10._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_10._Ref_Button = _entry; 
            season_Team_10.SetData(_entry._Data); 

            if(!replace)
            {
                season_Team_10._Background.color = Un_Selection_Color;
                season_Team_11._Background.color = _Selection_Color;
            }
            break; 

            case 11:
            if(season_Team_11._Ref_Button != null) 
            {
                season_Team_11._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_11._Ref_Button = _entry; 
            season_Team_11.SetData(_entry._Data); 

            if(!replace)
            {
                season_Team_11._Background.color = Un_Selection_Color;
                season_Team_12._Background.color = _Selection_Color;
            }
            break; 

            // Slot 12 has no next slot, so its highlight is kept after filling or replacing.
            case 12:
            if(season_Team_12._Ref_Button != null) 
            {
                season_Team_12._Ref_Button.SetUnclaimed();
                replace = true;
            }

            season_Team_12._Ref_Button = _entry; 
            season_Team_12.SetData(_entry._Data); 

            season_Team_12._Background.color = _Selection_Color;
            break;

             
        }

        // The index stops at 12. Once all slots are filled, further clicks keep replacing slot 12
        // unless the user moves the cursor with ClickTeamActiveList.
        if(_Current_Index < 12 && !replace)
        {
            _Current_Index++; 
        }

        
        //AVERAGE STUFF
        float ratingtotal = 0;
        float count = 0; 
        if(season_Team_1._Data != null) { ratingtotal += season_Team_1._Data._Rating; count++; }
        if(season_Team_2._Data != null) { ratingtotal += season_Team_2._Data._Rating; count++; }
        if(season_Team_3._Data != null) { ratingtotal += season_Team_3._Data._Rating; count++; }
        if(season_Team_4._Data != null) { ratingtotal += season_Team_4._Data._Rating; count++; }
        if(season_Team_5._Data != null) { ratingtotal += season_Team_5._Data._Rating; count++; }
        if(season_Team_6._Data != null) { ratingtotal += season_Team_6._Data._Rating; count++; }
        if(season_Team_7._Data != null) { ratingtotal += season_Team_7._Data._Rating; count++; }
        if(season_Team_8._Data != null) { ratingtotal += season_Team_8._Data._Rating; count++; }
        if(season_Team_9._Data != null) { ratingtotal += season_Team_9._Data._Rating; count++; }
        if(season_Team_10._Data != null) { ratingtotal += season_Team_10._Data._Rating; count++; }
        if(season_Team_11._Data != null) { ratingtotal += season_Team_11._Data._Rating; count++; }
        if(season_Team_12._Data != null) { ratingtotal += season_Team_12._Data._Rating; count++; }
        
        // Shows 0 when no slot is filled, so the division below never runs with a count of zero.
        new_Average_Season_Rating.text = "0";

        if(count > 0)
        {
            float average = ratingtotal / count;
            average = Mathf.Floor(average);
            new_Average_Season_Rating.text = average.ToString();
        }
    }

    /// <summary>
    /// Handler for a button in the selected-slots column. It moves the fill cursor to that slot by
    /// its _ID so the next team picked goes there. The old slot's highlight is cleared first. Only
    /// _ID values 1 to 12 give a slot a highlight.
    /// </summary>
    public void ClickTeamActiveList(mTeamsButton _entry)
    {
        Debug.Log(_Current_Index);
        switch (_Current_Index)
        {
            case 1:
            season_Team_1._Background.color = Un_Selection_Color;
            break;  
            
            case 2:
            season_Team_2._Background.color = Un_Selection_Color;
            break;

            case 3:
            season_Team_3._Background.color = Un_Selection_Color;
            break;

            case 4:
            season_Team_4._Background.color = Un_Selection_Color;
            break;

            case 5:
            season_Team_5._Background.color = Un_Selection_Color;
            break;

            case 6:
            season_Team_6._Background.color = Un_Selection_Color;
            break;

            case 7:
            season_Team_7._Background.color = Un_Selection_Color;
            break;

            case 8:
            season_Team_8._Background.color = Un_Selection_Color;
            break;

            case 9:
            season_Team_9._Background.color = Un_Selection_Color;
            break;

            case 10:
            season_Team_10._Background.color = Un_Selection_Color;
            break;

            case 11:
            season_Team_11._Background.color = Un_Selection_Color;
            break;

            case 12:
            season_Team_12._Background.color = Un_Selection_Color;
            break;

        }

        // The button's _ID is expected to equal its slot number. From here ClickTeamUnactiveList
        // fills or replaces this slot.
        _Current_Index = _entry._ID; 

        switch (_Current_Index)
        {
            case 1:
            season_Team_1._Background.color = _Selection_Color;
            break;  
            
            case 2:
            season_Team_2._Background.color = _Selection_Color;
            break;

            case 3:
            season_Team_3._Background.color = _Selection_Color;
            break;

            case 4:
            season_Team_4._Background.color = _Selection_Color;
            break;

            case 5:
            season_Team_5._Background.color = _Selection_Color;
            break;

            case 6:
            season_Team_6._Background.color = _Selection_Color;
            break;

            case 7:
            season_Team_7._Background.color = _Selection_Color;
            break;

            case 8:
            season_Team_8._Background.color = _Selection_Color;
            break;

            case 9:
            season_Team_9._Background.color = _Selection_Color;
            break;

            case 10:
            season_Team_10._Background.color = _Selection_Color;
            break;

            case 11:
            season_Team_11._Background.color = _Selection_Color;
            break;

            case 12:
            season_Team_12._Background.color = _Selection_Color;
            break;

        }
    }

    /// <summary>
    /// Hides the creation view and destroys every list button OpenUI built, so a later OpenUI does
    /// not stack a second set.
    /// </summary>
    public void CloseNewSeasonUI()
    { 
        _Create_Season_Obj.SetActive(false);
        for(int i = 0; i < _Inactive_Objects.Count; i++)
        {
            Destroy(_Inactive_Objects[i].gameObject);
        }
        _Inactive_Objects.Clear();
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts a season only when all twelve slots hold a team; at the first empty slot it returns
    /// without saving anything. The slot order 1 to 12 becomes the schedule order, because the
    /// season and confirm views pick game N's opponent at index N-1.
    /// </summary>
    public void OnClickStartNewSeason()
    {
        List<mTeamData> teams = new List<mTeamData>();

        if(season_Team_1._Data != null){ teams.Add(season_Team_1._Data); } else { return;}

        if(season_Team_2._Data != null){ teams.Add(season_Team_2._Data); } else { return;}

        if(season_Team_3._Data != null){ teams.Add(season_Team_3._Data); } else { return;}

        if(season_Team_4._Data != null){ teams.Add(season_Team_4._Data); } else { return;}

        if(season_Team_5._Data != null){ teams.Add(season_Team_5._Data); } else { return;}

        if(season_Team_6._Data != null){ teams.Add(season_Team_6._Data); } else { return;}

        if(season_Team_7._Data != null){ teams.Add(season_Team_7._Data); } else { return;}

        if(season_Team_8._Data != null){ teams.Add(season_Team_8._Data); } else { return;}

        if(season_Team_9._Data != null){ teams.Add(season_Team_9._Data); } else { return;}

        if(season_Team_10._Data != null){ teams.Add(season_Team_10._Data); } else { return;}

        if(season_Team_11._Data != null){ teams.Add(season_Team_11._Data); } else { return;}
        
        if(season_Team_12._Data != null){ teams.Add(season_Team_12._Data); } else { return;};

        // Saves the team list before marking the season active, so anything that checks
        // isSeasonActive finds the teams already stored.
        mDataManager.instance.ConfirmSeasonData(teams);
        mDataManager.instance.setSeasonActive();

        mMenuTransitions.instance.LeagueNewToLeagueContinue();
    }

    /// <summary>
    /// Shows the ongoing season. It loads the saved twelve teams into the display slots, shows the
    /// current game's opponent, and fills the season stat labels. The current game number must be
    /// between 1 and the number of saved teams, since it is used as index current-1.
    /// </summary>
    public void OpenContinuneWindow()
    {
        _Current_Season_Obj.SetActive(true);
        MainMenuController.instance._Menu_Label.text = "League";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueContinueToMainMenu);

        int current = mDataManager.instance.GetCurrentSeasonGame();
        

        List<mTeamData> _Teams = mDataManager.instance.LoadSeasonData();

        // Indexes 0 to 11 are read directly, so LoadSeasonData must return at least twelve teams.
        continue_Team_1.SetData(_Teams[0]);
        continue_Team_2.SetData(_Teams[1]);
        continue_Team_3.SetData(_Teams[2]);
        continue_Team_4.SetData(_Teams[3]);
        continue_Team_5.SetData(_Teams[4]);
        continue_Team_6.SetData(_Teams[5]);
        continue_Team_7.SetData(_Teams[6]);
        continue_Team_8.SetData(_Teams[7]);
        continue_Team_9.SetData(_Teams[8]);
        continue_Team_10.SetData(_Teams[9]);
        continue_Team_11.SetData(_Teams[10]);
        continue_Team_12.SetData(_Teams[11]);

        continue_Season_Field.text = "Season " + mDataManager.instance.GetCurrentSeason().ToString();
        continue_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        continue_Enemy_Team_Rating.text = "Rank #: " + _Teams[current-1]._Position.ToString();
        continue_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(_Teams[current-1]._Team_Flag_ID);
        continue_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);
        continue_Current_Info.text = GameController.instance._Team_Data._Name + " \nvs\n" + _Teams[current-1]._Display_Name;
        continue_Current_Game.text = "Game " + mDataManager.instance.GetCurrentSeasonGame().ToString(); 

        // Games played counts wins, losses and ties, but the record line below shows only wins and
        // losses.
        _Stats_Games_Played.text = "GAMES:\t" + (mDataManager.instance.GetWinsCurrentSeason() + mDataManager.instance.GetLosesCurrentSeason() + mDataManager.instance.GetTiesCurrentSeason()).ToString();

        _Stats_Record.text = "RECORD:\t" + (mDataManager.instance.GetWinsCurrentSeason()).ToString() + " - " + (mDataManager.instance.GetLosesCurrentSeason()).ToString();

        // The streak's sign gives its kind: positive is a win streak, negative a loss streak.
        // Example: -3 is shown as "3L".
        if(mDataManager.instance.GetStreakCurrentSeason() > 0)
        {
            _Stats_Streak.text = "STREAK:\t"+ mDataManager.instance.GetStreakCurrentSeason().ToString() + "W";
        }
        else if(mDataManager.instance.GetStreakCurrentSeason() < 0)
        {
            _Stats_Streak.text = "STREAK:\t" + Mathf.Abs(mDataManager.instance.GetStreakCurrentSeason()).ToString() + "L";
        }
        else
        {
            _Stats_Streak.text = "STREAK:\t0";
        }

        _Stats_Faceoffs.text = "FO: \t" + (mDataManager.instance.GetFaceOffWinsCurrentSeasons()).ToString() + " - " + (mDataManager.instance.GetFaceOffLosesCurrentSeason()).ToString();
        _Stats_Shots.text = "SHOTS:\t" + (mDataManager.instance.GetShotsCurrentSeason()).ToString();
        _Stats_Goals.text = "GOALS:\t" + (mDataManager.instance.GetGoalsCurrentSeason()).ToString();
        _Stats_Shots_On_Goal.text = "SOG:\t" + (mDataManager.instance.GetShotsOnGOalCurrentSeason()).ToString();
        _Stats_Saves.text = "SAVES:\t" + (mDataManager.instance.GetGoalSavesCurrentSeason()).ToString();

        // Saves divided by shots on goal, left as a fraction rather than a percentage. Example: 12
        // saves on 16 shots shows 0.75. It stays 0 when there are no shots on goal, which avoids
        // dividing by zero.
        float save_PerCent  = 0;

        if(mDataManager.instance.GetShotsOnGOalCurrentSeason() != 0)
        {
            save_PerCent  = (float)mDataManager.instance.GetGoalSavesCurrentSeason() / mDataManager.instance.GetShotsOnGOalCurrentSeason();
        }
        
        _Stats_Save_Percent.text = "SAVE %:\t" + (save_PerCent).ToString();
        _Stats_Turnover.text = "TO: \t" + (mDataManager.instance.GetTurnoversCurrentSeason()).ToString();
        _Stats_Groundballs.text = "GB: \t" + (mDataManager.instance.GetGroundballsCurrentSeason()).ToString();
    }

    /// <summary>
    /// Sets up the two 3D preview models facing off. Both get a stick if they lack one, since the
    /// stick calls below and the confirm views' stick material calls expect one. Player 1 gets your
    /// team's colours and uniform materials; player 2 is only placed here and is dressed by the
    /// caller. Both are moved to the faceoff points and the main camera to the double-view spot.
    /// </summary>
    public void UpdateDoubleView()
    {
        _Player_Object_1.gameObject.SetActive(true);
        
        // GetStick returns null until AddStick has run, so the stick is created on first use.
        // Later calls reuse it.
        if(_Player_Object_1.GetStick() == null)
        {
            _Player_Object_1.AddStick("Stick");
        }

        if(_Player_Object_2.GetStick() == null)
        {
            _Player_Object_2.AddStick("Stick");
        }

        _Player_Object_1.GetStick().gameObject.SetActive(true);
        _Player_Object_1.GetStick().gameObject.transform.localScale = new Vector3(1,1,1);

        _Player_Object_2.GetStick().gameObject.SetActive(true);
        _Player_Object_2.GetStick().gameObject.transform.localScale = new Vector3(1,1,1);
        
        // Your colours are parsed from the stored hex strings, while the invert handlers work from
        // the team's stored Color fields.
        _Player_Object_1.SetBaseColor(mConstants.hexToColor(GameController.instance._Team_Data._Base_Hex));
        _Player_Object_1.SetPrimaryColor(mConstants.hexToColor(GameController.instance._Team_Data._Primary_Hex));
        _Player_Object_1.SetSecondaryColor(mConstants.hexToColor(GameController.instance._Team_Data._Secondary_Hex));

         // Each uniform ID is used as an index into its material set, so it must be within that
         // set's range.
         _Player_Object_1.SetUpperMaterial(
             mCustomizeDataManager.instance._Upper_Sets[
                 GameController.instance._Team_Data._Upper_Uniform_ID
                 ].GetMaterial());
         
                 
         _Player_Object_1.SetLowerMaterial(
             mCustomizeDataManager.instance._Lower_Sets[
                 GameController.instance._Team_Data._Lower_Uniform_ID
                 ].GetMaterial());
         
                 
         _Player_Object_1.SetHeadMaterial(
             mCustomizeDataManager.instance._Helmet_Sets[
                 GameController.instance._Team_Data._Head_Uniform_ID
                 ].GetMaterial());
         
                 
         _Player_Object_1.SetStickMaterial(
             mCustomizeDataManager.instance._Stick_Sets[
                 GameController.instance._Team_Data._Stick_Uniform_ID
                 ].GetMaterial());
                 
         _Player_Object_1.transform.position =  GameController.instance.RV_FACEOFF_1.position;
         _Player_Object_1.transform.eulerAngles =  GameController.instance.RV_FACEOFF_1.eulerAngles;

         _Player_Object_2.transform.position =  GameController.instance.RV_FACEOFF_2.position;
         _Player_Object_2.transform.eulerAngles =  GameController.instance.RV_FACEOFF_2.eulerAngles;

         // Switches the second model's hands so the two players mirror each other at the faceoff.
         _Player_Object_2._Control.TriggerSwitchHandsToLeft();

         _Player_Object_1.gameObject.SetActive(true);
         _Player_Object_2.gameObject.SetActive(true);

         Camera.main.transform.position = GameController.instance._Render_Camear_Double.position;
		 Camera.main.transform.eulerAngles = GameController.instance._Render_Camear_Double.eulerAngles;
    }

    /// <summary>
    /// Back from the season view: tears down the season panel and any open rankings, returns to the
    /// main menu, and hides the preview models.
    /// </summary>
    public void OnClickContinueBack()
    {
        CloseContinueLeagueUI();
        MainMenuController.instance.OpenUI(); 
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false); 
    }

    /// <summary>
    /// Abandons the current season. It clears the season data, resets the game counter to 1 and
    /// marks the season inactive before calling OpenUI. That order lets OpenUI fall through to the
    /// creation view, unless a tournament is active.
    /// </summary>
    public void OnClickNewLeague()
    {
        mDataManager.instance.ClearCurrentSeasonData();
        mDataManager.instance.SetCurrentSeasonGame(1);
        mDataManager.instance.setSeasonInactive();
        CloseContinueLeagueUI();
        OpenUI();
    } 

    /// <summary>
    /// Hides the season view and also closes the rankings overlay, so no ranking rows are left
    /// behind.
    /// </summary>
    public void CloseContinueLeagueUI()
    {
        _Current_Season_Obj.SetActive(false);
        for(int i = 0; i < _Continue_Team_Data.Count; i++)
        {
            Destroy(_Continue_Team_Data[i]);
        }
        _Continue_Team_Data.Clear();
        
        CloseTeamRankings();
    }

    /// <summary>
    /// Shows every team ranked, your team included. The data manager's list is copied so sorting
    /// does not reorder it, your team is appended, and the copy is sorted with the comparison
    /// reversed (c2 against c1) so CompareTo's order is turned around. Each row gets its 1-based
    /// place, and your row is marked by reference equality with GameController's team.
    /// </summary>
    public void OnClickTeamRankings()
    {
        _Team_Ranking_Obj.SetActive(true);

        List<mTeamData> _Main_List = mDataManager.instance._Teams_Data;

        List<mTeamData> _Converted_List = new List<mTeamData>();

        //Convert and get list sorted.
        for(int i = 0; i < _Main_List.Count; i++)
        {
            _Converted_List.Add(_Main_List[i]);
        }

        // Your team is added on top of the data manager's teams, so the list has one more entry
        // than _Teams_Data.
        _Converted_List.Add(GameController.instance._Team_Data);

        _Converted_List.Sort((c1, c2) => c2.CompareTo(c1)); 


        for(int i = 0; i < _Converted_List.Count; i++)
        {
            GameObject New_Ranking = Instantiate(_Team_Ranking_Prefab);
            New_Ranking.GetComponent<mTeamRankingBulb>().SetData(_Converted_List[i], (i+1));
            _Team_Ranking_Blubs.Add(New_Ranking.GetComponent<mTeamRankingBulb>());

            // Rows are read back by i, which assumes _Team_Ranking_Blubs was empty on entry;
            // CloseTeamRankings is what empties it.
            _Team_Ranking_Blubs[i].gameObject.transform.SetParent(_Team_Ranking_Content_Pane.transform);
            // Reparenting can change the row's scale, so it is reset to 1.
            _Team_Ranking_Blubs[i].gameObject.transform.localScale = Vector3.one;

            if(_Converted_List[i] == GameController.instance._Team_Data)
            {
                _Team_Ranking_Blubs[i].SetSelected();
            }
        }
            // Starts the list at the top, where place 1 is.
            _Team_Ranking_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Hides the rankings and destroys every row so the next opening builds them afresh.
    /// </summary>
    public void CloseTeamRankings()
    {
        _Team_Ranking_Obj.SetActive(false);
        for(int i = 0; i < _Team_Ranking_Blubs.Count; i++)
        {
            Destroy(_Team_Ranking_Blubs[i].gameObject);
        }
        _Team_Ranking_Blubs.Clear();
    }

    /// <summary>
    /// Opens the match preview for a tournament game. The opponent is read from
    /// GameController.enemy_Team_Data, which OnClickTournementNextGame sets just before calling
    /// this. UpdateDoubleView runs first so player 2 has a stick and a position before the
    /// opponent's materials and colours are applied.
    /// </summary>
    public void OpenConfirmFromTournement()
    {
        _Tournement_Object.SetActive(false);

        UpdateDoubleView();
        _Confirm_Game_Obj.SetActive(true);

        MainMenuController.instance._Menu_Label.text = "Tournement";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.ConfirmToTournement);

        // Keeps the opponent locally so the invert button and OnClickBegin use the same team.
        _Active_Enemy_Team_Data = GameController.instance.enemy_Team_Data;

        confirm_Team_1_TXT.text = GameController.instance._Team_Data._Name;
        confirm_Team_2_TXT.text = _Active_Enemy_Team_Data._Display_Name;
        confirm_Team_2_Flag.sprite = mDataManager.instance.GetIconSprite(_Active_Enemy_Team_Data._Team_Flag_ID);

        confirm_Game_Info_TXT.text = "TOURNAMENT " + mDataManager.instance.GetTournementGameNumber();

        // The opponent's uniform IDs index the same material sets as yours. Its colours are
        // applied further down, after these materials.
        _Player_Object_2.SetHeadMaterialWithoutColor(
            mCustomizeDataManager.instance._Helmet_Sets[
                _Active_Enemy_Team_Data._Head_Uniform_ID
            ].GetMaterial());

            _Player_Object_2.SetUpperMaterialWithoutColor(
                mCustomizeDataManager.instance._Upper_Sets[
                    _Active_Enemy_Team_Data._Upper_Uniform_ID
                ].GetMaterial());
                
            _Player_Object_2.SetLowerMaterialWithoutColor(
                mCustomizeDataManager.instance._Lower_Sets[
                    _Active_Enemy_Team_Data._Lower_Uniform_ID
                ].GetMaterial());
                
            _Player_Object_2.SetStickMaterialWithoutColor(
                mCustomizeDataManager.instance._Stick_Sets[
                    _Active_Enemy_Team_Data._Stick_Uniform_ID
                ].GetMaterial());

        


        // Slots 0 to 9 follow a fixed role order: three middies, three attackers, three defenders,
        // then the goalie.
        confirm_Players_Player[0].SetData(GameController.instance._Team_Data.Middie_1);
        confirm_Players_Player[1].SetData(GameController.instance._Team_Data.Middie_2);
        confirm_Players_Player[2].SetData(GameController.instance._Team_Data.Middie_3);
        confirm_Players_Player[3].SetData(GameController.instance._Team_Data.Attacker_1);
        confirm_Players_Player[4].SetData(GameController.instance._Team_Data.Attacker_2);
        confirm_Players_Player[5].SetData(GameController.instance._Team_Data.Attacker_3);
        confirm_Players_Player[6].SetData(GameController.instance._Team_Data.Defender_1);
        confirm_Players_Player[7].SetData(GameController.instance._Team_Data.Defender_2);
        confirm_Players_Player[8].SetData(GameController.instance._Team_Data.Defender_3);
        confirm_Players_Player[9].SetData(GameController.instance._Team_Data.Goalie);



        List<mPlayerData> _Enemy = _Active_Enemy_Team_Data.GetTeamData();

        // Labels are filled only up to the size of the opponent's list. Any extra labels keep what
        // an earlier preview wrote.
        for(int i = 0; i < _Enemy.Count; i++)
        {
            confirm_Enemys_Player[i].SetData(_Enemy[i]);
        }

        confirm_Player_Rect_2.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        confirm_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        confirm_Enemy_Rating.text = "Rank #" + _Active_Enemy_Team_Data._Position.ToString();
        confirm_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(_Active_Enemy_Team_Data._Team_Flag_ID);
        confirm_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);

        _Player_Object_2.SetBaseColor(_Active_Enemy_Team_Data._Base_Uniform_Color);
        _Player_Object_2.SetPrimaryColor(_Active_Enemy_Team_Data._Primary_Uniform_Color);
        _Player_Object_2.SetSecondaryColor(_Active_Enemy_Team_Data._Secondary_Uniform_Color);
		
		//anims
		MainMenuController.instance.SetAnimationData();
    }

    /// <summary>
    /// Opens the match preview for the current league game. The opponent is the saved season team
    /// at index (current game - 1), so slot N of the season chosen at creation is game N's
    /// opponent. As in the tournament version, UpdateDoubleView runs before player 2's materials
    /// and colours are set.
    /// </summary>
    public void OpenConfirmLeagueUI()
    {
        UpdateDoubleView();
        _Confirm_Game_Obj.SetActive(true);
		
		 active_team_id = mDataManager.instance.GetCurrentSeasonGame() - 1;

        MainMenuController.instance._Menu_Label.text = "League";

        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(mMenuTransitions.instance.LeagueConfirmToContinue);


        // Reloads the season list so the opponent is the one stored for this game number.
        List<mTeamData> _Teams = mDataManager.instance.LoadSeasonData();
        _Active_Enemy_Team_Data = _Teams[active_team_id];

        confirm_Team_1_TXT.text = GameController.instance._Team_Data._Name;
        confirm_Team_2_TXT.text = _Active_Enemy_Team_Data._Display_Name;
        confirm_Team_2_Flag.sprite = mDataManager.instance.GetIconSprite(_Teams[active_team_id]._Team_Flag_ID);
        confirm_Game_Info_TXT.text = "Game " + (active_team_id+1);

        _Player_Object_2.SetHeadMaterialWithoutColor(
            mCustomizeDataManager.instance._Helmet_Sets[
                _Teams[active_team_id]._Head_Uniform_ID
            ].GetMaterial());

            _Player_Object_2.SetUpperMaterialWithoutColor(
                mCustomizeDataManager.instance._Upper_Sets[
                    _Teams[active_team_id]._Upper_Uniform_ID
                ].GetMaterial());
                
            _Player_Object_2.SetLowerMaterialWithoutColor(
                mCustomizeDataManager.instance._Lower_Sets[
                    _Teams[active_team_id]._Lower_Uniform_ID
                ].GetMaterial());
                
            _Player_Object_2.SetStickMaterialWithoutColor(
                mCustomizeDataManager.instance._Stick_Sets[
                    _Teams[active_team_id]._Stick_Uniform_ID
                ].GetMaterial());

        


        confirm_Players_Player[0].SetData(GameController.instance._Team_Data.Middie_1);
        confirm_Players_Player[1].SetData(GameController.instance._Team_Data.Middie_2);
        confirm_Players_Player[2].SetData(GameController.instance._Team_Data.Middie_3);
        confirm_Players_Player[3].SetData(GameController.instance._Team_Data.Attacker_1);
        confirm_Players_Player[4].SetData(GameController.instance._Team_Data.Attacker_2);
        confirm_Players_Player[5].SetData(GameController.instance._Team_Data.Attacker_3);
        confirm_Players_Player[6].SetData(GameController.instance._Team_Data.Defender_1);
        confirm_Players_Player[7].SetData(GameController.instance._Team_Data.Defender_2);
        confirm_Players_Player[8].SetData(GameController.instance._Team_Data.Defender_3);
        confirm_Players_Player[9].SetData(GameController.instance._Team_Data.Goalie);


        // Both lineup lists are scrolled to the top after being filled.
        confirm_Player_Rect_1.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        List<mPlayerData> _Enemy = _Active_Enemy_Team_Data.GetTeamData();

        for(int i = 0; i < _Enemy.Count; i++)
        {
            confirm_Enemys_Player[i].SetData(_Enemy[i]);
        }

        confirm_Player_Rect_2.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        confirm_Team_Rating.text = "Rank #" + GameController.instance._Team_Data._Position.ToString();
        confirm_Enemy_Rating.text = "Rank #" + _Active_Enemy_Team_Data._Position.ToString();
        confirm_Enemy_Flag.sprite = mDataManager.instance.GetIconSprite(_Teams[active_team_id]._Team_Flag_ID);
        confirm_Player_Flag.sprite = mDataManager.instance.GetIconSprite(GameController.instance._Team_Data._Team_Flag_ID);
        
        _Player_Object_2.SetBaseColor(_Active_Enemy_Team_Data._Base_Uniform_Color);
        _Player_Object_2.SetPrimaryColor(_Active_Enemy_Team_Data._Primary_Uniform_Color);
        _Player_Object_2.SetSecondaryColor(_Active_Enemy_Team_Data._Secondary_Uniform_Color);
		
		//anim
		MainMenuController.instance.SetAnimationData();
    }

    /// <summary>
    /// Toggles inverted colours on your preview model and records the state in
    /// GameController._Match_Player_Color_Invert. Turning it on replaces each channel with 1 minus
    /// itself; for example (0.2, 0.6, 1.0) becomes (0.8, 0.4, 0.0). Turning it off puts back the
    /// team's stored colours. The Color constructor used here sets alpha to 1.
    /// </summary>
    public void ClickColorInvertPlayer()
    {

        Color Retrieved_Base_Player_Color = GameController.instance._Team_Data._Base_Uniform_Color;
        Color Retrieved_Primary_Player_Color = GameController.instance._Team_Data._Primary_Uniform_Color;
        Color Retrieved_Secondary_Player_Color = GameController.instance._Team_Data._Secondary_Uniform_Color;

        // Reads the flag before flipping it, so a false flag becomes true and the colours are
        // inverted on that same click.
        if(GameController.instance._Match_Player_Color_Invert)
        {
            GameController.instance._Match_Player_Color_Invert = false;
        }
        else
        {
            GameController.instance._Match_Player_Color_Invert = true;

            Retrieved_Base_Player_Color = new Color(1 - Retrieved_Base_Player_Color.r, 1 - Retrieved_Base_Player_Color.g, 1 - Retrieved_Base_Player_Color.b);
            Retrieved_Primary_Player_Color = new Color(1 - Retrieved_Primary_Player_Color.r, 1 - Retrieved_Primary_Player_Color.g, 1 - Retrieved_Primary_Player_Color.b);
            Retrieved_Secondary_Player_Color = new Color(1 - Retrieved_Secondary_Player_Color.r, 1 - Retrieved_Secondary_Player_Color.g, 1 - Retrieved_Secondary_Player_Color.b);
        
        
        }

		_Player_Object_1.SetBaseColor(Retrieved_Base_Player_Color);
        _Player_Object_1.SetPrimaryColor(Retrieved_Primary_Player_Color);
        _Player_Object_1.SetSecondaryColor(Retrieved_Secondary_Player_Color); 

    }

    /// <summary>
    /// Same toggle for the opponent model, stored in _Match_Opponnet_Color_Invert. It reads
    /// _Active_Enemy_Team_Data, so a confirm view must have been opened first.
    /// </summary>
    public void ClickColorInvertAway()
    {
        Color Retrieved_Base_Away_Color = _Active_Enemy_Team_Data._Base_Uniform_Color;
        Color Retrieved_Primary_Away_Color = _Active_Enemy_Team_Data._Primary_Uniform_Color;
        Color Retrieved_Secondary_Away_Color = _Active_Enemy_Team_Data._Secondary_Uniform_Color;
        
        if(GameController.instance._Match_Opponnet_Color_Invert)
        {
            GameController.instance._Match_Opponnet_Color_Invert = false;
        }
        else
        {
             GameController.instance._Match_Opponnet_Color_Invert = true;

             Retrieved_Base_Away_Color = new Color(1 - Retrieved_Base_Away_Color.r, 1 - Retrieved_Base_Away_Color.g, 1 - Retrieved_Base_Away_Color.b);
             Retrieved_Primary_Away_Color = new Color(1 - Retrieved_Primary_Away_Color.r, 1 - Retrieved_Primary_Away_Color.g, 1 - Retrieved_Primary_Away_Color.b);
             Retrieved_Secondary_Away_Color = new Color(1 - Retrieved_Secondary_Away_Color.r, 1 - Retrieved_Secondary_Away_Color.g, 1 - Retrieved_Secondary_Away_Color.b);
        }

        _Player_Object_2.SetBaseColor(Retrieved_Base_Away_Color);
        _Player_Object_2.SetPrimaryColor(Retrieved_Primary_Away_Color);
        _Player_Object_2.SetSecondaryColor(Retrieved_Secondary_Away_Color);

    }

    /// <summary>
    /// Destroys the entries in both continue player lists, then hides the preview panel and both
    /// models.
    /// </summary>
    public void CloseConfirmLeagueUI()
    {
        for(int i = 0; i < _continue_Player_1_List.Count; i++)
        {
            Destroy(_continue_Player_1_List[i]);
        }

        for(int i = 0; i < _continue_Player_2_List.Count; i++)
        {
            Destroy(_continue_Player_2_List[i]);
        }

        _Confirm_Game_Obj.SetActive(false);
        _Player_Object_1.gameObject.SetActive(false);
        _Player_Object_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the previewed opponent to GameController and starts the match. For tournaments this
    /// writes back the same team OnClickTournementNextGame stored.
    /// </summary>
    public void OnClickBegin()
    {
        GameController.instance.enemy_Team_Data = _Active_Enemy_Team_Data;
        GameController.instance.StartStandardGame();
    }

    /// <summary>
    /// Sorts the team buttons with mTeamsButton.CompareTo and rebuilds their order under
    /// _Unselected_Point. All are detached first and then reparented in sorted order; since
    /// reparenting adds a child at the end, the sibling order, and so the layout order, follows the
    /// sort. Each button is given its place number i+1, and both scroll views return to the top.
    /// </summary>
    public void SortLists()
    {
        
        _Inactive_Objects.Sort((c1, c2) => c1.CompareTo(c2));

        //Undo Position
        for(int i = 0; i < _Inactive_Objects.Count; i++)
        {
            // Reparenting can change the local scale, so it is reset to 1 after each move.
            _Inactive_Objects[i].gameObject.transform.SetParent(null);
            _Inactive_Objects[i].gameObject.transform.localScale = Vector3.one;
        }
        //All Teams AND Follow Team UI/////
        for(int i = 0; i < _Inactive_Objects.Count; i++)
        {
            _Inactive_Objects[i].gameObject.transform.SetParent(_Unselected_Point.transform);
            _Inactive_Objects[i].gameObject.transform.localScale = Vector3.one;
            _Inactive_Objects[i].gameObject.transform.localPosition = new Vector3(0,0,0);
            _Inactive_Objects[i].SetRankPosition(i+1);
        }

         _Unselected_Rect_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        _Selected_Rect_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }


    /////////// TOURNEMENT STUFF ////////////////

    public void OpenTournementUI()
    {
        // Opens the tournament bracket. The tournament is generated if it is not yet. If your rank
        // puts you in the top 16 you take part: after a loss, or when game 5 (the end) is reached,
        // the remaining rounds are simulated and your placement is shown. Otherwise every round is
        // simulated at once and your rank is shown. The bracket is then drawn round by round up to
        // the reached game number.
        MainMenuController.instance._Menu_Label.text = "Tournement";
        MainMenuController.instance._Control_Button.gameObject.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        // The back button leaves the tournament view only; the tournament state stays saved.
        MainMenuController.instance._Control_Button.onClick.AddListener(() => OnClickTournementBack());

        _Tournement_Object.SetActive(true);

        if(!mDataManager.instance.isTournementGenerated())
        {
            mDataManager.instance.GenerateTournement();
        }

        int Rank = mDataManager.instance.GetPlayerRankRelativeToTeams();

        int game_Num = mDataManager.instance.GetTournementGameNumber();

        // Only ranks 1 to 16 enter the 16-team bracket.
        if(Rank <= 16)
        {
            _Tournement_PopUp.SetActive(false);

            // Either your run is over or the bracket is complete, so the result pop-up is shown.
            if(mDataManager.instance.GetPlayerLose() || game_Num == 5)
            {
                _Tournement_PopUp.SetActive(true);

                int Place = mDataManager.instance.GetTournementPlacement(mDataManager.instance.GetTournementNumber());

                // Places 1 to 3 show the coin rewards that OnClickTournementNextGame pays; the
                // amounts must be kept in step in both places.
                if(Place == 1)
                {
                    tournement_Top_Text.text = "You've completed the tournement:";
                    tournement_Place_Text.text = "1st";
                    tournement_Bellow_Text.text = "2000 Coins!";
                } 
                else if(Place == 2)
                {
                    tournement_Top_Text.text = "You've completed the tournement:";
                    tournement_Place_Text.text = "2nd";
                    tournement_Bellow_Text.text = "1000 Coins!";
                }
                else if(Place == 3)
                {
                    tournement_Top_Text.text = "You've completed the tournement:";
                    tournement_Place_Text.text = "3rd";
                    tournement_Bellow_Text.text = "500 Coins!";
                }
                else if(Place == 4)
                {
                    tournement_Top_Text.text = "You've completed the tournement:";
                    tournement_Place_Text.text = "4th";
                    tournement_Bellow_Text.text = "Place Top 3 for Rewards";
                } 

                // These are sequential ifs, not else-ifs. Each increments game_Num so the next one
                // runs too, simulating every round from the current one to the final. Example: a
                // loss in game 2 runs MakeRoundThree, MakeRoundFour and MakeWinner, leaving
                // game_Num at 5.
                if(game_Num == 1)
                {
                    MakeRoundTwo();
                    game_Num++;
                }
                if(game_Num == 2)
                {
                    MakeRoundThree();
                    game_Num++;
                }
                if(game_Num == 3)
                {
                    MakeRoundFour();
                    game_Num++;
                }
                if(game_Num == 4)
                {
                    MakeWinner();
                    game_Num++;
                }

                // Stores 5 as the game number so the control button now ends the tournament
                // instead of starting a match.
                mDataManager.instance.SetTournementGameNumber(5);
                tournement_Control_Text.text = "New Season";

            }
            else
            {
                tournement_Control_Text.text = "Start Match";
            }
        }
        else
        {
            // Not qualified: the pop-up shows your rank, and every round is simulated at once so a
            // full bracket and a winner can be shown.
            _Tournement_PopUp.SetActive(true);
            tournement_Place_Text.text = Rank.ToString();
            // The control button's listeners are removed in this branch.
            tournement_Control.onClick.RemoveAllListeners();
            tournement_Control_Text.text = "Continue";
            

             mDataManager.instance.SetTournementGameNumber(5);
            game_Num = 5;
            
            MakeRoundTwo();
            MakeRoundThree();
            MakeRoundFour();
            MakeWinner(); 
        }


        // Round 1 seeds the sixteen teams in stored order: index i plays index 15-i, so seed 1
        // meets seed 16 and seed 8 meets seed 9. The seed numbers are shown next to the names.
        List<mTeamData> Subset1 = mDataManager.instance.GetTournementTeams(1);

        SetBracketGameData(Bracket_Round1_Game1, Subset1[0]._Name, 1, Subset1[15]._Name, 16);
        SetBracketGameData(Bracket_Round1_Game2, Subset1[1]._Name, 2, Subset1[14]._Name, 15);
        SetBracketGameData(Bracket_Round1_Game3, Subset1[2]._Name, 3, Subset1[13]._Name, 14);
        SetBracketGameData(Bracket_Round1_Game4, Subset1[3]._Name, 4, Subset1[12]._Name, 13);
        SetBracketGameData(Bracket_Round1_Game5, Subset1[4]._Name, 5, Subset1[11]._Name, 12);
        SetBracketGameData(Bracket_Round1_Game6, Subset1[5]._Name, 6, Subset1[10]._Name, 11);
        SetBracketGameData(Bracket_Round1_Game7, Subset1[6]._Name, 7,  Subset1[9]._Name, 10);
        SetBracketGameData(Bracket_Round1_Game8, Subset1[7]._Name, 8,  Subset1[8]._Name, 9);


        // A round is drawn only once its teams exist, which is when the game number has passed it.
        // Later rounds are blanked with empty names.
        if(game_Num > 1)
        {
        List<mTeamData> Subset2 = mDataManager.instance.GetTournementTeams(2);

         SetBracketGameData(Bracket_Round2_Game1, Subset2[0]._Name, Subset2[1]._Name);
        SetBracketGameData(Bracket_Round2_Game2, Subset2[2]._Name, Subset2[3]._Name);
        SetBracketGameData(Bracket_Round2_Game3, Subset2[4]._Name, Subset2[5]._Name);
        SetBracketGameData(Bracket_Round2_Game4, Subset2[6]._Name, Subset2[7]._Name);
        }
        else
        {
         SetBracketGameData(Bracket_Round2_Game1, string.Empty, string.Empty);
        SetBracketGameData(Bracket_Round2_Game2, string.Empty, string.Empty);
        SetBracketGameData(Bracket_Round2_Game3, string.Empty, string.Empty);
        SetBracketGameData(Bracket_Round2_Game4, string.Empty, string.Empty);
        }
        

        if(game_Num > 2)
        {
        List<mTeamData> Subset3 = mDataManager.instance.GetTournementTeams(3);
        for(int i = 0; i < Subset3.Count; i++)
        {
            Debug.Log("TEAMS " + i + " " + Subset3[i]._Display_Name);
        }
        SetBracketGameData(Bracket_Round3_Game1, Subset3[0]._Name, Subset3[1]._Name);
        SetBracketGameData(Bracket_Round3_Game2, Subset3[2]._Name, Subset3[3]._Name);
        }
        else
        {
         SetBracketGameData(Bracket_Round3_Game1, string.Empty, string.Empty);
        SetBracketGameData(Bracket_Round3_Game2, string.Empty, string.Empty);
        }

        if(game_Num > 3)
        {
        List<mTeamData> Subset4 = mDataManager.instance.GetTournementTeams(4);
        SetBracketGameData(Bracket_Round4_Game1, Subset4[0]._Name, Subset4[1]._Name);
        }
        else
        {
        SetBracketGameData(Bracket_Round4_Game1, string.Empty, string.Empty);
        }

        if(game_Num > 4)
        {
            List<mTeamData> Subset5 = mDataManager.instance.GetTournementTeams(5);
             _Winner_Text.text = Subset5[0]._Name;
        }
        else
        {
            _Winner_Text.text = string.Empty;
        }

        Debug.Log("GAME NUMBER GO HERE " + game_Num);
    }

    /// <summary>
    /// Fills a bracket box without seed numbers; 0 is what SetBracketGameData treats as "no
    /// number".
    /// </summary>
    private void SetBracketGameData(mUITournementBurb _burb, string t1, string t2)
    {
        SetBracketGameData(_burb, t1, 0, t2, 0);
    } 

    /// <summary>
    /// Writes both names into a bracket box. A number of 0 leaves that seed label empty instead of
    /// showing "0".
    /// </summary>
    private void SetBracketGameData(mUITournementBurb _burb, string t1, int num_1,
     string t2, int num_2)
    {
        _burb._Name_1.text = t1;
        if(num_1 != 0)
        {
            _burb._Number_1.text = num_1.ToString();
        }
        else
        {
            _burb._Number_1.text = string.Empty;
        }

        _burb._Name_2.text = t2;
        if(num_2 != 0)
        {
            _burb._Number_2.text = num_2.ToString();
        }
        else
        {
            _burb._Number_2.text = string.Empty;
        }
    }

    //Round One 16 teams  9 - 16 play off
    public void MakeRoundTwo()
    {
        // Simulates round 1. Index i plays index Count-1-i, and each winner goes into round 2's
        // list in game order, so winners of adjacent games meet next. In your own game no
        // simulation runs: the winner recorded in GameController._Last_Game_Winner advances, or
        // your team if no game has been played.
        List<mTeamData> totalTeams = mDataManager.instance.GetTournementTeams(1);

        List<mTeamData> Sub2 = new List<mTeamData>();

        // Half the field, one pass per game: eight games for sixteen teams.
        int max = totalTeams.Count / 2;
        for(int i = 0; i < max; i++)
        {
            int child = totalTeams.Count-i-1;
            Debug.Log("S2 Teams: " + totalTeams[child]._Display_Name +  " " + i);

            if(totalTeams[child].isPlayerTeam || totalTeams[i].isPlayerTeam)
            {
                if(GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                Sub2.Add(GameController.instance._Team_Data);
                }
                else
                {
                    Sub2.Add(GameController.instance._Last_Game_Winner);
                }

                // Your pairing is settled by the match you actually played, so it skips the
                // simulation.
                continue;
            }
            
            int result = mConstants.PlayTwoTeamsBehindScenes(totalTeams[i], totalTeams[child]);
            
            // Only a result of 1 makes the first team win; any other value sends the second team
            // on.
            if(result == 1)
            {
                Sub2.Add(totalTeams[i]);
            }
            else
            {
                Sub2.Add(totalTeams[child]);
            }             
        }

        for(int i = 0; i < Sub2.Count; i++)
        {
            Debug.Log("ROUND 2 WINNERS: " + Sub2[i]._Display_Name);
        }

        // Saved as round 2's team list, which the bracket, OnClickTournementNextGame and
        // MakeRoundThree all read.
        mDataManager.instance.SetTournementTeams(2, Sub2);
    }

    //Round Two 8 teams play match 
    public void MakeRoundThree()
    {
        // Simulates round 2 by pairing neighbours (0 with 1, 2 with 3, and so on) from the round 2
        // list, keeping winners in order for the semi-finals. Your game uses the recorded last
        // winner as in MakeRoundTwo. The list must have an even count, since index i+1 is read for
        // every even i.
        List<mTeamData> totalTeams = mDataManager.instance.GetTournementTeams(2);

        List<mTeamData> Sub3 = new List<mTeamData>();

        int count = totalTeams.Count;
        for(int i = 0; i < count; i+=2)
        {
            int child = i + 1;
            Debug.Log("S3 Teams: " + totalTeams[child]._Display_Name + " " + i);

             if(totalTeams[child].isPlayerTeam || totalTeams[i].isPlayerTeam)
            {
                if(GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    Sub3.Add(GameController.instance._Team_Data);
                }
                else
                {
                    Sub3.Add(GameController.instance._Last_Game_Winner);
                }

                continue;
            }

            int result = mConstants.PlayTwoTeamsBehindScenes(totalTeams[i], totalTeams[i+1]);
            
            if(result == 1)
            {
                Sub3.Add(totalTeams[i]);
            }
            else
            {
                Sub3.Add(totalTeams[i+1]);
            }
        }

        for(int i = 0; i < Sub3.Count; i++)
        {
            Debug.Log("ROUND 3 WINNERS " + Sub3[i]._Display_Name);
        }

        mDataManager.instance.SetTournementTeams(3, Sub3);
    }

    //Semi Final Play Match
    public void MakeRoundFour()
    {
        // Semi-finals: the same neighbour pairing over round 3's four teams, giving the two
        // finalists for round 4.
        List<mTeamData> totalTeams = mDataManager.instance.GetTournementTeams(3);

        List<mTeamData> Sub4 = new List<mTeamData>();

        int count = totalTeams.Count;
        for(int i = 0; i < count; i+=2)
        {
            if(totalTeams[i+1].isPlayerTeam || totalTeams[i].isPlayerTeam)
            {
                if(GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    Sub4.Add(GameController.instance._Team_Data);
                }
                else
                {
                    Sub4.Add(GameController.instance._Last_Game_Winner);
                }

                continue;
            }

            int result = mConstants.PlayTwoTeamsBehindScenes(totalTeams[i], totalTeams[i+1]);
            
            if(result == 1)
            {
                Sub4.Add(totalTeams[i]);
            }
            else
            {
                Sub4.Add(totalTeams[i+1]);
            }
        }


        mDataManager.instance.SetTournementTeams(4, Sub4);
    }

    //Final Match
    public void MakeWinner()
    {
         // Final: pairs round 4's two teams and stores the single winner as round 5, which the
         // bracket shows as the champion.
         List<mTeamData> totalTeams = mDataManager.instance.GetTournementTeams(4);

        List<mTeamData> Sub5 = new List<mTeamData>();

        int count = totalTeams.Count;
        for(int i = 0; i < count; i+=2)
        {
            if(totalTeams[i+1].isPlayerTeam || totalTeams[i].isPlayerTeam)
            {
                if(GameController.instance._Last_Game_Winner == null)
                {
                    Debug.Log("No game played last, use player");
                    Sub5.Add(GameController.instance._Team_Data);
                }
                else
                {
                    Sub5.Add(GameController.instance._Last_Game_Winner);
                }

                continue;
            }

            int result = mConstants.PlayTwoTeamsBehindScenes(totalTeams[i], totalTeams[i+1]);
            
            if(result == 1)
            {
                Sub5.Add(totalTeams[i]);
            }
            else
            {
                Sub5.Add(totalTeams[i+1]);
            }
        }

        

        mDataManager.instance.SetTournementTeams(5, Sub5);
    }

    /// <summary>
    /// Leaves the tournament view and returns to the main menu without changing tournament state.
    /// </summary>
    public void OnClickTournementBack()
    {
        _Tournement_Object.SetActive(false);
        MainMenuController.instance.OpenUI();
    }

    public void CloseTournementPopUp()
    {
        _Tournement_PopUp.SetActive(false);
    }

    /// <summary>
    /// The tournament control button. Once the game number is past 4, the tournament is over:
    /// places 1 to 3 receive 2000, 1000 or 500 coins, then it ends. Otherwise your opponent is
    /// found in the current round's list and the match preview opens.
    /// </summary>
    public void OnClickTournementNextGame()
    {
        int gamenum = mDataManager.instance.GetTournementGameNumber();

        Debug.Log(gamenum);

        if(gamenum > 4)
        {
            int Place = mDataManager.instance.GetTournementPlacement(mDataManager.instance.GetTournementNumber());

            //First
            if(Place == 1){
                // Coins are saved first; AddCoinsOverTime then runs the main menu's coin display.
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 2000);
                MainMenuController.instance.AddCoinsOverTime();
            }
            //Second
            else if(Place == 2){
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 1000);
                MainMenuController.instance.AddCoinsOverTime();
            }
            //Thrid
            else if(Place == 3){
                mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + 500);
                MainMenuController.instance.AddCoinsOverTime();
            }

            EndTournement();
        }
        else
        {
            // The game number doubles as the round index, so game N reads the teams stored for
            // round N.
            List<mTeamData> Subset = mDataManager.instance.GetTournementTeams(gamenum);
        
            mTeamData Enemy = null;

            for(int i = 0; i < Subset.Count; i++)
            {
                if(Subset[i].isPlayerTeam) 
                {
                    // Round 1 uses mirrored seeding, so the opponent of index i is at Count-1-i.
                    // Example: index 3 (seed 4) faces index 12 (seed 13).
                    if(gamenum == 1)
                    {
                        Enemy = Subset[Subset.Count - i - 1];
                    }
                    else
                    {
                        // Later rounds pair neighbours: an even index faces the next entry, an odd
                        // one the previous. Example: index 2 faces 3, and index 5 faces 4.
                        if(i % 2 == 0){
                        Enemy = Subset[i + 1];
                        }
                        else
                        {
                            Enemy = Subset[i-1];
                        }
                        
                    }
                }
            }

            // Left null if your team is not in this round's list; OpenConfirmFromTournement then
            // reads this value as the opponent.
            GameController.instance.enemy_Team_Data = Enemy;
            OpenConfirmFromTournement();
        }
    }

    /// <summary>
    /// Lets mDataManager end the tournament, hides the tournament view and returns to the main
    /// menu.
    /// </summary>
    public void EndTournement()
    {
        mDataManager.instance.EndTournement();
        _Tournement_Object.SetActive(false);
        MainMenuController.instance.OpenUI();
    }
}
