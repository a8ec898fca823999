// Scene 0, the menus, as the editor would have laid it out: panels, buttons with their inspector
// listeners, placeholder art, and the prefabs that the league lists copy.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MenuScene
{
    /// <summary>
    /// Roots wake in the order they are made here, so GameController, Camera, NameGenerator,
    /// Customize, Sound and IAP wake before Canvas, Preview Players and League.
    /// </summary>
    public static void Build()
    {
        BuildGameController();
        Camera();
        Root("NameGenerator").AddComponent<mRandomNameGenerator>();
        BuildUniforms();
        Sound();
        Root("IAP").AddComponent<IAPManager>();

        GameObject canvas = Root("Canvas");
        // Prefabs is inactive, so the list templates built under it are skipped by Host's live
        // searches and its output, while copies placed elsewhere can be active.
        GameObject prefabs = Child(canvas, "Prefabs", false);
        BuildMainMenu(canvas);
        BuildFreshLaunch(canvas);
        BuildShop(canvas);
        BuildTraining(canvas);
        mMenuTransitions transitions = canvas.AddComponent<mMenuTransitions>();
        transitions._Screen_Transition = Add<Image>(canvas, "Transition");
        transitions._Screen_Transition.gameObject.SetActive(false);

        GameObject preview = Root("Preview Players");
        // The preview players are built before the League root so they can be handed to it right
        // after.
        mPlayerControl player_1 = PreviewPlayer(preview, "Home Player");
        mPlayerControl player_2 = PreviewPlayer(preview, "Away Player");

        GameObject league_Root = Root("League");
        mUILeagueManager league = league_Root.AddComponent<mUILeagueManager>();
        league._Player_Object_1 = player_1;
        league._Player_Object_2 = player_2;
        // Each panel builder below fills fields on league, so league must exist before any of them
        // runs.
        BuildNewSeason(canvas, prefabs, league);
        BuildContinue(canvas, prefabs, league);
        BuildConfirm(canvas, league);
        BuildTournement(canvas, league);

        WakeScene();
    }

    static void BuildGameController()
    {
        // The formation manager sits on the same object as GameController and is handed to it
        // directly.
        GameObject go = Root("GameController");
        mFormationManager formations = go.AddComponent<mFormationManager>();
        GameController gc = go.AddComponent<GameController>();
        gc._Formation_Manager = formations;
        // teams.csv is read from DataFolder while the scene is built; File.ReadAllText throws if
        // the file is missing, which stops Build before WakeScene.
        gc.csvTeamData = new TextAsset(File.ReadAllText(Path.Combine(DataFolder, "teams.csv")));
        gc._Color_Manager = Add<mColorSetManager>(go, "Color Sets");
        gc._Render_Camear_Single = Child(go, "Render_Camera_Single").transform;
        gc._Render_Camear_Double = Child(go, "Render_Camera_Double").transform;
        gc._Render_Camear_Double.position = new Vector3(0, 1.5f, -6);
        gc._Render_Player_Single = Child(go, "Render_Player_Single").transform;
        gc._Render_Card_Select = Child(go, "Render_Card_Select").transform;
        gc.RV_FACEOFF_1 = Child(go, "RV_FACEOFF_1").transform;
        // The two faceoff points sit at x = -1 and x = 1 with yaw 90 and 270, so each faces +x and
        // -x respectively, toward the other.
        gc.RV_FACEOFF_1.position = new Vector3(-1, 0, 0);
        gc.RV_FACEOFF_1.eulerAngles = new Vector3(0, 90, 0);
        gc.RV_FACEOFF_2 = Child(go, "RV_FACEOFF_2").transform;
        gc.RV_FACEOFF_2.position = new Vector3(1, 0, 0);
        gc.RV_FACEOFF_2.eulerAngles = new Vector3(0, 270, 0);
    }

    static void BuildUniforms()
    {
        // Fills the four lists in the order Upper, Lower, Helmet, Stick with four sets each,
        // sixteen in all, named kind_index like "Helmet_2", with a material of the same name; sets
        // and kinds pair up by index, so they must stay in the same order.
        mCustomizeDataManager uniforms = Root("Customize").AddComponent<mCustomizeDataManager>();
        List<mUniformSet>[] sets = { uniforms._Upper_Sets, uniforms._Lower_Sets, uniforms._Helmet_Sets, uniforms._Stick_Sets };
        string[] kinds = { "Upper", "Lower", "Helmet", "Stick" };
        for (int k = 0; k < sets.Length; k++)
            for (int i = 0; i < 4; i++)
                sets[k].Add(new mUniformSet { _Name = kinds[k] + "_" + i, _Material = new Material(kinds[k] + "_" + i) });
    }

    static mPlayerControl PreviewPlayer(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Animator>();
        return go.AddComponent<mPlayerControl>();
    }

    static void BuildMainMenu(GameObject canvas)
    {
        MainMenuController menu = canvas.AddComponent<MainMenuController>();
        menu._Menu_Label = Label(canvas, "Menu Label");
        // Back gets no listener here and starts hidden.
        menu._Control_Button = Button(canvas, "Back", null);
        menu._Control_Button.gameObject.SetActive(false);
        menu._Test_Info = Label(canvas, "Test Info");
        GameObject panel = menu._Main_Menu_Obj = Child(canvas, "Main Menu");
        menu._Team_Name_Text = Label(panel, "Team Name");
        menu._Coins_Text = Label(panel, "Coins");
        // The League, Shop and Training buttons close the main menu before opening their panel,
        // and each reads its instance when clicked.
        Button(panel, "League", () => { MainMenuController.instance.CloseUI(); mUILeagueManager.instance.OpenUI(); });
        Button(panel, "Shop", () => { MainMenuController.instance.CloseUI(); mUIShop.instance.Open(); });
        Button(panel, "Training", () => { MainMenuController.instance.CloseUI(); mPlayerManagementUI.instance.OpenUI(); });
        // The match and mini-game buttons leave the main menu open and only call into
        // GameController.
        Button(panel, "Scrub Match", () => GameController.instance.StartScrubMatch());
        Button(panel, "Multiplayer", () => GameController.instance.StartMultiplayerMatch());
        Button(panel, "Shooting Mini Game", () => GameController.instance.StartShootingMini());
        Button(panel, "Passing Mini Game", () => GameController.instance.StartPassingMini());
        Button(panel, "Defense Mini Game", () => GameController.instance.StartDeffenseMini());
    }

    static void BuildFreshLaunch(GameObject canvas)
    {
        FreshLaunchController fresh = canvas.AddComponent<FreshLaunchController>();
        fresh._New_Team_Panel = Child(canvas, "New Team");
        Label(fresh._New_Team_Panel, "Title", "Name your team");
        // The new-team panel starts active with "My Team" as its name text; Create Team gets no
        // persistent listener here.
        fresh._Team_Name_Text = Label(fresh._New_Team_Panel, "Team Name", "My Team");
        fresh._Create_Button = Button(fresh._New_Team_Panel, "Create Team", null);
    }

    static void BuildShop(GameObject canvas)
    {
        mUIShop shop = canvas.AddComponent<mUIShop>();
        shop._Shop_Obj = Child(canvas, "Shop");
        shop._Response_Text = Label(shop._Shop_Obj, "Response");
        // Each coin-pack button passes its own IAPManager constant to BuyProductID.
        Button(shop._Shop_Obj, "Coin Pack 1", () => IAPManager.instance.BuyProductID(IAPManager.COIN_PACK_1));
        Button(shop._Shop_Obj, "Coin Pack 2", () => IAPManager.instance.BuyProductID(IAPManager.COIN_PACK_2));
        Button(shop._Shop_Obj, "Coin Pack 3", () => IAPManager.instance.BuyProductID(IAPManager.COIN_PACK_3));
        Button(shop._Shop_Obj, "Coin Pack 4", () => IAPManager.instance.BuyProductID(IAPManager.COIN_PACK_4));
        Button(shop._Shop_Obj, "Full Game", () => IAPManager.instance.BuyProductID(IAPManager.FULL_GAME));
        Button(shop._Shop_Obj, "Restore Purchases", () => IAPManager.instance.RestorePurchases());
        // Close Shop hides the shop and then reopens the main menu.
        Button(shop._Shop_Obj, "Close Shop", () => { mUIShop.instance.Close(); MainMenuController.instance.OpenUI(); });
    }

    static void BuildTraining(GameObject canvas)
    {
        mPlayerManagementUI training = canvas.AddComponent<mPlayerManagementUI>();
        training._Management_Obj = Child(canvas, "Training");
        // Ten roster rows named "Player 1" to "Player 10" are added to _Roster_Labels in that
        // order.
        for (int i = 0; i < 10; i++)
            training._Roster_Labels.Add(PlayerLabel(training._Management_Obj, "Player " + (i + 1)));
        Button(training._Management_Obj, "Close Training", () => mPlayerManagementUI.instance.CloseUI());
    }

    static mPlayerLabelUI PlayerLabel(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        mPlayerLabelUI label = go.AddComponent<mPlayerLabelUI>();
        label._Name_Text = Label(go, "Name");
        label._Position_Text = Label(go, "Position");
        return label;
    }

    /// <summary>
    /// The entry carries its own Image background and three texts but no Button; each caller adds
    /// one where it needs it.
    /// </summary>
    static mTeamsButton TeamEntry(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        mTeamsButton entry = go.AddComponent<mTeamsButton>();
        entry._Background = go.AddComponent<Image>();
        entry._Name_Text = Label(go, "Name");
        entry._Rating_Text = Label(go, "Rating");
        entry._Rank_Text = Label(go, "Rank");
        return entry;
    }

    static void BuildNewSeason(GameObject canvas, GameObject prefabs, mUILeagueManager league)
    {
        GameObject panel = league._Create_Season_Obj = Child(canvas, "New Season");
        // The intro pop-up with its OK button is built inside the New Season panel.
        league._Pop_Up = Child(panel, "League Intro");
        Label(league._Pop_Up, "Intro", "Pick twelve teams to play this season");
        Button(league._Pop_Up, "OK", () => mUILeagueManager.instance.ClosePopUp());
        league._Unselected_Rect_Scroll = Scroll(panel, "Teams").gameObject;
        league._New_Season_Scroll = league._Unselected_Rect_Scroll.GetComponent<ScrollRect>();
        // Each scroll view gets a Content child, which is the parent for the unselected and the
        // selected team lists.
        league._Unselected_Point = Child(league._Unselected_Rect_Scroll, "Content");
        league._Selected_Rect_Scroll = Scroll(panel, "Season Teams").gameObject;
        league._Selected_Point = Child(league._Selected_Rect_Scroll, "Content");
        // Twelve fixed slots get ids 1 to 12 and are wired by name to season_Team_1 to
        // season_Team_12; a name with no matching public field makes Wire throw.
        for (int i = 1; i <= 12; i++)
        {
            mTeamsButton slot = TeamEntry(league._Selected_Point, "Slot " + i);
            slot._ID = i;
            // slot is declared inside the loop body, so each lambda captures its own slot rather
            // than the last one.
            Button(slot.gameObject, "Slot " + i, () => mUILeagueManager.instance.ClickTeamActiveList(slot));
            Wire(league, "season_Team_" + i, slot);
        }
        league.new_Season_Field = Label(panel, "Season");
        league.new_Average_Season_Rating = Label(panel, "Average Rating");
        league._Active_Button_Text = Label(panel, "Active Button");
        league._Count_Text = Label(panel, "Count");
        league._Selected_Team_Name = Label(panel, "Selected Team");
        league._Selected_team_Motto = Label(panel, "Selected Motto");
        league._Selected_Team_Sprite = Add<Image>(panel, "Selected Flag");
        Button(panel, "Start Season", () => mUILeagueManager.instance.OnClickStartNewSeason());

        // The list template gets its Button on the entry itself, whereas each fixed slot's Button
        // is a child named after the slot.
        GameObject element = TeamEntry(prefabs, "Team Button").gameObject;
        element.AddComponent<Button>();
        league.List_Element_Prefab = element;
    }

    static void BuildContinue(GameObject canvas, GameObject prefabs, mUILeagueManager league)
    {
        GameObject panel = league._Current_Season_Obj = Child(canvas, "Continue Season");
        league.continue_Team_List = Child(panel, "Season Teams");
        for (int i = 1; i <= 12; i++)
            Wire(league, "continue_Team_" + i, TeamEntry(league.continue_Team_List, "Team " + i));
        league.continue_Player_Roster = Child(panel, "Roster");
        league.continue_Player_Prefab = Child(prefabs, "Roster Line");
        league.continue_Team_Scroll_Rect = Scroll(panel, "Team Scroll").gameObject;
        // Each string is both the label's object name and the league field it fills, so a label's
        // path ends in its field name, e.g. "Canvas/Continue Season/_Stats_Goals".
        string[] texts = { "continue_Season_Field", "continue_Player_WINLOSE", "continue_Enemy_WINLOSE", "continue_Current_Game", "continue_Current_Info",
            "continue_Team_Rating", "continue_Enemy_Team_Rating", "_Stats_Games_Played", "_Stats_Record", "_Stats_Streak", "_Stats_Faceoffs",
            "_Stats_Shots", "_Stats_Goals", "_Stats_Shots_On_Goal", "_Stats_Turnover", "_Stats_Groundballs", "_Stats_Saves", "_Stats_Save_Percent" };
        for (int i = 0; i < texts.Length; i++)
            Wire(league, texts[i], Label(panel, texts[i]));
        league.continue_Enemy_Flag = Add<Image>(panel, "Enemy Flag");
        league.continue_Player_Flag = Add<Image>(panel, "Player Flag");
        // Next Game closes the continue panel first and then opens the confirm panel.
        Button(panel, "Next Game", () => { mUILeagueManager.instance.CloseContinueLeagueUI(); mUILeagueManager.instance.OpenConfirmLeagueUI(); });
        Button(panel, "Team Rankings", () => mUILeagueManager.instance.OnClickTeamRankings());
        Button(panel, "New League", () => mUILeagueManager.instance.OnClickNewLeague());

        // The rankings panel starts inactive; its rows are copies of the Ranking template below.
        league._Team_Ranking_Obj = Child(canvas, "Team Rankings", false);
        league._Team_Ranking_Scroll = Scroll(league._Team_Ranking_Obj, "Scroll").gameObject;
        league._Team_Ranking_Content_Pane = Child(league._Team_Ranking_Scroll, "Content");
        Button(league._Team_Ranking_Obj, "Close Rankings", () => mUILeagueManager.instance.CloseTeamRankings());

        GameObject bulb = Child(prefabs, "Ranking");
        mTeamRankingBulb ranking = bulb.AddComponent<mTeamRankingBulb>();
        ranking._Background = bulb.AddComponent<Image>();
        ranking._Rank_Text = Label(bulb, "Rank");
        ranking._Name_Text = Label(bulb, "Name");
        ranking._Rating_Text = Label(bulb, "Rating");
        league._Team_Ranking_Prefab = bulb;
    }

    static void BuildConfirm(GameObject canvas, mUILeagueManager league)
    {
        GameObject panel = league._Confirm_Game_Obj = Child(canvas, "Confirm Game");
        league.confirm_Player_Rect_1 = Scroll(panel, "Home Roster").gameObject;
        league.confirm_Player_Roster_1 = Child(league.confirm_Player_Rect_1, "Content");
        league.confirm_Player_Rect_2 = Scroll(panel, "Away Roster").gameObject;
        league.confirm_Player_Roster_2 = Child(league.confirm_Player_Rect_2, "Content");
        // Rows "Home 1" to "Home 10" and "Away 1" to "Away 10" are appended in matching order to
        // the two player lists.
        for (int i = 0; i < 10; i++)
        {
            league.confirm_Players_Player.Add(PlayerLabel(league.confirm_Player_Roster_1, "Home " + (i + 1)));
            league.confirm_Enemys_Player.Add(PlayerLabel(league.confirm_Player_Roster_2, "Away " + (i + 1)));
        }
        league.confirm_Team_1_TXT = Label(panel, "Home Team");
        league.confirm_Team_2_TXT = Label(panel, "Away Team");
        league.confirm_Game_Info_TXT = Label(panel, "Game Info");
        league.confirm_Team_Rating = Label(panel, "Home Rank");
        league.confirm_Enemy_Rating = Label(panel, "Away Rank");
        league.confirm_Team_1_Flag = Add<Image>(panel, "Home Flag 1");
        league.confirm_Team_2_Flag = Add<Image>(panel, "Away Flag 1");
        league.confirm_Player_Flag = Add<Image>(panel, "Home Flag");
        league.confirm_Enemy_Flag = Add<Image>(panel, "Away Flag");
        league._Player_1_OBJ_Position = Child(panel, "Home Spot").transform;
        league._Player_2_OBJ_Position = Child(panel, "Away Spot").transform;
        Button(panel, "Invert Home Colors", () => mUILeagueManager.instance.ClickColorInvertPlayer());
        Button(panel, "Invert Away Colors", () => mUILeagueManager.instance.ClickColorInvertAway());
        Button(panel, "Begin", () => mUILeagueManager.instance.OnClickBegin());
    }

    static void BuildTournement(GameObject canvas, mUILeagueManager league)
    {
        GameObject panel = league._Tournement_Object = Child(canvas, "Tournament");
        league.tournement_Control = Button(panel, "Tournament Control", () => mUILeagueManager.instance.OnClickTournementNextGame());
        // The Button helper gives the button a single Text child, its Label, which is what this
        // finds.
        league.tournement_Control_Text = league.tournement_Control.GetComponentInChildren<Text>();
        // Games per round go 8, 4, 2, 1, so fifteen cells are made, named "Round r Game g" and
        // wired to Bracket_Round{r}_Game{g}; round 3, for instance, makes Game 1 and Game 2.
        int[] games = { 8, 4, 2, 1 };
        for (int round = 1; round <= 4; round++)
            for (int game = 1; game <= games[round - 1]; game++)
            {
                GameObject go = Child(panel, "Round " + round + " Game " + game);
                mUITournementBurb burb = go.AddComponent<mUITournementBurb>();
                burb._Number_1 = Label(go, "Seed 1");
                burb._Name_1 = Label(go, "Team 1");
                burb._Number_2 = Label(go, "Seed 2");
                burb._Name_2 = Label(go, "Team 2");
                Wire(league, "Bracket_Round" + round + "_Game" + game, burb);
            }
        league._Winner_Text = Label(panel, "Winner");
        // The placement pop-up holds the top, place and below texts, the reward image and its own
        // Close button.
        league._Tournement_PopUp = Child(panel, "Placement");
        league.tournement_Top_Text = Label(league._Tournement_PopUp, "Top");
        league.tournement_Place_Text = Label(league._Tournement_PopUp, "Place");
        league.tournement_Bellow_Text = Label(league._Tournement_PopUp, "Below");
        league.tournement_Reward_Image = Add<Image>(league._Tournement_PopUp, "Reward");
        Button(league._Tournement_PopUp, "Close", () => mUILeagueManager.instance.CloseTournementPopUp());
    }
}
