/*
 * xUnit tests that drive the game through the Game helper with scripted commands (button presses,
 * frame counts, joystick axes) and then read the controllers' singletons to check the arena. Each
 * test starts from Game.WithSeason or Game.WithTeam and chains Run and Carry calls, so the
 * commands run in the order the match plays out. The checks cover the face-off setup, which mode
 * each menu button opens, how the enemy team is picked and coloured, the input player's movement,
 * pass and shot, and how the CPU side and the player's own side defend.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    static List<mPlayer> Players(mTeam team) { return team.player_List; }
    /// <summary>
    /// This is a getter, so it reads the active interface again on each use and follows whichever
    /// mode the test has opened.
    /// </summary>
    static mTeam Cpu { get { return GameController.instance.active_Interface.GetVisitorTeam(); } }

    [Fact]
    public void StandardMatchOpensWithTwentyPlayersOnTheirSpotsAndTheHudHidden()
    {
        // Next Game and then Begin open the standard match, and 15 frames pass before anything is
        // checked.
        Game game = Game.WithSeason().Run("press Next Game", "press Begin", "frames 15");

        Assert.Equal(1, Application.loadedLevel);
        mMatchInterface match = GameController.instance.active_Interface;
        List<mPlayer> all = match.GetLocalTeam().player_List.Concat(match.GetVisitorTeam().player_List).ToList();
        // The two rosters together must hold exactly 20 players.
        Assert.Equal(20, all.Count);
        // A separate Face_Off formation is built only to compute the expected spots, and passing
        // each player's team ID gives each side its own spot for the same formation position.
        mFormation face_Off = new mFormation(mFormationManager.instance.GetFormation("Face_Off"), null);
        // The input player is left out, and every other player must stand within 1.5 units of its
        // face-off spot.
        Assert.All(all.Where(p => p.GetObject() != MatchController.instance.GetInputPlayer()), p =>
            Assert.True(Vector3.Distance(face_Off.GetTransformPosition(p.GetFormationPosition(), p._Team.GetID()), p.GetObject().transform.position) < 1.5f));
        // Assert.Same requires the very same object, not an equal copy of the team data.
        Assert.Same(GameController.instance._Team_Data, match.GetLocalTeam()._Data);
        Assert.Equal("Bayview Otters", match.GetVisitorTeam()._Data._Display_Name);
        // The joystick HUD stays hidden in the standard match, while the next test expects it
        // shown in every other mode.
        Assert.False(mMatchUI.instance._Joysticks.activeSelf);
        Assert.Contains("sound Background_1: Crowd_Loop", game.Show());
    }

    [Theory]
    [InlineData("Shooting Mini Game", typeof(mMiniGameShooting))]
    [InlineData("Passing Mini Game", typeof(mMiniGamePassing))]
    [InlineData("Defense Mini Game", typeof(mMiniGameDefense))]
    [InlineData("Multiplayer", typeof(mMatchMultiplayer))]
    public void OtherModesFadeIntoTheArenaWithTheHud(string button, System.Type mode)
    {
        // These buttons open their mode directly, with no Begin press, and 25 frames pass before
        // the checks.
        Game game = Game.WithTeam().Run("press " + button, "frames 25");
        Assert.Equal(1, Application.loadedLevel);
        Assert.IsType(mode, GameController.instance.active_Interface);
        // Only Multiplayer may report an online game, and each mini game must report false.
        Assert.Equal(mode == typeof(mMatchMultiplayer), GameController.instance.active_Interface.isOnlineGame());
        Assert.True(mMatchUI.instance._Joysticks.activeSelf && mMatchUI.instance._Playing_Container.activeSelf);
        // Every one of these modes must have chosen an enemy team.
        Assert.NotNull(GameController.instance.enemy_Team_Data);
    }

    [Fact]
    public void ScrubPicksFromTheLastTenAndInvertsCloseColours()
    {
        Game game = Game.WithTeam();
        // Every team is given this one colour, so the enemy's colour is as close to the player's
        // as it can be.
        Color shared = new Color(0.2f, 0.5f, 0.9f);
        GameController.instance._Team_Data._Base_Uniform_Color = shared;
        mDataManager.instance._Teams_Data.ForEach(t => t._Base_Uniform_Color = shared);

        game.Run("press Scrub Match", "frames 15");

        mTeamData enemy = GameController.instance.enemy_Team_Data;
        // The enemy must be one of the entries after the first 14 in the team data list.
        Assert.Contains(enemy, mDataManager.instance._Teams_Data.Skip(14));
        // The inversion is one minus each channel, so (0.2, 0.5, 0.9) becomes (0.8, 0.5, 0.1),
        // checked to 3 decimals.
        Assert.Equal(0.8f, enemy._Base_Uniform_Color.r, 3);
        Assert.Equal(0.5f, enemy._Base_Uniform_Color.g, 3);
        Assert.Equal(0.1f, enemy._Base_Uniform_Color.b, 3);
        // The inverted colour must reach the CPU goalie in the match, not only the team data.
        Assert.Equal(enemy._Base_Uniform_Color, Cpu.Goalie.GetObject()._Base_Color);
    }

    [Fact]
    public void JoystickMovesTheInputPlayerWhoPicksUpPassesAndShoots()
    {
        Game game = Game.WithTeam().Run("press Shooting Mini Game", "frames 45");
        mPlayerControl me = MatchController.instance.GetInputPlayer();
        Assert.Same(me, mBall.instance.owner);
        // The ball came from the face-off, and that face-off win is counted exactly once.
        Assert.Equal(1, me.GetPlayer()._Team._Team_Stats._Face_Off_Wins);
        Assert.Equal(HumanOrNPC.Human, me.GetComponent<PlayerBehaviour>().humanOrNPC);

        float start = me.transform.position.x;
        // Holding x at -1 for 20 frames must carry the player more than 3 units toward negative x.
        game.Run("axis -1 0", "frames 20");
        Assert.True(start - me.transform.position.x > 3f);
        Assert.True(me._Animator.GetFloat("Velocity") > 0f);
        Assert.Equal(TravelTypeState.Forwards, me.GetComponent<PlayerBehaviour>().travelTypeState);
        // The right-hand IK goal must sit exactly at the stick's r_Hand.
        Assert.Equal(me.GetStick().r_Hand.position, me._Animator.GetIKPosition(AvatarIKGoal.RightHand));

        // The axis goes back to zero so the player stands still before the carry and the pass.
        game.Run("axis 0 0").Carry(8, -12).Run("press Pass");
        Assert.Equal(mBallStateManager.Ball_State.Passing, mBallStateManager.instance.GetState());
        mPlayerControl target = mBallStateManager.instance.GetPassTarget();
        // The target is chosen and marked at the moment of the press, before the ball has moved.
        Assert.Equal(mPlayerStateManager.mPlayerState.Passing_Target, target.stateManager.getState());
        game.Run("frames 30");
        Assert.Same(target, mBall.instance.owner);
        // Input control follows the ball to the receiver.
        Assert.Same(target, MatchController.instance.GetInputPlayer());

        game.Run("press Shoot");
        Assert.Equal(mBallStateManager.Ball_State.Shooting, mBallStateManager.instance.GetState());
        // The outcome is already SAVED right after the press, with no frames run, so the save is
        // decided when the shot is taken.
        Assert.Equal(mConstants.SCORE_EVENT.SAVED, mBallStateManager.instance._Last_Shooting_Data.b_Event);
        game.Run("frames 40");
        // Within 40 frames the goalie may already have released the ball, so being its last owner
        // also passes.
        Assert.True(mBall.instance.owner == Cpu.Goalie.GetObject() || mBall.instance.last_Owner == Cpu.Goalie.GetObject());
        Assert.Equal(1, Cpu._Team_Stats._Saves);
    }

    [Fact]
    public void CpuDefenceSwitchesFromFastBreakToEndFieldAndMarksTheCarrier()
    {
        Game game = Game.WithTeam().Run("press Shooting Mini Game", "frames 45");
        game.Carry(5);
        // After Carry(5) the CPU must be defending the end field, and after Carry(-5) it must
        // switch to a yellow threat with hovering defenders.
        Assert.Equal(MovementStateManager.MOVE_STATE.FOCUSED_ENDFILED, Cpu.Defender_3.GetObject().movement_Manager.GetCurrentMoveState());
        Assert.Equal(mAIBrain.Brain_State.STICK_TARGET, Cpu.Midfielder_2.GetBrain().GetState());

        game.Carry(-5);
        Assert.Equal(mAIManager.THREAT_LEVEL.YELLOW, Cpu._AI_Manager._Last_Threat);
        Assert.Equal(mAIBrain.Brain_State.HOVER_DEFENSE, Cpu.Defender_2.GetBrain().GetState());
        Assert.Equal(mAIBrain.Brain_State.HOVER_DEFENSE, Cpu.Midfielder_2.GetBrain().GetState());

        // Running at the net: the threat turns red, a defender sticks to the carrier and screens.
        mPlayerControl me = MatchController.instance.GetInputPlayer();
        // The flags gather over the frames because sticking and screening may happen on different
        // frames and need not last to the end.
        bool stuck = false, screened = false;
        game.Run("axis -1 0");
        // The loop stops as soon as the input player loses the ball, or after at most 40 frames.
        for (int f = 0; f < 40 && mBall.instance.owner == me; f++)
        {
            game.Run("frames 1");
            stuck |= Cpu.player_List.Exists(p => p.GetBrain().GetState() == mAIBrain.Brain_State.STICK_TARGET && p.GetBrain()._Last_Stick_Target == me);
            screened |= Cpu.player_List.Exists(p => p.GetObject().isBlocking);
        }
        Assert.Equal(mAIManager.THREAT_LEVEL.RED, Cpu._AI_Manager._Last_Threat);
        Assert.True(stuck && screened);
        Assert.True(Vector3.Distance(Cpu.Goalie.GetObject().transform.position, MatchController.instance.Visitor_Net.transform.position) < 3f);

        // Offsides are counted by the sign of x, with local players below 0 and visitors above 0,
        // and GameController's counts must match.
        int local_Offside = GameController.instance.active_Interface.GetLocalTeam().player_List.Count(p => p.GetObject().transform.position.x < 0);
        int visitor_Offside = Cpu.player_List.Count(p => p.GetObject().transform.position.x > 0);
        Assert.Equal(local_Offside, GameController.instance.GetLocalTeamOffsides());
        Assert.Equal(visitor_Offside, GameController.instance.GetVisitorTeamOffsides());
    }

    [Fact]
    public void PlayersTeamDefendsItsNetWhileTheInputPlayerKeepsToTheJoystick()
    {
        Game game = Game.WithTeam().Run("press Scrub Match", "frames 45");
        mTeam mine = GameController.instance.GetPlayerTeam();
        mPlayerControl me = MatchController.instance.GetInputPlayer();
        Vector3 start = me.transform.position;
        mPlayerControl carrier = Cpu.Midfielder_2.GetObject();
        // MakeOwned hands the ball straight to a CPU midfielder, so the test starts from a CPU
        // attack.
        mBallStateManager.instance.MakeOwned(carrier);
        mPlayer[] backs = { mine.Defender_1, mine.Defender_2, mine.Defender_3 };
        List<MovementStateManager.MOVE_STATE[]> moves = new List<MovementStateManager.MOVE_STATE[]>();
        // One row of the three backs' move states is recorded each frame, until the carrier loses
        // the ball or 90 frames have run.
        for (int f = 0; f < 90 && mBall.instance.owner == carrier; f++)
        {
            game.Run("frames 1");
            moves.Add(backs.Select(p => p.GetObject().movement_Manager.GetCurrentMoveState()).ToArray());
        }
        // A defender near its spot settles into one movement instead of switching back the next frame.
        for (int f = 2; f < moves.Count; f++)
            for (int d = 0; d < 3; d++)
                Assert.False(moves[f][d] != moves[f - 1][d] && moves[f][d] == moves[f - 2][d]);

        mFormation face_Off = new mFormation(mFormationManager.instance.GetFormation("Face_Off"), null);
        Assert.All(new[] { mine.Defender_1, mine.Defender_2, mine.Defender_3, mine.Goalie }, p =>
        {
            Vector3 spot = face_Off.GetTransformPosition(p.GetFormationPosition(), 0);
            Vector3 now = p.GetObject().transform.position;
            // Each back and the goalie must have left its spot by more than 0.5 units and stand
            // nearer the carrier than that spot is.
            Assert.True(Vector3.Distance(now, spot) > 0.5f && Vector3.Distance(now, carrier.transform.position) < Vector3.Distance(spot, carrier.transform.position));
        });
        // Assert.Equal calls the stub's Vector3.Equals, which has a small tolerance, so the input
        // player must not have moved while it got no joystick input.
        Assert.Equal(start, me.transform.position);
    }

    [Fact]
    public void AiLeavesTheInputGoalieToClearTheBallItself()
    {
        Game game = Game.WithTeam().Run("press Scrub Match", "frames 45");
        mPlayerControl goalie = GameController.instance.GetPlayerTeam().Goalie.GetObject();
        mBallStateManager.instance.MakeOwned(goalie);
        game.Run("frames 30");
        Assert.Same(goalie, MatchController.instance.GetInputPlayer());
        // After 30 frames with the ball, the goalie is still the input player and still holds the
        // ball, so nothing took it away.
        Assert.Same(goalie, mBall.instance.owner);
    }
}
