/*
 * Spins the object each frame by per-axis angles times one multiplier.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speedMultiplier = 1.0f;

    public float xForceDirection;
    public float yForceDirection;
    public float zForceDirection;

    public Space spacePivot = Space.Self;

    public bool worldPivote = false;

    void Start()
    {
        // Read only at Start, so later toggles are ignored.
        if (worldPivote)
        {
            spacePivot = Space.World;
        }
    }

    void Update()
    {
        // Degrees per frame: y=2 at 60 fps gives 120 degrees per second.
        transform.Rotate(
            xForceDirection * speedMultiplier,
            yForceDirection * speedMultiplier,
            zForceDirection * speedMultiplier,
            spacePivot
        );
    }
}
