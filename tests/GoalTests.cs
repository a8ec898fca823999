/*
 * Checks goal scoring in three settings: offline shooting practice, an online match driven through
 * the ball's network view, and a season game that ends on the clock. Each test builds a game with
 * the Game helpers, places players and ball through the singletons, runs frames, then reads team
 * stats, state managers and screen text. Local and Visitor re-read the active interface on every
 * use, so they follow whichever match is loaded.
 */
using UnityEngine;
using Xunit;

public class GoalTests
{
    static mTeam Local { get { return GameController.instance.active_Interface.GetLocalTeam(); } }
    static mTeam Visitor { get { return GameController.instance.active_Interface.GetVisitorTeam(); } }

    [Fact]
    public void OfflineShotsScoreForTheOtherTeamOfTheNetAndCarriedBallsDoNot()
    {
        Game game = Game.WithTeam().Run("press Shooting Mini Game", "frames 45");
        // Carrying the ball to x = -22 and holding it for 10 frames must not count: only a shot
        // scores here.
        game.Carry(-22).Run("frames 10");
        Assert.Equal(0, Local._Team_Stats._Goals);

        // ScoreForPlayer shoots from x = -14 and credits Local, while the later shot into
        // Local_Net credits Visitor.
        game.ScoreForPlayer();
        Assert.Equal(1, Local._Team_Stats._Goals);
        Assert.Equal(MatchStateManager.Match_State.Goal_Scored, MatchStateManager.instance.GetState());
        Assert.Equal(mBallStateManager.Ball_State.Scored, mBallStateManager.instance.GetState());
        // Show clears Output before Host.Show, so the crowd sound must be reported by this call
        // and not by an earlier frame.
        Assert.Contains("sound Background_2: Crowd_Score", game.Show());
        // A defender of the team that conceded is also in GOAL_CELEBRATION right after the goal.
        Assert.Equal(MovementStateManager.MOVE_STATE.GOAL_CELEBRATION, Visitor.Defender_1.GetObject().movement_Manager.GetCurrentMoveState());

        // After 100 frames the match is back at Start_Of_Match and the defender at STANDARD, and
        // 30 more frames let play resume.
        game.Run("frames 100");
        Assert.Equal(MatchStateManager.Match_State.Start_Of_Match, MatchStateManager.instance.GetState());
        Assert.Equal(MovementStateManager.MOVE_STATE.STANDARD, Visitor.Defender_1.GetObject().movement_Manager.GetCurrentMoveState());
        game.Run("frames 30");

        // me is read before Carry so the same player is passed as shooter to MakeShot.
        mPlayerControl me = MatchController.instance.GetInputPlayer();
        game.Carry(14);
        // A shot from x = 14 straight at Local_Net is an own goal for Visitor, which gives the 1 -
        // 1 score text.
        mBallStateManager.instance.MakeShot(me, MatchController.instance.Local_Net);
        game.Run("frames 15");
        Assert.Equal(1, Visitor._Team_Stats._Goals);
        Assert.Equal("Hawks 1 - 1 " + Visitor._Data._Name, Game.TextOf("Score"));
    }

    [Fact]
    public void OnlineGoalsGoThroughTheMasterAndTheRpcs()
    {
        // The RPCs sent to MasterClient below change local stats, so this client acts as master.
        Game game = Game.WithTeam().Run("press Multiplayer", "frames 45");
        PhotonView view = mBall.instance.network_View;

        // The other side's shot into our net is left to its client, also while the ball lies there.
        mPlayerControl cpu = Visitor.Attacker_1.GetObject();
        // The CPU attacker shoots from x = 14 at Local_Net, and 30 frames give the ball time to
        // arrive, yet Visitor stays at 0.
        cpu.transform.position = new Vector3(14, 0, 0);
        mBallStateManager.instance.MakeOwned(cpu);
        mBallStateManager.instance.MakeShot(cpu, MatchController.instance.Local_Net);
        game.Run("frames 30");
        Assert.Equal(0, Visitor._Team_Stats._Goals);

        // A loose ball that can't score online rings the net once, not on every frame it lies there.
        mBallStateManager.instance.MakeOwned(MatchController.instance.GetInputPlayer());
        // A face-off at the visitor net leaves a loose ball there, which starts the net sound
        // after one frame.
        mBallStateManager.instance.MakeFaceOff(MatchController.instance.Visitor_Net.transform.position);
        game.Run("frames 1");
        AudioSource sfx = mSoundManager.instance._SFX_Source;
        Assert.True(sfx.isPlaying);
        // Stopping the source and running 5 more frames shows the sound is not started again while
        // the ball stays put.
        sfx.Stop();
        game.Run("frames 5");
        Assert.False(sfx.isPlaying);
        Assert.Equal(0, Local._Team_Stats._Goals);

        // The first argument picks the team: 1 adds to Local here, and 0 adds to Visitor below.
        view.RPC("TryRegisterGoal", PhotonTargets.MasterClient, 1, 100f);
        Assert.Equal(1, Local._Team_Stats._Goals);
        // Others skips this client, so nothing changes, while All reaches it, adds Visitor's goal
        // and sets Match_Time to the passed 42.
        view.RPC("AlertClientGoal", PhotonTargets.Others, 0, 42f);
        Assert.Equal(0, Visitor._Team_Stats._Goals);
        view.RPC("AlertClientGoal", PhotonTargets.All, 0, 42f);
        Assert.Equal(1, Visitor._Team_Stats._Goals);
        Assert.Equal(42f, MatchStateManager.instance.Match_Time);

        // 130 frames let the goal sequence finish before a shot by this client scores for Local
        // again.
        game.Run("frames 130").ScoreForPlayer();
        Assert.Equal(2, Local._Team_Stats._Goals);
    }

    [Fact]
    public void TheClockRunsOutRecordsTheSeasonGameAndPaysCoins()
    {
        // WithSeason leaves the continue window open, and Next Game then Begin load the season's
        // first match.
        Game game = Game.WithSeason().Run("press Next Game", "press Begin", "frames 45");
        float clock = MatchStateManager.instance.Match_Time;
        game.Run("frames 30");
        // Thirty frames take one second off the clock, so each frame counts about 1/30 s.
        Assert.Equal(clock - 1f, MatchStateManager.instance.Match_Time, 2);

        // Set before the match ends, this opens the shop after the result, and
        // launchTrainingAfterGame later opens training instead.
        GameController.instance.launchShopAfterGame = true;
        game.ScoreForPlayer().EndMatch();

        // A 1 - 0 win makes the player's team the last winner and pays 110 coins, after which
        // _Coins_From_Match is back to 0.
        Assert.Same(GameController.instance._Team_Data, GameController.instance._Last_Game_Winner);
        Assert.Equal(110, mDataManager.instance.GetCoins());
        Assert.Equal(0, GameController.instance._Coins_From_Match);
        Assert.Equal("110", Game.TextOf("Coins"));
        string screen = game.Show();
        Assert.Contains("Canvas/Shop/Close Shop", screen);
        Assert.Contains("Main Menu/Team Name", screen);

        game.Run("press Close Shop", "press League");
        screen = game.Show();
        // One win moves the continue window to Game 2 with record 1 - 0, streak 1W and one goal.
        Assert.Contains("continue_Current_Game: Game 2", screen);
        Assert.Contains("_Stats_Record: RECORD:\t1 - 0", screen);
        Assert.Contains("_Stats_Streak: STREAK:\t1W", screen);
        Assert.Contains("_Stats_Goals: GOALS:\t1", screen);

        GameController.instance.launchTrainingAfterGame = true;
        // Ending the second game without goals records a tie, and the training screen opens with
        // no main menu behind it.
        game.Run("press Next Game", "press Begin", "frames 15").EndMatch();
        screen = game.Show();
        Assert.Contains("Canvas/Training/Close Training", screen);
        Assert.DoesNotContain("Main Menu/", screen);
        Assert.Equal(1, mDataManager.instance.GetTiesCurrentSeason());
    }
}
