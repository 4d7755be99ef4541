/*
 * Ball component that turns its contacts into point results on the shared GameManager, charging
 * each one to the player held in owner. Touching the Ground collider awards the point to owner;
 * entering the Net trigger drops the ball and counts a foul against owner two seconds later;
 * entering Out counts a foul at once.
 */
using UnityEngine;
using System.Collections;

public class BallOb : MonoBehaviour
{

    public PlayerMove owner;
    public GameObject render;
    public GameObject hitEffect;
    Bounds bounds;

    Rigidbody rb;

    /// <summary>
    /// Set while the net coroutine runs, so Ground contact awards nothing and a second Net entry
    /// starts no second coroutine.
    /// </summary>
    private bool hasHitNet;

    private TrailRenderer trailRenderer;

    // Use this for initialization
    void Awake()
    {
        bounds = GetComponent<Collider>().bounds;
        rb = GetComponent<Rigidbody>();
        trailRenderer = GetComponent<TrailRenderer>();
    }

    public void MoveToPositionForServe(Transform pos)
    {
        transform.position = pos.position;
    }

    public void SetOwner(PlayerMove newOwner)
    {
        owner = newOwner;
        // Each new owner, meaning each hit, shows the hit effect for two seconds.
        StartCoroutine(PlayHitEffect());

    }

    IEnumerator PlayHitEffect()
    {
        hitEffect.SetActive(true);
        yield return new WaitForSeconds(2);
        hitEffect.SetActive(false);
    }

    public void Serve()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HideBall(bool hide)
    {
        if (hide)
        {
            trailRenderer.enabled = false;
            render.SetActive(false);
        }
        else
        {
            trailRenderer.enabled = true;
            render.SetActive(true);
        }
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "Ground" && !hasHitNet)
        {

            GameManager.instance.WinGround(owner);
        }

    }





    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "Net" && !hasHitNet)
        {

            hasHitNet = true;
            StartCoroutine(ballHitNet());


        }

        if (other.name == "Out")
        {
            GameManager.instance.FoulGround(owner);
        }
    }

    IEnumerator ballHitNet()
    {



        // Replaces the ball's velocity with a fall of 2 units per second, so it drops at the net
        // before the foul is counted.
        rb.velocity = (Vector3.down * 2);
        yield return new WaitForSeconds(2);
        GameManager.instance.FoulGround(owner);
        hasHitNet = false;
    }
}
