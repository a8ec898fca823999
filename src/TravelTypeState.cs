/// <summary>
/// How a player travels for the animator: standing or forwards.
/// </summary>
public enum TravelTypeState { Idle, Forwards }
