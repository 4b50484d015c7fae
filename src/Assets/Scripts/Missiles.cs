/*
 * Pressing L fires one missile prefab loaded from Resources. It spawns at this object, faces the
 * way the camera faces, and flies along the camera's forward direction with a small random wobble.
 */
using UnityEngine;

public class Missiles : MonoBehaviour
{
    private GameObject Missile;
    public Camera bulletsource;
    int bulletspeed;
    float spread;

    // Start is called before the first frame update
    void Start()
    {
        bulletspeed = 20;
        Missile = Resources.Load("MIsil") as GameObject;

        spread = 0.02f;


    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.L))
        {
            
            Shoot();
            

        }



    }


    void Shoot()
    {

        GameObject Bullet = Instantiate(Missile);
        Bullet.transform.position = transform.position;
        Bullet.transform.rotation = bulletsource.transform.rotation;

        // Each axis gets a jitter in [-0.02, 0.02] added to the unit forward vector before scaling
        // by 20. The speed is therefore about 20, and each axis can stray by up to 0.4.
        Bullet.GetComponent<Rigidbody>().velocity = (bulletsource.transform.forward + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), Random.Range(-spread, spread))) * bulletspeed;




    }



}
