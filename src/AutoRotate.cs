/*
 * Spins its object every frame about each enabled local axis at Speed degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float Speed = 5.0f;
    public bool RotateOnX = true;
    public bool RotateOnY = true;
    public bool RotateOnZ = true;

    void Update()
    {
        // Example: Speed 5 with only Y enabled gives (0, 5, 0).
        Vector3 rotate = Vector3.one * Speed;

        if (!RotateOnX) rotate.x = 0;
        if (!RotateOnY) rotate.y = 0;
        if (!RotateOnZ) rotate.z = 0;

        transform.Rotate(rotate * Time.deltaTime);
    }
}
