/*
 * An ammo zone: entering shows a U prompt to guards. Pressing U starts GiveBullets, which adds 8
 * stock ammo every 3 seconds until the avatar leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class topoftheisland : MonoBehaviour
{
    bool Started;
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<AvatarCom>() == null)
        {
            Debug.Log("Hello?");
            return;
        }

        if (other.GetComponent<AvatarCom>().myrole() == Role.GUARD)
        {
            other.GetComponent<AvatarCom>().Gametext.text = "\n Press U to get large bullets.";
        }

        Started = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (Input.GetKeyDown(KeyCode.U) && other.GetComponent<AvatarCom>() != null)
        {
            // The coroutine body runs up to its first yield right here, before Started becomes
            // true, so the first press passes its check. Later presses see true and end at once.
            StartCoroutine("GiveBullets", other);
            other.GetComponent<AvatarCom>().Gametext.text = "Leave the area to stop getting bullets";
            Started = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "bullets" && other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().runicTimer.text = "";
            other.GetComponent<AvatarCom>().Gametext.text = "";
            // Stopping by name ends every GiveBullets coroutine on this behaviour, not just this
            // avatar's.
            StopCoroutine("GiveBullets");
            Started = false;
        }
    }

    IEnumerator GiveBullets(Collider other)
    {
        if (!Started)
        {
            Started = false;
            for(; ; )
            {
                yield return new WaitForSeconds(3);
                other.GetComponent<AvatarCom>().stockAmmo(8);
            }
        }
    }
}
