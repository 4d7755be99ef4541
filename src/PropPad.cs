using UnityEngine;

/// <summary>
/// A player's racket: fires the ball toward the other court and makes its player the ball's
/// owner.
/// </summary>
public class PropPad : MonoBehaviour {

	public Transform target;
	public float speed = 20f;

	public void FireBallServe (GameObject ball, float power)
	{
		ball.GetComponent<Rigidbody> ().velocity = (target.position - ball.transform.position).normalized * (speed * power);
		ball.GetComponent<BallOb> ().SetOwner (GetComponent<PlayerMove> ());
	}
}
