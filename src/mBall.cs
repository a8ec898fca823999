using UnityEngine;

//The ball: carried in front of its owner, picked up by the player who touches it while loose
public class mBall : MonoBehaviour
{
    public static mBall instance;

    public mPlayerControl owner;
    public mPlayerControl last_Owner;
    public PhotonView network_View;

    void Awake()
    {
        instance = this;
        network_View = GetComponent<PhotonView>();
    }

    void Update()
    {
        if (owner != null)
            transform.position = owner.transform.position + owner.transform.forward * 0.8f + Vector3.up;
    }

    void OnTriggerEnter(Collider other)
    {
        mPlayerControl player = other.GetComponent<mPlayerControl>();
        if (player != null && player.GetPlayer() != null && mBallStateManager.instance.CanBePickedUpBy(player))
            mBallStateManager.instance.MakeOwned(player);
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    public void SetOwner(mPlayerControl n_Owner)
    {
        owner = n_Owner;
        owner.stateManager.setState(mPlayerStateManager.mPlayerState.Carrying);
    }

    public void Release()
    {
        if (owner == null)
            return;
        owner.stateManager.setState(mPlayerStateManager.mPlayerState.Idle);
        last_Owner = owner;
        owner = null;
    }

    //Loose on the ground at the given spot
    public void Drop(Vector3 n_Position)
    {
        Release();
        transform.position = new Vector3(n_Position.x, 0.2f, n_Position.z);
    }

    /// <summary>
    /// A client asks the master to count its goal: the master checks that play is on, scores it
    /// for the team that does not own the net and tells the others.
    /// </summary>
    [PunRPC]
    public void TryRegisterGoal(int n_Net_Team_ID, float n_Match_Time)
    {
        if (!PhotonNetwork.isMasterClient || MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Playing)
            return;
        mBallStateManager.instance.MakeScored(n_Net_Team_ID == 0 ? 1 : 0);
        network_View.RPC("AlertClientGoal", PhotonTargets.Others, n_Net_Team_ID, MatchStateManager.instance.Match_Time);
    }

    //The master announces a goal in the net of n_Net_Team_ID at its match time
    [PunRPC]
    public void AlertClientGoal(int n_Net_Team_ID, float n_Match_Time)
    {
        MatchStateManager.instance.Match_Time = n_Match_Time;
        mBallStateManager.instance.MakeScored(n_Net_Team_ID == 0 ? 1 : 0);
    }
}
