/*
 * Moves the rigidbody by the last Move input each physics step, at moveSpeed units per second for
 * a full-length input.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Movement : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 1f;

    private Rigidbody2D rb;
    private Vector2 movement;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnMove(InputValue value)
    {
        // The vector is kept until the next input event, so movement continues for as long as it
        // stays non-zero.
        movement = value.Get<Vector2>();
    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + movement * Time.fixedDeltaTime * moveSpeed);
    }

}
