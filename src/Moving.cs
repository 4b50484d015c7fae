/*
 * Pushes a rigidbody with WASD along the camera's axes and turns it 180 degrees on P, all in
 * FixedUpdate.
 */
using UnityEngine;

public class moving : MonoBehaviour
{
    public Rigidbody rb;
    public float muti;
    public Camera Camdirect;

    void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            rb.rotation *= Quaternion.Euler(0f, 180, 0.0f);
        }
        if (Input.GetKey("a"))
        {
            rb.AddForce(-Camdirect.transform.right * muti * Time.deltaTime);
        }
        if (Input.GetKey("d"))
        {
            rb.AddForce(Camdirect.transform.right * muti * Time.deltaTime);
        }
        if (Input.GetKey("w"))
        {
            rb.AddForce(Camdirect.transform.forward * muti * Time.deltaTime);
        }
        if (Input.GetKey("s"))
        {
            rb.AddForce(-Camdirect.transform.forward * muti * Time.deltaTime);
        }
        // Velocity is zeroed on every physics step without a space press, so motion comes only
        // from that step's forces.
        if (Input.GetKeyDown("space"))
        {
            rb.AddForce(0f, 100f, 0f);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }
}
