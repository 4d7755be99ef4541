/// <summary>
/// The side of a player that the ball is on.
/// </summary>
public enum BallDirection { left, right }
