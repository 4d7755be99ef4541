/*
 * Moves the rally from serving to ballInPlay when the Ball enters this trigger; GameManager scores
 * nothing before that.
 */
using UnityEngine;

public class BallPassedNetScript : MonoBehaviour {

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "Ball" && GameManager.instance.gameState == GameState.serving)
        {
            GameManager.instance.gameState = GameState.ballInPlay;

        }
    }


}
