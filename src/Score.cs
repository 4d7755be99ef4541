using UnityEngine;

/// <summary>
/// The points of the human (player 1) and the CPU (player 2).
/// </summary>
public class Score : MonoBehaviour {

	public int player1Score;
	public int player2Score;
}
