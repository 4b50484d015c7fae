/*
 * Drives a four-wheel vehicle from input in FixedUpdate by setting each wheel's motor torque. The
 * vertical axis drives all wheels, the horizontal axis adds or subtracts torque per wheel, and Q
 * and E spin it in place. Steer angles are set once at Start from each WheelInfo.
 */
using UnityEngine;

[System.Serializable]
public class WheelInfo
{
    public WheelCollider wheel;
    public float steering;
}

public class controller : MonoBehaviour
{
    public WheelInfo FL_wheel;
    public WheelInfo FR_wheel;
    public WheelInfo RL_wheel;
    public WheelInfo RR_wheel;
    public float maxMotorTorque;
    public float maxSteeringAngle;
    public float speedH = 2.0f;
    public float speedv = 2.0f;
    private float yaw;
    internal static CollisionFlags collisionFlags;
    
    // Start is called before the first frame update
    public void Start()
    {
        FL_wheel.wheel.steerAngle = FL_wheel.steering;
        FR_wheel.wheel.steerAngle = FR_wheel.steering;
        RL_wheel.wheel.steerAngle = RL_wheel.steering;
        RR_wheel.wheel.steerAngle = RR_wheel.steering;
    }

    public void FixedUpdate()
    {
        float motor = maxMotorTorque * Input.GetAxis("Vertical");
        // Steering is scaled by maxMotorTorque, not maxSteeringAngle, and is added on FL and RR
        // but subtracted on FR and RL.
        float steering = maxMotorTorque * Input.GetAxis("Horizontal");
        FL_wheel.wheel.motorTorque = motor + steering;
        FR_wheel.wheel.motorTorque = motor - steering;
        RL_wheel.wheel.motorTorque = motor - steering;
        RR_wheel.wheel.motorTorque = motor + steering;

        // The Q and E checks come after the axis assignments, so they replace them, and if both
        // keys are held, E wins.
        if (Input.GetKey("q"))
        {
            FL_wheel.wheel.motorTorque = -maxMotorTorque;
            FR_wheel.wheel.motorTorque = maxMotorTorque;
            RL_wheel.wheel.motorTorque = -maxMotorTorque;
            RR_wheel.wheel.motorTorque = maxMotorTorque;
        }
        if (Input.GetKey("e"))
        {
            FL_wheel.wheel.motorTorque = +maxMotorTorque;
            FR_wheel.wheel.motorTorque = -maxMotorTorque;
            RL_wheel.wheel.motorTorque = maxMotorTorque;
            RR_wheel.wheel.motorTorque = -maxMotorTorque;
        }
        // Holding J turns the body by horizontal mouse movement and replaces its whole rotation,
        // with pitch and roll set to zero.
        if (Input.GetKey("j"))
        {
            yaw += speedH * Input.GetAxis("Mouse X");
            transform.eulerAngles = new Vector3(0, yaw, 0.0f);
        }
    }
}
