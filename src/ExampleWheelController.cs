using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

// Very basic wheel controller (purely for example purpose)

public class ExampleWheelController : MonoBehaviour
{
    /// <summary>
    /// The shader property id is cached once, so the name is not looked up every frame.
    /// </summary>
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // This raises Unity's default angular velocity cap so the wheel can spin fast.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        // Displace wheels
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Camera->Screen space movement calculation
        // This is to calulate the movement vector on screen.
        float screenSpaceVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        // Pass value to shader
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(screenSpaceVelocity, -.25f, .25f));
        }
    }
}
