/*
 * A healing zone: each Avatar-tagged collider that enters gets its own heal coroutine. Coroutines
 * are tracked per collider, so leaving stops only that one. While inside, avatars are flagged as
 * near regen. Characters whose returnchra() is 1 or 5 can press O to get 500 ammo after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class regen : MonoBehaviour
{
    /// <summary>
    /// Shared by all colliders, so one O refill blocks refills for everyone until any Avatar enters
    /// again.
    /// </summary>
    bool filled;
    Dictionary<Collider, Coroutine> healing = new Dictionary<Collider, Coroutine>();
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Avatar")
        {
            Debug.Log(other.tag);
            healing[other] = StartCoroutine(Healwait(other));
            filled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Coroutine running;
        if (healing.TryGetValue(other, out running))
        {
            if (running != null)
            {
                StopCoroutine(running);
            }
            healing.Remove(other);
        }
        if (other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().closetoregen(false);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // Checks for AvatarSetup but then uses AvatarCom, so both must be on the collider.
        if (other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }

        other.GetComponent<AvatarCom>().closetoregen(true);
        if (other.GetComponent<AvatarSetup>().returnchra() == 1 || other.GetComponent<AvatarSetup>().returnchra() == 5)
        {

            if (Input.GetKeyDown(KeyCode.O) && !filled)
            {
                StartCoroutine(StockWait(other));
                filled = true;
            }
        }
    }

    private IEnumerator Healwait(Collider other)
    {
        // Adds 5% of maxHP every 0.5 seconds while health is below max; for example, maxHP 100
        // starting from 40 takes 12 adds, about 6 seconds.
        while(other.GetComponent<AvatarCom>().currentHealth < other.GetComponent<AvatarSetup>().maxHP)
        {
            other.GetComponent<AvatarCom>().currentHealth += other.GetComponent<AvatarSetup>().maxHP * 0.05f;
            yield return new WaitForSeconds(0.5f);
        }
        
    }

    private IEnumerator StockWait(Collider other)
    {
        yield return new WaitForSeconds(5f);
        other.GetComponent<AvatarCom>().stockAmmo(500);
        Debug.Log("Done");
    }
}
