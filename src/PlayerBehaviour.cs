using UnityEngine;

//Who drives the player and how it travels and turns, for the animator layers
public class PlayerBehaviour : MonoBehaviour
{
    public HumanOrNPC humanOrNPC = HumanOrNPC.NPC;
    public TravelTypeState travelTypeState = TravelTypeState.Idle;
    public TurnTypeState turnTypeState = TurnTypeState.NotTurning;
}
