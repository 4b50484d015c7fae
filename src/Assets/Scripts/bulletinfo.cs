/*
 * Carries one public integer, AD, on its object and has no behaviour.
 */
using UnityEngine;

public class bulletinfo : MonoBehaviour
{
    public int AD;

    void Start()
    {
        
    }
}
