using UnityEngine;

//The stick; its two grips are where IK puts the hands
public class mStick : MonoBehaviour
{
    public Transform r_Hand;
    public Transform _l_Hand;

    void Awake()
    {
        r_Hand = AddGrip("R_Hand", -0.35f);
        _l_Hand = AddGrip("L_Hand", 0.25f);
    }

    private Transform AddGrip(string n_Name, float n_Along)
    {
        GameObject grip = new GameObject(n_Name);
        grip.transform.SetParent(transform, false);
        grip.transform.localPosition = new Vector3(0f, 0f, n_Along);
        return grip.transform;
    }
}
