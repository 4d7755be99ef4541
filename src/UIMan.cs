using UnityEngine;

/// <summary>
/// The scene's panels: hides the tutorial once play starts and shows the final score at the end.
/// </summary>
public class UIMan : MonoBehaviour {

	public static UIMan instance;
	public GameObject tutorialPanel;
	public GameObject gameOverPanel;
	public string gameOverText;

	void Awake ()
	{
		instance = this;
	}

	public void HideTutorial ()
	{
		tutorialPanel.SetActive (false);
	}

	public void GameOver (int player1Score, int player2Score)
	{
		gameOverText = "Game over: " + player1Score + " - " + player2Score;
		gameOverPanel.SetActive (true);
	}
}
