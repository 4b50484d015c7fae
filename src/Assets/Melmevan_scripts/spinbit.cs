/*
 * Spins the object about its local X axis at a rate that rises and falls sinusoidally with game
 * time.
 */
using UnityEngine;

public class spinbit : MonoBehaviour
{
    public bool complexMove;
    public float move = 15f;
    public float t;

    // Pedals
    void Update()
    {
        t = Time.time;
        move = 0.785f * Mathf.Sin(1.884f * t) + 1.305f;
        transform.Rotate(Vector3.right, move * Time.deltaTime * 10f * Mathf.PI * 2f);
    }
}
