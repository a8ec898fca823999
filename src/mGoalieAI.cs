using UnityEngine;

//Keeps the goalie on the arc in front of its net, between the ball and the net's centre
public class mGoalieAI
{
    private mAIManager _AI;
    public float _Arc_Radius = 2.5f;

    public mGoalieAI(mAIManager n_AI)
    {
        _AI = n_AI;
    }

    public void RunAI()
    {
        mPlayer goalie = _AI._Team.Goalie;
        if (goalie.GetObject() == mBall.instance.owner || goalie.GetObject() == MatchController.instance.GetInputPlayer())
            return;
        Vector3 net = _AI.friendly_Net;
        Vector3 dir = mBall.instance.transform.position - net;
        dir = new Vector3(dir.x, 0, dir.z);
        // The arc is on the field side only.
        if (dir.x * net.x > 0f)
            dir = new Vector3(0, 0, dir.z);
        if (dir == Vector3.zero)
            dir = new Vector3(-net.x, 0, 0);
        goalie.GetBrain().TryMoveTo(new Vector3(net.x, 0, net.z) + dir.normalized * _Arc_Radius);
    }
}
