using UnityEngine;

/// <summary>
/// A player on the court: keeps its serve state and works out every frame where the ball is
/// from it.
/// </summary>
public class PlayerMove : MonoBehaviour {

	public PlayerState playerState;
	public bool isServer;
	public Transform servePosition;
	public Transform servingPointForBall;
	public PropPad propPad;
	public PlayerAnimationHelper animationHelper;
	public PowerGuage powerGuage;
	public SmashMeter smashMeter;
	public float distanceToBall;
	public BallDirection ballDirection;

	private Transform ball;

	void Awake ()
	{
		ball = GameObject.Find ("Ball").transform;
	}

	void Update ()
	{
		Vector3 toBall = ball.position - transform.position;
		distanceToBall = toBall.magnitude;
		// The player's right is its forward turned a quarter to the right.
		Vector3 forward = transform.forward;
		ballDirection = forward.z * toBall.x - forward.x * toBall.z < 0 ? BallDirection.left : BallDirection.right;
	}

	public void SetPlayerState (PlayerState state)
	{
		playerState = state;
	}

	public void MoveToServePosition ()
	{
		transform.position = servePosition.position;
	}
}
