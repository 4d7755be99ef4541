/*
 * Plays a racket swing and aims the player's arm at the ball during it. HitBall starts a
 * one-second swing. During the swing, LateUpdate blends the aim weight toward 1 and targets the
 * ball. Afterwards the weight blends back toward 0.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimationHelper : MonoBehaviour {

    public Transform leftLowPosition, leftHighPosition, rightLowPosition, rightHighPosition;

    public Animator animator;

    public bool isAnimating;

    public Transform currentIKPosition;

    private Transform ball;

    RootMotion.FinalIK.AimIK aimIK;

    public Transform pin;

    PlayerMove player;


    void Awake()
    {
        aimIK = GetComponent<RootMotion.FinalIK.AimIK>();
        ball = GameObject.Find("Ball").transform;
        player = transform.parent.GetComponent<PlayerMove>();
    }

    public void HitBall()
    {
        // Ignored while a swing is playing, so repeated calls within a second start only one
        // swing.
        if (!isAnimating)
        {
            isAnimating = true;
            StartCoroutine(HitBallAnimation());
        }
    }

    IEnumerator HitBallAnimation()
    {

        


        if (player.ballDirection == BallDirection.left)
        {

            animator.SetTrigger("BackHand");

        }
        else
        {
            // The integer Range excludes its maximum, so this gives 0 or 1 and the forehand and
            // overhead swings are equally likely.
            int randomNumber = Random.Range(0, 2);

            if (randomNumber == 0)
                animator.SetTrigger("ForeHand");
            else
                animator.SetTrigger("OverHeadHit");

        }

        yield return new WaitForSeconds(1);
        isAnimating = false;
    }


     void LateUpdate()
    {
        if (isAnimating)
        {
            currentIKPosition = ball;
            // Lerp by deltaTime times 5 each frame moves the weight about 8% of the remaining gap
            // toward 1 at 60 fps, easing the aim in rather than snapping it.
            aimIK.solver.IKPositionWeight = Mathf.Lerp(aimIK.solver.IKPositionWeight, 1f, Time.deltaTime * 5);
            aimIK.solver.transform.LookAt(pin.position);
            aimIK.solver.IKPosition = currentIKPosition.position;
        }
        else
        {
            aimIK.solver.IKPositionWeight = Mathf.Lerp(aimIK.solver.IKPositionWeight, 0f, Time.deltaTime * 3);
        }
    }
}
