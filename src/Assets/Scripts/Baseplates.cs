/*
 * Damages the parent Base when tagged projectiles enter this trigger, then destroys those
 * projectiles. Objects tagged mycan deal a fixed 1250 when moving at 2 units per second or faster.
 * Objects tagged bigbullets or bullets deal the amount in their bulletinfo AD field.
 */
using UnityEngine;
using Photon.Pun;

public class Baseplates : MonoBehaviour
{
    private Baseplates BP;
    [SerializeField]
    private bool isBottom; // Check if bullet touches bottom to resolve and take damage from enemy 250*5

    void Start()
    {
        BP = GetComponent<Baseplates>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "mycan" && other.attachedRigidbody != null)
        {
            if (other.attachedRigidbody.velocity.magnitude >= 2f)
            {
                BP.GetComponentInParent<Base>().TakeDamage(1250);
            }
        }
        else if (other.tag == "bigbullets" && other.attachedRigidbody != null)
        {
            // A velocity magnitude is never negative, so any bigbullets hit with a rigidbody deals
            // damage.
            if (other.attachedRigidbody.velocity.magnitude >= 0f)
            {
                BP.GetComponentInParent<Base>().TakeDamage(other.GetComponent<bulletinfo>().AD);
            }
        }
        else if (other.tag == "bullets" && other.attachedRigidbody != null) //Can use else if since else the variable wont take place
        {
            if (other.attachedRigidbody.velocity.magnitude >= 0f)
            {
                BP.GetComponentInParent<Base>().TakeDamage(other.GetComponent<bulletinfo>().AD);
            }
        }
        // Destruction runs for these tags even without a rigidbody or below the speed threshold,
        // and in those cases no damage is dealt.
        if (other.tag == "mycan" || other.tag == "bigbullets" || other.tag == "bullets")
        {
            Destroy(other.gameObject);
        }
    }
}
