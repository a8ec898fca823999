using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour {
    
	protected Animator animator;
    
	public bool ikActive = false;
	public Transform lookObj = null;
    
    public mPlayerControl _Control;
    
    void Start ()
    {
        animator = GetComponent<Animator>();
        _Control = GetComponent<mPlayerControl>();
    }
    
    //a callback for calculating IK
    void OnAnimatorIK()
    {
        // OnAnimatorIK runs only when the Animator layer has IK Pass enabled.
        if(animator) {

            //if the IK is active, set the position and rotation directly to the goal. 
			if(ikActive) 
            {
				// Set the look target position, if one has been assigned
				if(lookObj != null) 
                {
					animator.SetLookAtWeight(1.0f);
					animator.SetLookAtPosition(lookObj.position);
				}

				// Set the right hand target position and rotation, if one has been assigned
				if( _Control.GetStick() != null && _Control.GetStick().r_Hand != null) 
                {
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1.0f);
					animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1.0f);  
					animator.SetIKPosition(AvatarIKGoal.RightHand, _Control.GetStick().r_Hand.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand, _Control.GetStick().r_Hand.rotation);
				}	

				// Set the left hand target position and rotation, if one has been assigned
				if( _Control.GetStick() != null && _Control.GetStick()._l_Hand != null) 
                {
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,1.0f);
					animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,1.0f);  
					animator.SetIKPosition(AvatarIKGoal.LeftHand, _Control.GetStick()._l_Hand.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand, _Control.GetStick()._l_Hand.rotation);
				}        
			}

            //if the IK is not active, set the position and rotation of the hand and head back to the original position
			else
			{          
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0f);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0f); 
				animator.SetLookAtWeight(0);
            }
        }
    }
}
