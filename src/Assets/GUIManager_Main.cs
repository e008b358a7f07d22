/*
 * Runs the game's immediate-mode screen flow as a state machine held in mainstate. Each Update
 * first runs the base GUI update, then draws exactly one screen for the current state. While
 * mainstate is GAME, the screen to draw (HUD, pause or game over) is picked from LevelManager's
 * levelstate rather than from mainstate. Button presses move between menu, settings, tutorial,
 * game and score screens. They also call LevelManager, Preferences and MasterCenter_IOS to start,
 * pause and resume play, save settings and open store or leaderboard pages.
 */
using UnityEngine;

public class GUIManager_Main : GUIManager
{
    public enum MainStates { MENU, GAME, SETTINGS, TUTORIAL, GAMEOVER, SCORE };
    private static GUIManager_Main instance;
    public MainStates mainstate;
    /// <summary>
    /// Not read or written by anything in this class.
    /// </summary>
    private MainStates laststate;

    #region UI_Element_inspector

    public UIAutoBox MainMenu_Background;
    public UIAutoBox MainMenu_Title;
    public UIAutoButton MainMenu_Start;
    public UIAutoButton MainMenu_More;
    public UIAutoButton MainMenu_GameCenter;
    public UIAutoButton MainMenu_Settings;

    public UIAutoBox Settings_Background;
    public UIAutoBox Settings_Title;
    public UIAutoToggle Settings_Music;
    public UIAutoButton Settings_RateApp;
    public UIAutoButton Settings_Tutorial;
    public UIAutoButton Settings_Back;
    public UIAutoBox Tutorial_Title;
    public UIAutoBox Tutorial_Phone;
    public UIAutoBox Tutorial_PhoneBG;
    public UIAutoButton Tutorial_Back;

    public UIAutoBox Pause_Background;
    public UIAutoBox Pause_Title;
    public UIAutoButton Pause_Menu;
    public UIAutoButton Pause_Play;
    public UIAutoButton Pause_More;

    public UIAutoBox Game_Score;
    public UIAutoText Game_TXScore;
    public UIAutoButton Game_PauseButton;


    public UIAutoBox GameOver_Background;
    public UIAutoBox GameOver_Title;
    public UIAutoButton GameOver_toScore;
    public UIAutoText GameOver_YouScoreTX;

    public UIAutoBox Score_Background;
    public UIAutoBox Score_Title;
    public UIAutoButton Score_toMenu;

    public UIAutoText Score_Score1;
    public UIAutoText Score_Score2;
    public UIAutoText Score_Score3;

    #endregion

    private bool b_play = false;
    private bool b_settings = false;
    private bool b_more = false;

    public static GUIManager_Main Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        // Keeps the device screen from dimming while the game is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	public override void Start () {
        base.Start();
        // Asks for an ad once, after the base GUI setup has run.
        MasterCenter_IOS.Instance.ShowAd();
	}
	
	// Update is called once per frame
	public override void Update () {
        //GUIbase function!
        base.Update();
        //----------------------------------------------------

        if (mainstate == MainStates.MENU)
        {
            GMENU();
        }
        else if (mainstate == MainStates.SETTINGS)
        {
            GSETTINGS();
        }
        else if (mainstate == MainStates.TUTORIAL)
        {
            GTUTORIAL();
        }
        else if (mainstate == MainStates.GAME)
        {
            // There is no mainstate branch for GAMEOVER; the game-over screen is reached only
            // through this check while mainstate is still GAME.
            if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
                GGAME_GAME();
            else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.PAUSE)
                GGAME_PAUSE();
            else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
                GGAMEOVER();
        }
        else if (mainstate == MainStates.SCORE)
        {
            GSCORE();
        }
	}

    //
    //########################################################################################## STATES GUI
    //

    private void GMENU()
    {
        SoundManager.Instance.PlayMenu();//PLAYMENU
        MainMenu_Background.Draw();
        MainMenu_Title.Draw();
        // All three buttons are drawn every frame before any of them is acted on, so each one
        // stays visible whatever was pressed.
        b_play = MainMenu_Start.Draw();
        b_settings = MainMenu_Settings.Draw();
        b_more = MainMenu_More.Draw();
        // A state change happens only when exactly one of the three buttons reports true, so
        // simultaneous presses are ignored.
        if (b_play && !b_settings && !b_more)
        {
            mainstate = MainStates.GAME;
            // Reload runs before StartGame so the new run starts from a fresh level.
            LevelManager.Instance.Reload();
            LevelManager.Instance.StartGame();
        }
        if (!b_play && !b_settings && b_more)
        {
            MasterCenter_IOS.Instance.MoreGamesPage();
        }
        if (MainMenu_GameCenter.Draw())
        {
            MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard();
        }
        if (!b_play && b_settings && !b_more)
        {
            mainstate = MainStates.SETTINGS;
        }
    }
    private void GTUTORIAL()
    {
        SoundManager.Instance.PlayMenu();//PLAYMENU
        MainMenu_Background.Draw();
        Tutorial_Title.Draw();
        Tutorial_Phone.Draw();
        Tutorial_PhoneBG.Draw();
        if (Tutorial_Back.Draw())
        {
            mainstate = MainStates.SETTINGS;
        }
    }

    private void GGAMEOVER()
    {
        SoundManager.Instance.PlayMenu();//PLAYMENU
        GameOver_Background.Draw();
        GameOver_Title.Draw();
        // Draws whatever text is currently held by GameOver_YouScoreTX; nothing in this class sets
        // that text.
        GameOver_YouScoreTX.DrawText();
        if (GameOver_toScore.Draw())
        {
            mainstate = MainStates.SCORE;
        }
    }

    private void GSCORE()
    {
        SoundManager.Instance.PlayMenu();//PLAYMENU
        Score_Background.Draw();
        Score_Title.Draw();
        Score_Score1.DrawText();
        Score_Score2.DrawText();
        Score_Score3.DrawText();
        if (Score_toMenu.Draw())
        {
            mainstate = MainStates.MENU;
        }
    }

    private void GGAME_GAME()//PLAYLEVEL -GAME
    {
        SoundManager.Instance.PlayLevel();
        Game_Score.Draw();
        // The HUD score is the level's coin_count, re-read each frame.
        Game_TXScore.Text = LevelManager.Instance.coin_count.ToString();
        Game_TXScore.DrawText();
        if(Game_PauseButton.Draw())
        {
            LevelManager.Instance.Pause();
        }
    }

    private void GGAME_PAUSE()
    {
        SoundManager.Instance.PlayMenu();//PLAYMENU
        Pause_Background.Draw();
        Pause_Title.Draw();
        if (Pause_Menu.Draw())
        {
            // Resets Time.timeScale to 1 before leaving the pause screen for the menu, because
            // this path does not go through LevelManager.Resume.
            Time.timeScale = 1;
            mainstate = MainStates.MENU;
        }
        if(Pause_More.Draw())
        {
            MasterCenter_IOS.Instance.MoreGamesPage();
        }
        if (Pause_Play.Draw())
        {
            LevelManager.Instance.Resume();
        }
    }

    private void GSETTINGS()
    {
        SoundManager.Instance.PlayMenu();
        Settings_Background.Draw();
        Settings_Title.Draw();
        // Settings are saved whenever the user leaves this screen with Back, in addition to the
        // save done right after a toggle.
        if (Settings_Back.Draw())
        {
            Preferences.Instance.SaveConfigs();
            mainstate = MainStates.MENU;
        }
        if ( Settings_RateApp.Draw() )
        {
            MasterCenter_IOS.Instance.RateIt();
        }
        if (Settings_Tutorial.Draw())
        {
            mainstate = MainStates.TUTORIAL;
        }
        // The toggle draws straight into Preferences.Instance.musicEnabled by reference, and the
        // settings are saved in the frame where Draw returns true.
        if(Settings_Music.Draw(ref Preferences.Instance.musicEnabled))
        {
            Preferences.Instance.SaveConfigs();
        }
    }
}
