/// <summary>
/// Whether a player is turning, kept on PlayerBehaviour for animation.
/// </summary>
public enum TurnTypeState { NotTurning, Turning }
