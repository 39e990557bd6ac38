/*
 * Scores a ball landing on either side, gives the server one replay for a short serve, and
 * re-serves the ball from pointLeft or pointRight. Collisions update the shared bounce count and
 * server flag. FalseServe and addScore run before ResetBall because ResetBall clears the bounce
 * count and changes the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallScore : MonoBehaviour
{
    [SerializeField] private ScoreCounter scoreCounter;
    [SerializeField] private Transform pointLeft;
    [SerializeField] private Transform pointRight;
    [SerializeField] private int bounces;

    bool currentServer = true;
    bool falseServeAvailable = true;
    private Rigidbody2D rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // A landing on either point zone also counts as a bounce, so the count that FalseServe
        // sees already includes this landing.
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("PointLeft") || collision.gameObject.CompareTag("PointRight"))
        {
            bounces++;
        }
        if(collision.gameObject.CompareTag("PointRight"))
        {
            // Example: left serves (currentServer true), the ball touches a player (bounces 1),
            // then lands here (2). FalseServe(false) returns true and the ball goes back to the
            // left with no score.
            if (FalseServe(false))
            {
                ResetBall(true);
            }
            else
            {
                scoreCounter.addScore(false);
                ResetBall(false);
            }
        }
        if(collision.gameObject.CompareTag("PointLeft"))
        {
            if (FalseServe(true))
            {
                ResetBall(false);
            }
            else
            {
                scoreCounter.addScore(true);
                ResetBall(true);
            }
        }
    }

    private void ResetBall(bool leftOrRight)
    {
        //teleport ball to winner
        if (leftOrRight)
        {
            transform.position = pointLeft.position;
            currentServer = true;
        }
        else
        {
            transform.position = pointRight.position;
            currentServer = false;
        }
        bounces = 0;

        // Zeroing velocity and gravity holds the ball still at the serve point until ResetGravity
        // sets gravity to 2 three seconds later.
        rb.freezeRotation = true;
        rb.linearVelocity = Vector2.zero;
        rb.gravityScale = 0;

        StartCoroutine(ResetGravity());
    }
    private IEnumerator ResetGravity()
    {
        yield return new WaitForSeconds(3f);
        rb.gravityScale = 2f;
        rb.freezeRotation = false;
    }

    private bool FalseServe(bool leftOrRight)
    {
        // The replay is granted once: it clears falseServeAvailable, and the next call that is not
        // a replay sets it again.
        if(bounces <= 2 && leftOrRight != currentServer && falseServeAvailable)
        {
            falseServeAvailable = false;
            return true;
        }
        else
        {
            falseServeAvailable = true;
            return false;
        }
    }

}
