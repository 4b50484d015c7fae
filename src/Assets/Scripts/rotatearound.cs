/*
 * Orbits this object around torot's position each frame at speed degrees per second, on the axis
 * chosen by rotax.
 */
using UnityEngine;

public class rotatearound : MonoBehaviour
{
    /// <summary>
    /// rotax 0 uses world forward, 1 world right and 2 world down; any other value leaves the
    /// object still.
    /// </summary>
    [Range(0f, 2f)]
    public int rotax;
    public GameObject torot;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (rotax == 0)
        {
            gameObject.transform.RotateAround(torot.transform.position, Vector3.forward, speed * Time.deltaTime);
        }
        else if (rotax == 1)
        {
            gameObject.transform.RotateAround(torot.transform.position, Vector3.right, speed * Time.deltaTime);
        }
        else if (rotax == 2)
        {
            gameObject.transform.RotateAround(torot.transform.position, Vector3.down, speed * Time.deltaTime);
        }
    }
}
