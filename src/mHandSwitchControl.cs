using UnityEngine;

//Which hand holds the stick at the top; switching mirrors the stick across the body
public class mHandSwitchControl
{
    private mPlayerControl _Player;

    public mHandSwitchControl(mPlayerControl n_Player)
    {
        _Player = n_Player;
    }

    public void TriggerSwitchHandsToLeft()
    {
        _Player._Animator.SetBool("Left_Handed", true);
        Transform stick = _Player.GetStick().transform;
        stick.localPosition = new Vector3(-Mathf.Abs(stick.localPosition.x), stick.localPosition.y, stick.localPosition.z);
    }
}
