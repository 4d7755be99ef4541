/*
 * Scene-wide match controller that the ball and triggers reach through the static instance. Start
 * places both players and freezes the hidden ball until StartGameFromButton runs the first serve,
 * which is always from the player. Each point then arrives through FoulGround or WinGround. Either
 * one switches gameState to ballOut, updates the score and checks the two-point-margin win rule.
 * Unless the game is over, it starts ServeInGame, which re-runs the serve sequence for the chosen
 * server.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public GameState gameState;
	public PlayerMove player;
	public PlayerMove ai;
	/// <summary>
	/// Set by the first Awake to run; any later GameManager destroys its own GameObject and leaves
	/// this reference unchanged.
	/// </summary>
	public static GameManager instance;
	public BallOb ball;
	public Score score;
	public bool ballGoingOutOfPlay;
	public PlayerMove playerReceiver;

	private ScreenFader screenFader;

	/// <summary>
	/// Target score, raised by one whenever a side reaches it with a lead under two, so a game
	/// needs a two-point margin.
	/// </summary>
	public int scoreToWinGame=3;

	// Use this for initialization
	void Awake () 
	{
        DOTween.Init();
        if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);
		ball = GameObject.Find ("Ball").GetComponent<BallOb> ();

		screenFader = GetComponent<ScreenFader>();
		SetUpAIAndCountries ();

     
        Debug.Log("Diffculty"+XPSettings.difficulty);
	}

	void SetUpAIAndCountries()
	{
		

	}

	public void StartGameFromButton()
	{
		StartCoroutine (ServeStartGame ());
		UIMan.instance.HideTutorial ();
	}

	// Use this for initialization
	IEnumerator Start () 
	{
        player.SetPlayerState(PlayerState.serving);
        ai.SetPlayerState(PlayerState.waitingForServe);

        player.MoveToServePosition ();
        ai.MoveToServePosition ();

		yield return new WaitForSeconds (1);
		ball.HideBall (true);
		ball.GetComponent<Rigidbody> ().isKinematic = true;
		XPBannerAds.Instance.RequestAdmobInter ();
		XPBannerAds.Instance.AdmobShowBannerAd (true);
		yield return new WaitForSeconds (20);
		XPBannerAds.Instance.AdmobShowBannerAd (false);
	}

	IEnumerator ServeStartGame()
	{
		// Starts the screen fade, and the two-second wait lets it play before the players move.
		screenFader.sceneStarting = true;
		yield return new WaitForSeconds (2);

		ballGoingOutOfPlay = false;

		player.SetPlayerState (PlayerState.serving);
		ai.SetPlayerState (PlayerState.waitingForServe);

		SetGameState (GameState.serving);

		player.isServer = true;
		ai.isServer = false;

		player.MoveToServePosition();
        ai.MoveToServePosition ();


        yield return new WaitForSeconds(1);
        ball.MoveToPositionForServe(player.servingPointForBall);

        yield return new WaitForSeconds(1);

        ball.HideBall(false);
        

        // Kinematic must be off before the serve launch, otherwise physics would not move the
        // ball.
        ball.GetComponent<Rigidbody>().isKinematic = false;

        player.propPad.FireBallServe(ball.gameObject, 1);

        player.animationHelper.HitBall();

		// Records who must return the serve, here always the AI, because the player served.
		playerReceiver = ai;
	}

	IEnumerator ServeInGame(PlayerMove playerToServe)
	{
		// Clears the pending power press; the smash meter is reset only when the AI serves.
		player.powerGuage.buttonPressed = false;

        if (playerToServe!=player)
        {
            player.smashMeter.ResetSlider();
        }

		ballGoingOutOfPlay = false;

		yield return new WaitForSeconds (1);

		ball.HideBall (true);
		// Hidden and kinematic, so the ball stays still while the players walk to their serve
		// positions over the next three seconds.
		ball.GetComponent<Rigidbody> ().isKinematic = true;

		PlayerMove server;
		PlayerMove receiver;

		if (playerToServe == player)
		{
			server = player;
			receiver = ai;
		}
		else
		{
			server = ai;
			receiver = player;
		}

		server.SetPlayerState (PlayerState.serving);
		receiver.SetPlayerState (PlayerState.waitingForServe);

		server.isServer = true;
		receiver.isServer = false;


		SetGameState (GameState.serving);

		server.MoveToServePosition();
        receiver.MoveToServePosition();

		playerReceiver = receiver;



		yield return new WaitForSeconds (3);

        ball.MoveToPositionForServe(server.servingPointForBall);

        yield return new WaitForSeconds(1);

        ball.GetComponent<Rigidbody>().isKinematic = false;

        server.propPad.FireBallServe(ball.gameObject, 1);

        server.animationHelper.HitBall();

        ball.HideBall(false);


	}

	void Update()
	{
		CanPressFireButton ();
	}

	public bool CanPressFireButton()
	{
		// True only while the AI made the last hit and the player is less than 6 units from the
		// ball.
		if (ball.owner == ai && player.distanceToBall < 6)
			return true;
		else
			return false;
	}

	public void FoulGround (PlayerMove playerWhoFouled)
	{
		// Only the first result of a rally counts: the switch to ballOut makes later Ground, Net
		// or Out reports return here.
		if (gameState != GameState.ballInPlay)
			return;

		gameState = GameState.ballOut;

		ShowPointsScoredNotification ("OUT!");

		PlayerMove otherPlayer;

		// A foul gives the point to the other side, and that side serves next.
		if (playerWhoFouled.CompareTag ("PlayerTeam"))
		{
			score.player2Score++;
			otherPlayer = ai;

		}
		else
		{
			score.player1Score++;
			otherPlayer = player;
		}



		// With a target of 3, a score of 3-2 has a lead of 1, so the target rises to 4; a score of
		// 3-1 has a lead of 2 and ends the game for the player.
		if (score.player1Score == scoreToWinGame)
		{
			if (score.player1Score - score.player2Score < 2)
			{
				scoreToWinGame++;
			}
			else
			{
				GameOver (player.tag);
				return;
			}
		}
		if (score.player2Score == scoreToWinGame)
		{
			if (score.player2Score - score.player1Score < 2)
			{
				scoreToWinGame++;
			}
			else
			{
				GameOver (ai.tag);
				return;
			}
		}

		StartCoroutine (ServeInGame (otherPlayer));

	}

	public void WinGround (PlayerMove playerWhoWonPoint)
	{
		if (gameState != GameState.ballInPlay)
			return;

		gameState = GameState.ballOut;

		if (playerWhoWonPoint.CompareTag ("PlayerTeam")) 
		{
			score.player1Score++;
			ShowPointsScoredNotification ("Point P1");
		}
		else 
		{
			ShowPointsScoredNotification ("Point CPU");
			score.player2Score++;
		}

		if (score.player1Score == scoreToWinGame)
		{
			if (score.player1Score - score.player2Score < 2)
			{
				scoreToWinGame++;
			}
			else
			{
				GameOver (player.tag);
				return;
			}
		}
		if (score.player2Score == scoreToWinGame)
		{
			if (score.player2Score - score.player1Score < 2)
			{
				scoreToWinGame++;
			}
			else
			{
				GameOver (ai.tag);
				return;
			}
		}

		// The side that won the point serves the next one.
		StartCoroutine (ServeInGame (playerWhoWonPoint));

	}

    public void GameOver(string playerTag)
    {

        Debug.Log(playerTag + " won");
        UIMan.instance.GameOver(score.player1Score, score.player2Score);
    }

	public void NextServe()
	{

	}



	public void SetGameState(GameState state)
	{
		gameState = state;
	}

	void ShowPointsScoredNotification(string _message)
	{
		PlayCrowdEffect ();
		string id = "Example_3_Points";
		float duration = 1f;
		bool addToQueue = true;
		string notificationDataString = "myMessage";

		// Shows the message for one second in the notification slot with that id, queued behind
		// any notification already showing.
		DoozyUI.UIManager.ShowNotification(id, duration, addToQueue, _message, notificationDataString);

	}

	void PlayCrowdEffect()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("Ohh");
	}

	public void ReloadGame()
	{

		XPSettings.CurrentLevelToLoad = "Tennis";

		// Every reload goes through the Loader scene, which is told the target through
		// XPSettings.CurrentLevelToLoad.
		SceneManager.LoadSceneAsync ("Loader");


	}

	public void ReloadMenu()
	{
		XPSettings.CurrentLevelToLoad = "MainMenuCar";

		SceneManager.LoadSceneAsync ("Loader");
    }


}
