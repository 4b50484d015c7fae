/*
 * A lift zone: avatars inside are flagged as close enough. A guard pressing U waits 7 seconds with
 * a message and is then moved to tops. Leaving the trigger first cancels the move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uptheisland : MonoBehaviour
{
    public Transform tops;

    private void OnTriggerStay(Collider other)
    {
        // Checks for AvatarSetup but calls AvatarCom next, so avatars need both.
        if (other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }


        other.GetComponent<AvatarCom>().closenough(true);

        if (other.GetComponent<AvatarSetup>().returnchra() == Role.GUARD)
        {

            if (Input.GetKeyDown(KeyCode.U))
            {
                Debug.Log("You can you up nibba");
                StartCoroutine("TakeSevenSeconds", other);
            }

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().closenough(false);
            other.GetComponent<AvatarCom>().Gametext.text = "";
            // Stops every TakeSevenSeconds coroutine on this behaviour, so any avatar leaving
            // cancels all pending lifts.
            StopCoroutine("TakeSevenSeconds");
        }

    }

    IEnumerator TakeSevenSeconds(Collider other)
    {
        other.GetComponent<AvatarCom>().Gametext.text = "Just imagine it's going up. \n Give it 7 seconds.";
        yield return new WaitForSeconds(7);
        other.GetComponent<AvatarCom>().Gametext.text = "";
        other.transform.position = tops.position;
        StopCoroutine("TakeSevenSeconds");
    }

}
