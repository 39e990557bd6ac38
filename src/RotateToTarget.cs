/*
 * Each physics step turns the object to face its target and moves it toward the target's position,
 * at most moveSpeed per second. setTarget swaps the target, and the object falls back to
 * defaultTarget when the target is reset or destroyed.
 */
using UnityEngine;

public class RotateToTarget : MonoBehaviour
{

    [SerializeField] private float rotationSpeed;
    [SerializeField] private float moveSpeed;
    Vector2 direction;
    Transform target;
    [SerializeField] Transform defaultTarget;
    Vector2 targetPosition;

    private void Awake()
    {
        resetTarget();
    }


    private void FixedUpdate()
    {
        if (target == null)
        {
            // In the step that finds the target missing, direction and targetPosition keep their
            // old values, so the object keeps heading to the last known position.
            target = defaultTarget;
        }
        else
        {
            direction = (target.position - transform.position);
            targetPosition = target.position;
        }
        float zAxis = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion angle = Quaternion.AngleAxis(zAxis, Vector3.forward);

        // Slerp takes rotationSpeed times the step length as a fraction of the remaining angle, so
        // the turn slows as it nears the target angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, angle, rotationSpeed * Time.deltaTime);
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);

    }

    public void setTarget(Transform newTarget)
    {
        target = newTarget;
    }
    public void setDefaultTarget(Transform newTarget)
    {
        defaultTarget = newTarget;
    }
    public void resetTarget()
    {
        target = defaultTarget;
    }
}
