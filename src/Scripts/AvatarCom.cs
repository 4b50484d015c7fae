/*
 * Runs one networked avatar's combat: it turns the owner's input into bullets and missiles, tracks
 * health, weapon heat and ammo, and updates the HUD and body colour. Shots go out as Photon RPCs,
 * so every client spawns its own unnetworked copy of each projectile, and only the owner of the
 * avatar that is hit applies the damage, in OnTriggerEnter. Each shot adds heat to cooldownLimit,
 * AddCooldown drains it every second, and heat above AvatarSetup's CooldownLimit costs health
 * through OverheatTakeDamage or a direct penalty. Start copies starting ammo and health from
 * AvatarSetup once; remote copies lose their HUD and skip Update.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon.Realtime;

public class AvatarCom : MonoBehaviour
{
    /// <summary>
    /// Heat added per normal shot; a large shot adds ten times this. Being static, it is shared by
    /// every avatar on this client.
    /// </summary>
    public static int bulletheat = 10;
    private PhotonView PV;
    private AvatarSetup avatarsetup;
    public Transform bulletorg;
    /// <summary>
    /// Projectile templates loaded by Resources path in Start; on impact, instances of the first
    /// two are told apart by the "(Clone)" names that Instantiate gives them.
    /// </summary>
    GameObject prefab;
    GameObject prefab1;
    GameObject Missile;

    /// <summary>
    /// Per-axis random offset for missile direction, set to 0.005 in Start.
    /// </summary>
    public float spread;
    public float bulletspeed;
    /// <summary>
    /// Shots per second for held fire; attackspeed 5 allows one shot every 0.2 s.
    /// </summary>
    public float attackspeed;
    /// <summary>
    /// When true, shots carry double damage: 20 instead of 10, and 200 instead of 100 for large
    /// rounds.
    /// </summary>
    public bool doubledamage;

    public Text HPB;
    public Slider healthbar;
    /// <summary>
    /// Health as tracked on the owner, kept apart from AvatarSetup.HP and clamped to it every
    /// frame.
    /// </summary>
    public double currentHealth;
    public Image healthcolour;
    /// <summary>
    /// Set on the owner when health reaches zero; Shoot and ShootLarge do nothing on a copy where
    /// it is true.
    /// </summary>
    public bool ded;
    /// <summary>
    /// While false, role 3 fires large rounds on click; F flips it for character value 3.
    /// </summary>
    private bool FiringLargeBullets;

    /// <summary>
    /// Current weapon heat, shown on CooldownBar and capped at twice AvatarSetup.CooldownLimit.
    /// </summary>
    public float cooldownLimit;
    public float cooldownPerSecond;
    public Slider CooldownBar;
    public Text Cooldowntext;
    /// <summary>
    /// World-space text reused for the five second countdown, its blink and the ammo prompt.
    /// </summary>
    public TextMesh runicTimer;
    /// <summary>
    /// Set from outside through closenough and closetoregen; nearegen switches on the ammo prompt
    /// in Update.
    /// </summary>
    public bool near;
    public bool nearegen;
    public Text AmmoText;
    public Text Gametext;

    /// <summary>
    /// Ammo held by the owner, copied from AvatarSetup.Ammo at Start and spent one per shot.
    /// </summary>
    public int SetupAmmo;

    /// <summary>
    /// Team 1 gets material 0 as its base colour, and any other value gets material 1.
    /// </summary>
    public int Team;
    private bool pause;
    private MeshRenderer MS;
    /// <summary>
    /// Index 0 and 1 are team colours, 2 is the hit flash and 3 is how the owner sees their own
    /// avatar.
    /// </summary>
    public Material[] NolagMatArr;
    [SerializeField] private GameObject pauseUI;

    public Button Disconnect;
    public bool timing;
    void Start()
    {
        PV = GetComponent<PhotonView>();
        avatarsetup = GetComponent<AvatarSetup>();
        prefab = Resources.Load("17mm") as GameObject;
        prefab1 = Resources.Load("42mm") as GameObject;
        Missile = Resources.Load("MIsil") as GameObject;
        ded = false;
        // Heat starts draining one second after spawn and every second after that.
        InvokeRepeating("AddCooldown", 1, 1);
        cooldownLimit = 0;
        // Fixed drain of 40 per second; AvatarSetup.cooldownps is not read here.
        cooldownPerSecond = 40;
        Debug.Log("Team" + Team);

        SetupAmmo = GetComponent<AvatarSetup>().Ammo;
        if (AmmoText.enabled )
        {
            AmmoText.color = new Color(0, 247, 255);
        }
        currentHealth = GetComponent<AvatarSetup>().HP;
        healthbar.maxValue = GetComponent<AvatarSetup>().maxHP;
        Cursor.lockState = CursorLockMode.Locked;
        // Recolouring targets the MeshRenderer on the avatar's last child.
        MS = transform.GetChild(transform.childCount - 1).GetComponent<MeshRenderer>();
        Disconnect.onClick.AddListener(LeaveGame);
        // Only the master client runs the countdown and sends each number to every client;
        // Displayl then shows it only on the owning player's screen.
        if (PhotonNetwork.IsMasterClient)
        {
            StartCoroutine("Startext");
        }
        spread = 0.005f;
        // Team 1 sets its colour locally on each copy; other teams ask all clients to run
        // Turnwhite, which also gives the owner material 3.
        if (Team == 1)
        {
            MS.sharedMaterial = NolagMatArr[0];
        }
        else
        {
            PV.RPC("Turnwhite", RpcTarget.All);
        }
        // Remote copies drop the HUD, since Update returns early for them and never refreshes it.
        if (!PV.IsMine)
        {
            healthbar.gameObject.SetActive(false);
            HPB.gameObject.SetActive(false);
            healthcolour.gameObject.SetActive(false);
            DestroyImmediate(healthbar);
            Destroy(HPB); //more reliable culling i think.
            Destroy(healthcolour);
            Destroy(Gametext);
            Destroy(CooldownBar);

        }
        // A direct call, not an RPC, so each copy of the avatar spawns one bullet locally as it
        // starts.
        Shoot();
    }

    /// <summary>
    /// Earliest Time.time at which the next rate-limited shot may fire.
    /// </summary>
    private float attackrate = 1f;
    /// <summary>
    /// Deadline for the runic countdown; TimeMebihct moves it to five seconds ahead.
    /// </summary>
    private float timerEnd =10;

    // Update is called once per frame
    void Update()
    {
        // Only the owner of this avatar handles input, health and HUD.
        if(!PV.IsMine)
        {
            return;
        }
        if (AmmoText.enabled)
        {
            AmmoText.text = "" + SetupAmmo;
        }
        // Keeps health between 0 and the role's HP from AvatarSetup, so no change to currentHealth
        // outlasts the frame above that value.
        currentHealth = Mathf.Clamp((float)currentHealth, 0f, (float)avatarsetup.HP);
        HPB.text = currentHealth.ToString("f0");
        Cooldowntext.text = cooldownLimit.ToString("f0");
        if (currentHealth >= 0)
        {
            // Space gives held fire for role 2 at the attackspeed rate; the timer moves forward
            // even when the role or ammo check below fails.
            if (Input.GetKey(KeyCode.Space) && Time.time >= attackrate) //For the given amount of time it'll shoot at a certain spread.
            {
                // Example: attackspeed 4 at Time.time 10 allows the next shot at 10.25.
                attackrate = Time.time + 1f / attackspeed;
                if (Playerinfo.PI.role == 2 && PV.IsMine && SetupAmmo > 0)
                {
                    PV.RPC("Shoot", RpcTarget.All);
                    SetupAmmo--;
                }
            }
            // A click rather than a hold fires role 3's weapon and the engineer's missile, so
            // these shots skip the attackspeed limit.
            if (Input.GetMouseButtonDown(0))
            {
                if (Playerinfo.PI.role == 3 && SetupAmmo > 0)
                {
                    if (!FiringLargeBullets)
                    {
                        PV.RPC("ShootLarge", RpcTarget.All);
                        SetupAmmo--;
                        // With bulletheat 10, each large round adds 100 heat, against role 3's
                        // CooldownLimit of 300.
                        cooldownLimit += (bulletheat * 10);
                    }
                    else
                    {
                        PV.RPC("Shoot", RpcTarget.All);
                        SetupAmmo--;
                        cooldownLimit += bulletheat;
                    }
                }
                else if (Playerinfo.PI.role == Role.ENGINEER)
                {
                    PV.RPC("ShootaMissile", RpcTarget.All);
                }
            }
            // Held left mouse fires at the attackspeed rate for the guard and for roles other than
            // 3 and the engineer.
            if (Input.GetMouseButton(0) && Time.time >= attackrate) //For the given amount of time it'll shoot at a certain spread.
            {
                attackrate = Time.time + 1f / attackspeed;
                if (Playerinfo.PI.role == Role.GUARD)
                {
                    PV.RPC("Shoot", RpcTarget.All);
                    SetupAmmo--;
                    cooldownLimit += bulletheat;
                }
                else if (SetupAmmo > 0 && Playerinfo.PI.role != Role.ENGINEER && Playerinfo.PI.role != 3)
                {
                    PV.RPC("Shoot", RpcTarget.All);
                    SetupAmmo--;
                    cooldownLimit += bulletheat;
                }
            }

            // Heat above twice the limit turns straight into damage and is cut back to the cap.
            // Example: limit 240, HP 100, heat 530 gives (530 - 480) / 250 * 100 = 20 damage and
            // leaves heat at 480.
            if (cooldownLimit > 2 * avatarsetup.CooldownLimit)
            {
                currentHealth -= ((cooldownLimit - 2 * avatarsetup.CooldownLimit) / 250) * avatarsetup.HP;
                cooldownLimit = 2 * avatarsetup.CooldownLimit;
            }
            else if (cooldownLimit > avatarsetup.CooldownLimit && !IsInvoking("OverheatTakeDamage"))
            {
                // Between the limit and twice the limit, overheat damage starts ticking every 0.1
                // s; the IsInvoking check keeps it from being scheduled twice.
                InvokeRepeating("OverheatTakeDamage", 0f, 0.1f);
            }
        }

        // While V is held, every frame adds 150 ammo, deals 10 damage and turns the avatar to yaw
        // 180.
        if (Input.GetKey(KeyCode.V))//For fast testing of the ammo functionality
        {
            SetupAmmo = SetupAmmo + 150;
            currentHealth -= 10;
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        // Health set here is still clamped to AvatarSetup.HP on the next frame.
        if (Input.GetKey(KeyCode.P) && Input.GetKey(KeyCode.L)) //Increases damage madly. No more compensation needed with hero gun
        {
            SetupAmmo = 1000;
            avatarsetup.maxHP = 1000;
            currentHealth = 1000;
            doubledamage = true;
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (avatarsetup.returnchra() == 3)
            {
                FiringLargeBullets = !FiringLargeBullets;
            }
        }
        // AllViaServer routes the reload through the server, so every client, this one included,
        // gets it in the same order.
        if (Input.GetKey(KeyCode.LeftBracket) && Input.GetKeyDown(KeyCode.RightBracket)) //Quick way to restart the scenes in one's computer
        {
            PV.RPC("ReloadScene", RpcTarget.AllViaServer);
        }
        // The cast truncates, so 42.9 health puts the bar at 42 while HPB's "f0" shows 43.
        healthbar.value = (int)currentHealth;
        if (currentHealth <= 0)
        {
            // Setting 0.1 rather than 0 means the next frame's clamp leaves health above zero, so
            // this death branch runs once instead of every frame.
            currentHealth = 0.1f;
            ded = true;
            avatarsetup.stopmove();
            Cursor.lockState = CursorLockMode.None;
            // Every client blackens this avatar's material.
            PV.RPC("Deadcolour", RpcTarget.All);

            Gametext.text = "0 Health, wait for 5 seconds";
        }
        CooldownBar.value = cooldownLimit;
        if (timing)
        {
            // Seconds left; the text shows seconds % 60 to one decimal, so 3.27 shows as 3.3.
            float seconds = timerEnd - Time.time;
            if (seconds <= 0)
            {
                timing = false;
                seconds = 0;
                runicTimer.text = "0:00";
                // The blink starts once, because timing is cleared in the same step.
                StartCoroutine("Blinkdeath");
            }
            runicTimer.fontSize = 25;
            runicTimer.color = Color.black;
            runicTimer.text = "\n" + (seconds % 60).ToString("f1");

        }
        else if (nearegen)
        {
            // The ammo prompt shows only for character values 1 and 5, and only while no countdown
            // is running.
            if (GetComponent<AvatarSetup>().returnchra() == 1 || GetComponent<AvatarSetup>().returnchra() == 5)
            {
                runicTimer.fontSize = 25;
                runicTimer.color = Color.black;
                runicTimer.text = "\n Press O to stock some ammo";
            }
        }

        // Escape unlocks the cursor and toggles the pause panel; a left click later relocks the
        // cursor when not paused.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Cursor.lockState = CursorLockMode.None;
            if (!pause)
            {
                pauseUI.SetActive(true); pause = true;
            }
            else
            {
                pauseUI.SetActive(false); pause = false;
            }
        }
        if (Input.GetMouseButton(0) && !pause)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
    }
    /// <summary>
    /// A hit counts only while the bullet still moves at 4 units per second or more. Character
    /// value 2 ignores all hits.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        GameObject otherObject = other.gameObject;
        if (avatarsetup.Charval == 2)
            return;
        if (otherObject.name == "17mm(Clone)")
        {
            if (other.attachedRigidbody.velocity.magnitude >= 4)
            {
                // Every client sees its own copy of the bullet touch this avatar, but only the
                // owner applies damage, so each hit counts once.
                if (PV.IsMine)
                {
                    Debug.Log("oooooof");
                    takeDamage(other.GetComponent<bulletinfo>().AD);
                }
            }
        }
        if (otherObject.name == "42mm(Clone)")
        {
            if (other.attachedRigidbody.velocity.magnitude >= 4)
            {
                if (PV.IsMine)
                {
                    Debug.Log("Mega oof");
                    takeDamage(other.GetComponent<bulletinfo>().AD);
                }
            }
        }

    }
    /// <summary>
    /// Starts a five second runic countdown that Update draws and ends with Blinkdeath.
    /// </summary>
    public void TimeMebihct()
    {
        timerEnd = Time.time + 5f;
        timing = true;
        Debug.Log(timing);
    }
    /// <summary>
    /// Clearing the flag also blanks the runic text, so a stale prompt doesn't stay behind.
    /// </summary>
    public void closenough(bool close)
    {
        if (close == false)
        {
            runicTimer.text = " "; //revert back to blank text when ya run away
        }
        near = close;
    }
    public void closetoregen(bool close)
    {
        if (close == false)
        {
            runicTimer.text = " "; //revert back to blank text when ya run away
        }
        nearegen = close;
    }

    /// <summary>
    /// Acts only on the owner and not for character value 2; each hit also flashes the avatar red
    /// on all clients for 0.3 s.
    /// </summary>
    public void takeDamage(int damage)
    {
        if (PV.IsMine && avatarsetup.Charval != 2)
        {

            currentHealth -= damage; // how damage is done
            StartCoroutine("Oofbutincolour");

        }
    }
    /// <summary>
    /// Called every second: drains 40 heat, then clamps to 0 through twice the limit. Example: heat
    /// 30 drops to -10 and is clamped to 0.
    /// </summary>
    private void AddCooldown()
    {
        if (cooldownLimit > 0)
        {
            cooldownLimit = cooldownLimit - cooldownPerSecond;
        }
        cooldownLimit = Mathf.Clamp(cooldownLimit, 0, 2 * avatarsetup.CooldownLimit);
    }
    /// <summary>
    /// Runs every 0.1 s while heat stays above 240, dealing (heat - limit) / 250 of HP per tick,
    /// capped at 400. Example: heat 290, limit 240, HP 100 gives 20 per tick. The stop test uses
    /// 240 whatever the role's limit, and below that limit the clamp gives 0 damage.
    /// </summary>
    private void OverheatTakeDamage()
    {
        if (cooldownLimit > 240)
        {
            currentHealth -= Mathf.Clamp(((cooldownLimit - avatarsetup.CooldownLimit) / 250) * (float)avatarsetup.HP, 0, 400);
        }
        else
        {
            CancelInvoke("OverheatTakeDamage");
        }
    }

    /// <summary>
    /// Ammo changes only on the client that controls this avatar.
    /// </summary>
    public void stockAmmo(int bullets)
    {
        if (PV.IsMine)
        {
            SetupAmmo = SetupAmmo + bullets;
        }
    }
    /// <summary>
    /// Owner-only counterpart of stockAmmo.
    /// </summary>
    public void giveAmmo(int bullets)
    {
        if (PV.IsMine)
        {
            SetupAmmo = SetupAmmo - bullets;
        }
    }
    void LeaveGame()
    {
        gamesetup.GS.DC();

    }
    public int myrole()
    {
        return Playerinfo.PI.role;
    }
    /// <summary>
    /// Switches the runic text between transparent and opaque every 0.5 s and ends transparent
    /// after three seconds.
    /// </summary>
    IEnumerator Blinkdeath()
    {

        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        Debug.Log("?????");
        StopCoroutine("Blinkdeath");
    }

    /// <summary>
    /// Hit flash: red on every client, then Turnwhite restores the team or owner colour 0.3 s
    /// later.
    /// </summary>
    IEnumerator Oofbutincolour()
    {
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.3f);
        PV.RPC("Turnwhite", RpcTarget.All);
        StopCoroutine("Oofbutincolour");
    }

    /// <summary>
    /// Counts 5 down to 0 in one-second steps.
    /// </summary>
    IEnumerator Startext()
    {
        PV.RPC("Displayl", RpcTarget.All, 5);
        yield return new WaitForSeconds(1);
        PV.RPC("Displayl", RpcTarget.All, 4);
        yield return new WaitForSeconds(1);
        PV.RPC("Displayl", RpcTarget.All, 3);
        yield return new WaitForSeconds(1);
        PV.RPC("Displayl", RpcTarget.All, 2);
        yield return new WaitForSeconds(1);
        PV.RPC("Displayl", RpcTarget.All, 1);
        yield return new WaitForSeconds(1);
        PV.RPC("Displayl", RpcTarget.All, 0);
        StopCoroutine("Startext");
        PV.RPC("Displayl", RpcTarget.All, 0);//Juer in case.

    }
    [PunRPC]
    private void Turnred()
    {
        MS.sharedMaterial = NolagMatArr[2];
    }

    [PunRPC]
    public void Turnwhite()
    {
        if (Team == 1)
        {
            MS.sharedMaterial = NolagMatArr[0];
            if (PV.IsMine)//Meant for helping me know what I am.
            {
                MS.sharedMaterial = NolagMatArr[3];
            }
        }
        else
        {
            MS.sharedMaterial = NolagMatArr[1];
            if (PV.IsMine)//Meant for helping me know what I am.
            {
                MS.sharedMaterial = NolagMatArr[3];
            }
        }
    }
    /// <summary>
    /// Uses material rather than sharedMaterial, so Unity gives this renderer its own material
    /// instance and other avatars that share the asset keep their colour.
    /// </summary>
    [PunRPC]
    void Deadcolour()
    {
        MS.material.color = Color.black;
    }

    [PunRPC]
    void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Runs on every client through the RPC, and each client spawns a local bullet that is
    /// destroyed after 3 s.
    /// </summary>
    [PunRPC]
    void Shoot() //Bullet 'object' is instantiated
    {
        if (!ded)
        {
            if (doubledamage)
            {
                GameObject bullet = Instantiate(prefab);
                // Spawn point is 0.1 up and 0.43 forward in bulletorg's rotated frame, added to
                // the avatar's position.
                bullet.transform.position = transform.position + bulletorg.TransformDirection(new Vector3(0f, 0.1f, 0.43f));
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 20;
                Destroy(bullet, 3f);
            }
            else
            {
                GameObject bullet = Instantiate(prefab);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(new Vector3(0f, 0.1f, 0.43f));
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 10;
                Destroy(bullet, 3f);
            }
        }
    }
    /// <summary>
    /// Large round: spawned one unit ahead along bulletorg's forward, and it lives 2 s.
    /// </summary>
    [PunRPC]
    void ShootLarge() //Bullet 'object' is instantiated
    {
        if (!ded)
        {
            if (doubledamage)
            {
                GameObject bullet = Instantiate(prefab1);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 200;
                Destroy(bullet, 2f);
            }
            else
            {
                GameObject bullet = Instantiate(prefab1);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 100;
                Destroy(bullet, 2f);
            }
        }
    }
    /// <summary>
    /// The missile takes bulletorg's rotation and a forward velocity shifted on each axis by up to
    /// spread; each client draws its own random offsets.
    /// </summary>
    [PunRPC]
    void ShootaMissile()
    {
        GameObject bullet = Instantiate(Missile);
        bullet.transform.position = transform.position;
        bullet.transform.rotation = bulletorg.transform.rotation;
        bullet.GetComponent<Rigidbody>().velocity = (bulletorg.transform.forward + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), Random.Range(-spread, spread))) * bulletspeed;
        Destroy(bullet, 3f);
    }
    /// <summary>
    /// Runs on every client, but only the avatar's owner writes the number; 0 or less clears the
    /// text.
    /// </summary>
    [PunRPC]
    void Displayl(int count)
    {
        if (!PV.IsMine)
        {
            return;
        }
        if (count > 0)
        {
            Gametext.text = count.ToString();
        }
        else
        {
            Gametext.text = "";
        }
    }
}
