/*
 * Goal trigger for one team's net: when the loose ball is inside it during a live match state, it
 * registers a goal for the opposing team. OnTriggerEnter clears the per-entry flag and tries at
 * once; OnTriggerStay retries while the flag is unset, and TryScoreGoal sets it. Offline the goal
 * is scored locally; online the master client scores and notifies the others, while other clients
 * send the goal to the master.
 */
using UnityEngine;
using UnityEngine.AI;

public class mScoreTrigger : MonoBehaviour
{
    /// <summary>
    /// Team that owns this net; a goal here scores for the other team, 0 giving 1 and any other
    /// value giving 0.
    /// </summary>
    public int TEAM_ID;
    private bool _Goal_Tried;

    /// <summary>
    /// Also checked while the ball rests inside the trigger, so a ball that entered while it was
    /// still carried, or outside a live state, can still score once it is loose. The goal is tried
    /// once until the ball enters again.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (mBall.instance.owner == null && !_Goal_Tried)
        {
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Start_Of_Match)
            {
                if (other.tag == "Ball")
                {
                    TryScoreGoal();
                }
            }
        }
    }

    /// <summary>
    /// Unlike OnTriggerStay this does not check _Goal_Tried, because a ball entering has just had
    /// the flag cleared.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            _Goal_Tried = false;
        }

        if (mBall.instance.owner == null)
        {
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing 
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Free 
                || MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Start_Of_Match)
            {
                if (other.tag == "Ball")
                {
                    TryScoreGoal();
                }
            }
        }
    }

    private void TryScoreGoal()
    {
        // In an online game, when the last owner's team is not this player's, this client does not
        // act on the ball and leaves it to the other side.
        if(GameController.instance.active_Interface.isOnlineGame() && mBall.instance.last_Owner != null && mBall.instance.last_Owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
        {
            // Returning here leaves _Goal_Tried false, so OnTriggerStay keeps retrying every
            // physics step while the ball stays in the net.
            return;
        }
        // Set before any outcome, so online a goal that fails the checks below is not retried
        // until the ball enters again.
        _Goal_Tried = true;
        mSoundManager.instance.PlayNetHit();
        if (!GameController.instance.active_Interface.isOnlineGame())
        {
            if (TEAM_ID == 0)
            {
                mBallStateManager.instance.MakeScored(1);
            }
            else
            {
                mBallStateManager.instance.MakeScored(0);
            }
        }
        else
        {
            if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing)
            {
                // && binds tighter than ||: a goal counts while the ball is Shooting with a
                // BAD_ANGLE event, or while Recently_Free after any state other than Shooting with
                // the last shot's event still BAD_ANGLE.
                if (mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Shooting 
                    && mBallStateManager.instance._Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.BAD_ANGLE 
                    || mBallStateManager.instance.GetState() == mBallStateManager.Ball_State.Recently_Free 
                    && mBallStateManager.instance.GetLastState() != mBallStateManager.Ball_State.Shooting 
                    && mBallStateManager.instance._Last_Shooting_Data.b_Event == mConstants.SCORE_EVENT.BAD_ANGLE)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (TEAM_ID == 0)
                        {
                            mBallStateManager.instance.MakeScored(1);
                        }
                        else
                        {
                            mBallStateManager.instance.MakeScored(0);
                        }
                        // The master has already scored locally; it sends this net's team and the
                        // current match time to every other client.
                        mBall.instance.network_View.RPC("AlertClientGoal", PhotonTargets.Others, TEAM_ID, MatchStateManager.instance.Match_Time);
                    }
                    else
                    {
                        // Non-master clients score nothing locally and send this net's team and
                        // the match time to the master client instead.
                        mBall.instance.network_View.RPC("TryRegisterGoal", PhotonTargets.MasterClient, TEAM_ID, MatchStateManager.instance.Match_Time);
                    }

                }
            }

        }
    }
}
