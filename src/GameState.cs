/// <summary>
/// Where a rally stands: a serve on its way, the ball in play, or the point over.
/// </summary>
public enum GameState { serving, ballInPlay, ballOut }
