/*
 * Moves a target to a random spot at start. During a timed lmao round, each trigger hit moves it
 * again and adds one to lul.boxhit.
 */
using UnityEngine;

public class targetpractice : MonoBehaviour
{
    public Vector3 Spawn;
    public int ragne;
    public GameObject Targets;
    public lmao lul;

    void Start()
    {
        // The integer Random.Range excludes the max: with ragne 10, x and z fall in -10..9 and y
        // in -2..1.
        Spawn.x = Random.Range(-ragne, ragne);
        Spawn.y = Random.Range(-2, 2);
        Spawn.z = Random.Range(-ragne, ragne);
        transform.position = Spawn;

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(lul.timing)
        {   
            Spawn.x = Random.Range(-ragne, ragne);
            Spawn.y = Random.Range(-2, 2);
            Spawn.z = Random.Range(-ragne, ragne);
            transform.position = Spawn;
            lul.boxhit++;
        }
    }


}
