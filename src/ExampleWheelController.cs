using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the physics spin cap so the wheel can reach 100 rad/s.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // We want to scale the Motion Vector amount based on the angular velocity of the vehicle.
        // This way, the amount of motion scaling is proportional to the speed of the wheels rotating.

        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100;

        // The value is divided by 100 and then clamped. For example, an x spin of 50 rad/s gives
        // -0.5, which is clamped to -0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
    }
    
    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once instead of by string every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
