using UnityEngine;

public class wheels : MonoBehaviour
{
    public Transform target1;
    public Vector3 offset1;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the starting world offset from target1; position follows the target, rotation does
        // not.
        offset1 = target1.position - transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target1.position - offset1;
    }
}
