// The host of the Tennis scene: does the engine's part, and no more. It builds the scene, runs its
// frames, presses its buttons and reports the ball's contacts, from commands typed one a line.
using System;
using System.Globalization;
using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// Builds the Tennis scene and plays it from typed commands.
/// </summary>
public static class TennisHost
{
	/// <summary>
	/// The list printed back when the first word is unknown, when a line is blank, or when wait or
	/// ball lacks a number that parses, since each guarded case then fails and the switch falls to
	/// default.
	/// </summary>
	const string Commands = "commands: start, wait S, cross, ground, net, out, heading-out, heading-in, ball X Z, rematch, menu";

	public static void Main()
	{
		// Build runs one frame before the first status line, so UIMan's Awake has set
		// UIMan.instance, which Status reads.
		Build();
		Console.WriteLine(Status());
		string line;
		// Reading stops at the end of input, when ReadLine returns null, and each command is
		// followed by exactly one status line.
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>Builds the scene afresh and runs its first frame; returns its GameManager.</summary>
	public static GameManager Build()
	{
		// Every object of the previous scene is marked destroyed first, so Find and the frame loop
		// see only the objects made below, and Build can be called again for a fresh scene.
		FrameLoop.NewScene();
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<Collider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<TrailRenderer>();
		BallOb ballOb = ball.AddComponent<BallOb>();
		ballOb.render = Child("Ball render", ball);
		ballOb.hitEffect = Child("Hit effect", ball);
		// The commands heading-out and heading-in find this child by the name "Look-ahead", so the
		// name must stay unique.
		Child("Look-ahead", ball).AddComponent<CheckIfBallGoingOut>();
		// These objects carry only a Collider, which Contact fetches by name to hand to the ball's
		// scripts as what the ball touched.
		foreach (string name in new[] { "Ground", "Net", "Out" })
			new GameObject(name).AddComponent<Collider>();
		new GameObject("Net line").AddComponent<BallPassedNetScript>();

		UIMan ui = new GameObject("UI").AddComponent<UIMan>();
		ui.tutorialPanel = Child("Tutorial", ui.gameObject);
		ui.gameOverPanel = Child("Game over", ui.gameObject);
		// Status appends gameOverText only while this panel is active, so it starts hidden.
		ui.gameOverPanel.SetActive(false);

		GameObject managerObject = new GameObject("GameManager");
		managerObject.AddComponent<ScreenFader>();
		GameManager manager = managerObject.AddComponent<GameManager>();
		manager.score = managerObject.AddComponent<Score>();
		// The two players stand at opposite ends of the net at z = 0, one at z = -12 and one at z
		// = 12.
		manager.player = Player("Player", "PlayerTeam", -12);
		manager.ai = Player("CPU", "Enemy", 12);
		// One frame of Time.deltaTime: 0.02 / 0.02 rounds to 1 frame, so Awake, Start and Update
		// each run once.
		FrameLoop.Run(Time.deltaTime);
		return manager;
	}

	/// <summary>A player on the court's end at z, facing the net at z = 0.</summary>
	static PlayerMove Player(string name, string tag, float z)
	{
		GameObject body = new GameObject(name) { tag = tag };
		// For z = -12, Math.Sign gives -1, so forward is (0, 0, 1), toward the net. For z = 12,
		// forward is (0, 0, -1).
		body.transform.forward = new Vector3(0, 0, -Math.Sign(z));
		PlayerMove player = body.AddComponent<PlayerMove>();
		player.servePosition = At(name + " serve spot", 2, 0, z);
		player.servingPointForBall = At(name + " serving point", 2.5f, 1, z);
		player.propPad = body.AddComponent<PropPad>();
		// The target lies halfway into the other half. For the player at z = -12 it is at z = 6,
		// and FireBallServe aims the ball from its position toward it.
		player.propPad.target = At(name + " target", 0, 0, -z / 2);
		player.powerGuage = body.AddComponent<PowerGuage>();
		player.smashMeter = body.AddComponent<SmashMeter>();

		GameObject model = Child(name + " model", body);
		player.animationHelper = model.AddComponent<PlayerAnimationHelper>();
		player.animationHelper.animator = model.AddComponent<Animator>();
		player.animationHelper.pin = Child(name + " pin", model).transform;
		model.AddComponent<AimIK>().solver.transform = Child(name + " arm", model).transform;
		return player;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Transform At(string name, float x, float y, float z)
	{
		Transform spot = new GameObject(name).transform;
		spot.position = new Vector3(x, y, z);
		return spot;
	}

	/// <summary>Carries out one typed command; anything unknown prints the list of commands.</summary>
	public static void Command(string line)
	{
		// Runs of spaces yield no empty words. A blank line yields none at all and reaches
		// default.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameManager manager = GameManager.instance;
		// The scene must already be built, because GameManager.instance and its ball are read
		// before the command is even looked at.
		GameObject ball = manager.ball.gameObject;
		switch (word.Length > 0 ? word[0] : "")
		{
			case "start": manager.StartGameFromButton(); break;
			// For example, wait 1 runs 50 frames of 0.02 s, resuming any coroutine whose
			// WaitForSeconds has run out.
			case "wait" when Number(word, 1, out float seconds): FrameLoop.Run(seconds); break;
			case "cross": GameObject.Find("Net line").SendMessage("OnTriggerEnter", ball.GetComponent<Collider>()); break;
			case "ground": ball.SendMessage("OnCollisionEnter", new Collision { collider = Contact("Ground") }); break;
			case "net": ball.SendMessage("OnTriggerEnter", Contact("Net")); break;
			case "out": ball.SendMessage("OnTriggerEnter", Contact("Out")); break;
			case "heading-out": GameObject.Find("Look-ahead").SendMessage("OnTriggerEnter", Contact("Out")); break;
			case "heading-in": GameObject.Find("Look-ahead").SendMessage("OnTriggerExit", Contact("Out")); break;
			case "ball" when Number(word, 1, out float x) && Number(word, 2, out float z):
				// No frame is run here. PlayerMove's Update reads the new position on the next
				// frame to work out distance and side.
				ball.transform.position = new Vector3(x, 1, z);
				break;
			case "rematch": manager.ReloadGame(); break;
			case "menu": manager.ReloadMenu(); break;
			default: Console.WriteLine(Commands); break;
		}
	}

	static Collider Contact(string name) => GameObject.Find(name).GetComponent<Collider>();

	/// <summary>
	/// A missing word parses as an empty string, which fails. The invariant culture makes a dot the
	/// decimal mark, as in 1.5.
	/// </summary>
	static bool Number(string[] word, int index, out float value) =>
		float.TryParse(index < word.Length ? word[index] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	/// <summary>One line: the rally's state, the score, the owner and the flags that the scene keeps.</summary>
	public static string Status()
	{
		GameManager manager = GameManager.instance;
		UIMan ui = UIMan.instance;
		return $"state {manager.gameState}, score {manager.score.player1Score}-{manager.score.player2Score} (to win: {manager.scoreToWinGame})"
			+ $", owner {manager.ball.owner?.name ?? "none"}, fire button {(manager.CanPressFireButton() ? "on" : "off")}"
			+ $", going out {manager.ballGoingOutOfPlay}, level to load {XPSettings.CurrentLevelToLoad ?? "none"}"
			+ (ui.gameOverPanel.activeSelf ? ", " + ui.gameOverText : "");
	}
}
