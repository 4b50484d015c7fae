/*
 * Keeps the object at the target plus a fixed offset every frame and rotates it by accumulated
 * mouse movement, with pitch unclamped and roll at zero.
 */
using Photon.Pun;
using UnityEngine;

public class gimbal : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothsp = 0.8f;
    public float speedH = 2.0f;
    public float speedv = 2.0f;

    private float yaw; //value passing through aka horizontal
    private float pitch; //value passing through aka vertical

    void Update()
    {
        transform.position = target.position + offset;
        yaw += speedH * Input.GetAxis("Mouse X");
        pitch -= speedv * Input.GetAxis("Mouse Y");
        transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
    }
}
