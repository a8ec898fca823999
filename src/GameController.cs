/*
 * Persistent controller that holds the current match mode and team data, and runs screen-fade
 * transitions between the menu scene (index 0) and the arena scene (index 1). Awake keeps one
 * instance alive across scene loads and builds the match rules object from init_Game_Type. The
 * Start* methods swap that object and call LoadGameScene, while LoadMenuScene goes back to the
 * menu. Both transitions set flags that Update polls each frame: it fades one overlay in, loads
 * the scene at full opacity, then fades a second overlay out. During play it also counts players
 * in each half, and it credits match coins once the menu is reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Match modes; Awake and the Start* methods map each value to its own mMatchInterface
	/// implementation.
	/// </summary>
	public enum GAME_TYPE{
		STANDARD,
		MULTIPLAYER,
		FAST_BREAK_MINI,
		SHOOTING_MINI,
		PASSING_MINI,
		DEFENSE_MINI,
		SCRUB,
	};

	public static GameController instance;

    /// <summary>
    /// Rules object for the current mode; replaced by Awake and by every Start* method before the
    /// arena scene loads.
    /// </summary>
    public mMatchInterface active_Interface;

	public mFormationManager _Formation_Manager;

	/// <summary>
	/// Set by EnableSideCount and cleared by DisableSideScount; while true, Update recomputes the
	/// offside counts during play.
	/// </summary>
	private bool _Count_Sides;

	private mDataManager			    _Data;

	public mTeamData				_Team_Data;
	public mTeamData				enemy_Team_Data;

	public TextAsset csvTeamData;

	public Transform _Render_Camear_Single;
	public Transform RV_FACEOFF_1;
	public Transform RV_FACEOFF_2;
	public Transform _Render_Camear_Double;
	public Transform _Render_Player_Single;
	public Transform _Render_Card_Select;

	public mColorSetManager _Color_Manager;

	public bool isMatchClockActive = true;

	/// <summary>
	/// Coins earned in the match; added to the saved total once the menu fade finishes, then zeroed
	/// so they are credited only once.
	/// </summary>
	public int                          _Coins_From_Match;
    
    /// <summary>
    /// Checked when the menu scene is reached to open the shop; reset after use.
    /// </summary>
    public bool launchShopAfterGame = false;

    /// <summary>
    /// Same role as the shop flag, but opens player management and closes the main menu; the shop
    /// flag wins if both are set.
    /// </summary>
    public bool launchTrainingAfterGame = false;

	public bool _Match_Player_Color_Invert = false;
	public bool _Match_Opponnet_Color_Invert = false;
	
	public bool                         ShowFPS = false;
	public bool                         UseCelebrations = false;

    /// <summary>
    /// LoadIntoArena or LoadIntoMenus marks which transition Update is currently driving.
    /// </summary>
    private bool  LoadIntoArena;
    private bool  LoadIntoMenus;
    /// <summary>
    /// True during the fade before the scene load; cleared once the target scene is active, which
    /// switches to the fade after the load.
    /// </summary>
    private bool  LoadingHalfwayPoint;
    /// <summary>
    /// Time.time at which the current fade phase began; each phase lasts 0.25 seconds.
    /// </summary>
    private float _Fade_Time_Stamp;
    
    private int _Visitor_Offside_Count;
    private int _Local_Offside_Count;
	
    public GAME_TYPE init_Game_Type = GAME_TYPE.STANDARD;

	public mTeamData _Last_Game_Winner;
    /// <summary>
    /// Smoothed frame time in seconds, used only for the FPS overlay.
    /// </summary>
    float deltaTime = 0f;

	/// <summary>
	/// 0 selects the local team in GetPlayerTeam; any other value selects the visitor team.
	/// </summary>
	int                         _Player_ID;

	// Use this for initialization
	void Awake()
	{
		// Keeps a single controller: a second copy created when a scene reloads destroys itself
		// before touching any state.
		if( instance != null )
		{
			Destroy( this.gameObject );
			return;
		}
		else
			instance = this;

		// Survives scene loads, so the team data, coins and transition flags persist between menu
		// and arena.
		DontDestroyOnLoad( gameObject );

		_Formation_Manager.Init();

		_Data = new mDataManager();
		// Caps rendering at 30 frames per second and stops the screen from dimming during play.
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
        // Picks the rules object for the mode set in the inspector; the Start* methods replace it
        // later.
        if (init_Game_Type == GAME_TYPE.STANDARD)
        {
            active_Interface = new mMatchStandard();
        }
        else if (init_Game_Type == GAME_TYPE.MULTIPLAYER)
        {
            active_Interface = new mMatchMultiplayer();
        }
        else if (init_Game_Type == GAME_TYPE.FAST_BREAK_MINI)
        {
            active_Interface = new mMiniGameFastBreak();
        }
        else if (init_Game_Type == GAME_TYPE.SHOOTING_MINI)
        {
            active_Interface = new mMiniGameShooting();
        }
        else if (init_Game_Type == GAME_TYPE.PASSING_MINI)
        {
            active_Interface = new mMiniGamePassing();
        }
        else if (init_Game_Type == GAME_TYPE.DEFENSE_MINI)
        {
            active_Interface = new mMiniGameDefense();
        }
        else if (init_Game_Type == GAME_TYPE.SCRUB)
        {
            active_Interface = new mMatchScrub();
        }
    }

    void Start()
	{
		//Otherwise the getter from data would call an non init instance fails at start
		mDataManager.instance.InitData();

		// Only the menu scene sets up UI here: a save with no team starts the new-team flow with
		// the main menu hidden, otherwise the menu opens directly.
		if( Application.loadedLevel == 0 )
		{
			if( !_Data.isTeamCreated() )
			{
				FreshLaunchController.instance.StartNewTeam();
				MainMenuController.instance._Main_Menu_Obj.SetActive( false );
			}
			else
                MainMenuController.instance.OpenUI();

			mSoundManager.instance.StartMenuTheme();
		}
		else
		{

		}
	}

	// Update is called once per frame
	void Update()
	{
		//F1 == break point
		if (Input.GetKeyDown(KeyCode.F1) || Input.GetKeyDown(KeyCode.JoystickButton7) )
		{
			// Debug.Break pauses the player in the editor.
			Debug.Break();
		}


		// Counts are recomputed only while enabled and while the match is in its Playing state;
		// otherwise they keep their last values.
		if( _Count_Sides && MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing )
			CalculateSideCount();
		
		// The back-quote key erases every saved PlayerPrefs key.
		if( Input.GetKeyDown(KeyCode.BackQuote) )
			PlayerPrefs.DeleteAll();

        if ( LoadIntoArena )
            LoadingIntoArena();

        if(LoadIntoMenus)
            LoadingIntoMenus();

        // Exponential moving average of the frame time, moving 10% toward each new frame: 0.033
        // followed by a 0.050 frame gives 0.0347.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

	void OnGUI()
	{
		if (ShowFPS)
		{
			int w = Screen.width, h = Screen.height;

			GUIStyle style = new GUIStyle();

			Rect rect = new Rect(w/2-50, h - 50, w, h);
			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = 24;
			style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);

			// Both figures come from the smoothed value: 0.0347 s shows as 34.7 ms and about 29
			// fps.
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(rect, text, style);
		}
	}


	public int GetPlayerID()
	{
		return _Player_ID;
	}

	public void SetPlayerID( int id )
	{
		_Player_ID = id;
	}

	public mTeam GetPlayerTeam()
	{
		if( _Player_ID == 0 )
			return GameController.instance.active_Interface.GetLocalTeam();
		else
			return GameController.instance.active_Interface.GetVisitorTeam();
	}


	/// <summary>
	/// Runs every frame while LoadIntoArena is set. Phase one fades the menu overlay in and
	/// requests scene 1 when it is opaque. Once scene 1 is loaded, phase two restarts the timer and
	/// fades the match overlay out, with the match controls hidden meanwhile.
	/// </summary>
	void LoadingIntoArena()
	{
		// The halfway flag is still set on the first frame in scene 1, so this block runs once to
		// start phase two.
		if( LoadingHalfwayPoint && ( Application.loadedLevel == 1 ) )
		{
			LoadingHalfwayPoint = false;
			_Fade_Time_Stamp = Time.time;
			mMatchUI.instance._Joysticks.SetActive( false );
			mMatchUI.instance._Playing_Container.SetActive( false );
			mMatchUI.instance._Transition_Image.gameObject.SetActive( true );
		}

		// Progress is 0 at the start of a phase and 1 after 0.25 s; at 0.1 s it is 0.4, giving
		// alpha 0.4 in phase one or 0.6 in phase two.
		float progress = (Time.time - _Fade_Time_Stamp) / 0.25f;

		if( LoadingHalfwayPoint )
		{
			Color temp = mMenuTransitions.instance._Screen_Transition.color;

			temp.a = progress;
			mMenuTransitions.instance._Screen_Transition.color = temp;
		}
		else
		{
			Color temp = mMatchUI.instance._Transition_Image.color;
			
			temp.a = 1.0f - progress;
			mMatchUI.instance._Transition_Image.color = temp;
		}

		if( progress >= 1.0f )
		{
			if( LoadingHalfwayPoint )
            {
				// Called again each frame at full opacity until scene 1 becomes the loaded level.
				Application.LoadLevel( 1 );
            }
			else
			{
				mMatchUI.instance._Transition_Image.gameObject.SetActive( false );
				LoadIntoArena = false;

				// Non-standard modes get their joysticks and playing UI back here; in STANDARD
				// they stay hidden after the fade.
				if( init_Game_Type != GAME_TYPE.STANDARD )
				{
				mMatchUI.instance._Joysticks.SetActive( true );
				mMatchUI.instance._Playing_Container.SetActive( true );
			}
		}
	}

	}

	/// <summary>
	/// Starts the arena transition; from the next frame Update sees LoadIntoArena and drives
	/// LoadingIntoArena.
	/// </summary>
	public void LoadGameScene()
	{
		mSoundManager.instance.StopSound();
		
		LoadingHalfwayPoint = LoadIntoArena = true;
		_Fade_Time_Stamp = Time.time;
		mMenuTransitions.instance._Screen_Transition.gameObject.SetActive( true );
	}

	/// <summary>
	/// Mirror of LoadingIntoArena for returning to scene 0. On arrival it opens the shop, player
	/// management or the main menu according to the flags and restarts the menu music, then fades
	/// the menu overlay out.
	/// </summary>
	void LoadingIntoMenus()
	{
		if( LoadingHalfwayPoint && ( Application.loadedLevel == 0 ) )
		{
			LoadingHalfwayPoint = false;
            _Fade_Time_Stamp = Time.time;

            if ( launchShopAfterGame )
            {
                mUIShop.instance.Open();
                launchShopAfterGame = false;
                MainMenuController.instance.OpenUI();
            }
            else if ( launchTrainingAfterGame )
            {
                mPlayerManagementUI.instance.OpenUI();
                launchTrainingAfterGame = false;
                MainMenuController.instance.CloseUI();
            }
            else
            {
                MainMenuController.instance.OpenUI();
            }

            mSoundManager.instance.StartMenuTheme();
		}

		float progress = (Time.time - _Fade_Time_Stamp) / 0.25f;
		
		if( LoadingHalfwayPoint )
		{
			Color temp = mMatchUI.instance._Transition_Image.color;
			
			temp.a = progress;
			mMatchUI.instance._Transition_Image.color = temp;
		}
		else
		{
			Color temp = mMenuTransitions.instance._Screen_Transition.color;
			
			temp.a = 1.0f - progress;
			mMenuTransitions.instance._Screen_Transition.color = temp;
		}

		if( progress >= 1.0f )
		{
			if( LoadingHalfwayPoint )
				Application.LoadLevel( 0 );
			else
			{
				mMenuTransitions.instance._Screen_Transition.gameObject.SetActive( false );
                LoadIntoMenus = false;
				
                // Moving it here instead since it was having issues when it was done withing UpdateCoins and the UI wasn't 
                // done transitioning.
				mDataManager.instance.SetCoins( mDataManager.instance.GetCoins() + _Coins_From_Match );
				MainMenuController.instance.AddCoinsOverTime();
				// Zeroing after crediting keeps a later return to the menus from adding the same
				// coins again.
				_Coins_From_Match = 0;
                
				// Team stats are cleared only after the menu is fully shown, ready for the next
				// match.
				_Team_Data._Team._Team_Stats.ResetData();
			}
		}
	}

	public void LoadMenuScene()
	{
		mSoundManager.instance.StopSound();
		// Fades are timed with Time.time, which stops advancing while timeScale is 0; restoring 1
		// lets a transition started from a paused match finish.
		Time.timeScale = 1.0f;
		
		LoadingHalfwayPoint = LoadIntoMenus = true;
		_Fade_Time_Stamp = Time.time;
		
		// Alpha starts at 0 so the match overlay fades in from transparent.
		Color temp = mMatchUI.instance._Transition_Image.color;
		
		temp.a =0.0f;
		mMatchUI.instance._Transition_Image.color = temp;
		
		mMatchUI.instance._Joysticks.SetActive( false );
		mMatchUI.instance._Playing_Container.SetActive( false );
		mMatchUI.instance._Transition_Image.gameObject.SetActive( true );

		mSoundManager.instance.EndCrowdLoop();
	}


	public void EnableSideCount()
	{
		_Count_Sides = true;
	}

	public void DisableSideScount()
	{
		_Count_Sides = false;
	}

	/// <summary>
	/// Counts players standing across the x = 0 line from their own side: local players with x
	/// below 0 and visitors with x above 0. Both counts restart from zero on each call.
	/// </summary>
	void CalculateSideCount()
	{
		_Local_Offside_Count = _Visitor_Offside_Count = 0;
		
		List<mPlayer> local = active_Interface.GetLocalTeam().player_List;
		List<mPlayer> visitor = active_Interface.GetVisitorTeam().player_List;

		for( int i = 0; i < local.Count; i++ )
			if( local[i].GetObject().transform.position.x < 0.0f )
				_Local_Offside_Count++;
		
		for( int i = 0; i < visitor.Count; i++ )
			if( visitor[i].GetObject().transform.position.x > 0.0f ) 
				_Visitor_Offside_Count++;
	}

	public int GetLocalTeamOffsides()
	{
		return _Local_Offside_Count;
	}
	
	public int GetVisitorTeamOffsides()
	{
		return _Visitor_Offside_Count;
	}

    /// <summary>
    /// Each Start* method sets active_Interface and init_Game_Type before LoadGameScene, because
    /// LoadingIntoArena reads init_Game_Type at the end of its fade.
    /// </summary>
    public void StartShootingMini()
    {
        active_Interface = new mMiniGameShooting();
        init_Game_Type = GAME_TYPE.SHOOTING_MINI;
        LoadGameScene();
    }

    public void StartDeffenseMini()
    {
        active_Interface = new mMiniGameDefense();
        init_Game_Type = GAME_TYPE.DEFENSE_MINI;
        LoadGameScene();
    }

    public void StartMultiplayerMatch()
    {
        active_Interface = new mMatchMultiplayer();
        init_Game_Type = GAME_TYPE.MULTIPLAYER;
        LoadGameScene();
    }

    public void StartPassingMini()
    {
        active_Interface = new mMiniGamePassing();
        init_Game_Type = GAME_TYPE.PASSING_MINI;
        LoadGameScene();
    }

    public void StartStandardGame()
    {
        active_Interface = new mMatchStandard();
        init_Game_Type = GAME_TYPE.STANDARD;
        LoadGameScene();
    }

    public void StartScrubMatch()
    {
		List<mTeamData> teams = mDataManager.instance._Teams_Data;
		// Random.Range with integer arguments excludes the upper bound, so this picks one of the
		// last ten teams in the list.
		instance.enemy_Team_Data = teams[Random.Range(teams.Count - 10, teams.Count)];
		
		// INVERTING COLOR DETECTION.
		float r_diff = Mathf.Abs( (instance._Team_Data._Base_Uniform_Color.r*1000) - (instance.enemy_Team_Data._Base_Uniform_Color.r*1000) );
		float g_diff = Mathf.Abs( (instance._Team_Data._Base_Uniform_Color.g*1000) - (instance.enemy_Team_Data._Base_Uniform_Color.g*1000) );
		float b_diff = Mathf.Abs( (instance._Team_Data._Base_Uniform_Color.b*1000) - (instance.enemy_Team_Data._Base_Uniform_Color.b*1000) );

		// Channels are compared on a 0–1000 scale, and a channel too close to the player's is
		// flipped to 1000 minus its value. Red flips under 400 and green and blue under 50: player
		// red 0.9 against enemy red 0.7 differ by 200, so the enemy red becomes 300, that is 0.3.
		float r_inv_v = (instance.enemy_Team_Data._Base_Uniform_Color.r*1000);
		float g_inv_v = (instance.enemy_Team_Data._Base_Uniform_Color.g*1000);
		float b_inv_v = (instance.enemy_Team_Data._Base_Uniform_Color.b*1000);
		
        if( r_diff < 400.0f )
			r_inv_v = 1000.0f - r_inv_v;
        if (g_diff < 50.0f)
            g_inv_v = 1000.0f - g_inv_v;
        if (b_diff < 50.0f)
            b_inv_v = 1000.0f - b_inv_v;

        // The three-argument Color constructor sets alpha to 1, so any original alpha of the enemy
        // colour is dropped.
        instance.enemy_Team_Data._Base_Uniform_Color = new Color( r_inv_v/1000.0f, g_inv_v/1000.0f, b_inv_v/1000.0f );

        active_Interface = new mMatchScrub();
        init_Game_Type = GAME_TYPE.SCRUB;
        LoadGameScene();
    }
}
