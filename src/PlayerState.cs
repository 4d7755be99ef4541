/// <summary>
/// A player's part in the next serve.
/// </summary>
public enum PlayerState { serving, waitingForServe }
