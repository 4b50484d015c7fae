using UnityEngine.UI;
using UnityEngine;

public class Bullets : MonoBehaviour
{
    private GameObject prefab;
    private GameObject prefab1;
    public float bulletspeed;
    public float attackspeed;
    public Camera bulletsource;
    //Cooldown += 40 each second, max out at 240, if reach 0, stop shooting
    //Each bullet heats up cooldown by 10
    public static int bulletheat = 10;
    private float attackrate = 0.01f; //when player can attack next
    public lmao lul;
    public float cooldownLimit;
    public float cooldownPerSecond;
    public Slider slider;

    void Start()
    {
        prefab = Resources.Load("17mm") as GameObject;
        prefab1 = Resources.Load("42mm") as GameObject;
        // Refills heat once a second, first at one second.
        InvokeRepeating("AddCooldown", 1f, 1f);
        cooldownLimit = 240;
        cooldownPerSecond = 40; //Technically renamed to second since it ticks by second instead of by 16mil ms
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the lul check, so slider is needed even when lul is not set.
        setBar(cooldownLimit);
        if (lul == null)
        {
            return;
        }
        if (lul.timing == true)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }
        // The else-if fires at most one small shot per frame. A shot at 10 heat leaves 0, which
        // stops firing until the next refill.
        if (Input.GetMouseButton(0) && Time.time >= attackrate && cooldownLimit > 0) //hold m1
        {
            // An attackspeed of 4 gives 0.25 s between shots.
            attackrate = Time.time + 1 / attackspeed; //attack speed
            Shoot();
            cooldownLimit -= bulletheat;
            if (lul.timing == true)
            {
                lul.totalbullets++;
            }
        }
        else if (Input.GetKey("space") && Time.time >= attackrate && cooldownLimit > 0)
        {
            attackrate = Time.time + 1 / attackspeed; //attack speed
            Shoot();
            cooldownLimit -= bulletheat;
            if (lul.timing == true)
            {
                lul.totalbullets++;
            }
        }

        // Large shots cost no heat and are not counted, but they share attackrate. A small shot in
        // the same frame therefore blocks them.
        if (Input.GetKey("f") && Time.time >= attackrate) //Can shoot small bullets with space, big bullets with f
        {
            attackrate = Time.time + 1 / attackspeed; //attack speed
            ShootLarge();
        }
    }

    void AddCooldown()
    {
        // The clamp caps the sum: 220 + 40 gives 240.
        if (cooldownLimit < 240)
        {
            cooldownLimit += cooldownPerSecond;
        }
        Debug.Log(cooldownLimit);
        cooldownLimit = Mathf.Clamp(cooldownLimit, 0, 240); //Clamping the cooldown from 0 - 240
    }

    void Shoot()
    {
        GameObject bullet;
        bullet = Instantiate(prefab);
        bullet.transform.position = transform.position + bulletsource.transform.forward;
        bullet.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(bullet, 3.0f);
    }

    void ShootLarge()
    {
        GameObject bullet;
        bullet = Instantiate(prefab1);
        bullet.transform.position = transform.position + bulletsource.transform.forward;
        bullet.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(bullet, 4.0f);
    }
    void setBar(float num)
    {
        slider.value = num;
    }
}
