/*
 * Makes this shadow follow the cannon ball horizontally each frame, 16 units to its left.
 */
using UnityEngine;

public class CannonBallShadow : MonoBehaviour
{
    [SerializeField] private Transform cannonBall;
    // Update is called once per frame
    private void Update()
    {
        // Skipped while no ball is assigned or it was destroyed; e.g. ball x 100 puts the shadow
        // at x 84, with y and z unchanged.
        if (cannonBall)
        {
            transform.position = new Vector3(cannonBall.position.x-16, transform.position.y, transform.position.z);
        }
    }
}
