using UnityEngine;

//One player's AI decisions: whom it marks and where it moves
public class mAIBrain
{
    public enum Brain_State
    {
        IDLE,
        STICK_TARGET,
        HOVER_DEFENSE
    };

    private mPlayer _Player;
    private mPlayer _AI_Target;
    private float _Hover_Percent = 0.35f;
    private Brain_State _State = Brain_State.IDLE;

    //The last player this one stuck to; screens are raised against it
    public mPlayerControl _Last_Stick_Target;

    //A marker stands this far from its target, on the side of its own net
    public float _Stick_Distance = 1.5f;

    public mAIBrain(mPlayer n_Player)
    {
        _Player = n_Player;
    }

    public void TryMoveTo(Vector3 n_Position)
    {
        _Player.GetObject().movement_Manager.SetMovementGoal(n_Position);
    }

    public mPlayer GetAITarget()
    {
        return _AI_Target;
    }

    public void SetAITarget(mPlayer n_Target)
    {
        _AI_Target = n_Target;
        _Last_Stick_Target = n_Target.GetObject();
    }

    public Brain_State GetState()
    {
        return _State;
    }

    public void StickTarget(mPlayer n_Target)
    {
        _State = Brain_State.STICK_TARGET;
        _Last_Stick_Target = n_Target.GetObject();
        Vector3 target = n_Target.GetObject().transform.position;
        Vector3 to_Net = _Player._Team._AI_Manager.friendly_Net - target;
        TryMoveTo(target + new Vector3(to_Net.x, 0, to_Net.z).normalized * _Stick_Distance);
    }

    public void SetHoverPercent(float n_Percent)
    {
        _Hover_Percent = n_Percent;
    }

    //Sticks to the marked player, or hovers on the line from it to our net
    public void UseReactionBasedMovement(Brain_State n_State)
    {
        if (n_State == Brain_State.STICK_TARGET)
        {
            StickTarget(_AI_Target);
            return;
        }
        _State = n_State;
        TryMoveTo(Vector3.Lerp(_AI_Target.GetObject().transform.position, _Player._Team._AI_Manager.friendly_Net, _Hover_Percent));
    }

    public void GoToDefensivePosition()
    {
        TryMoveTo(_Player._Team._AI_Manager.GetDefensiveFormation().GetTransformPosition(_Player.GetFormationPosition(), _Player._Team.GetID()));
    }
}
