/*
 * Spawns a short-lived trap whose collider is live only from 0.5 s to 0.6 s after Start, then
 * removes the object 0.3 s later. A player entering the trigger during that window gets repeated
 * damage from a coroutine. Damage, poison and magic are set through write-only properties and
 * passed along with every hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireTrapScript : MonoBehaviour
{
    /// <summary>
    /// Damage per hit, 30 unless replaced through Damage.
    /// </summary>
    int damage = 30;

    public int Damage
    {
        set { damage = value; }
    }

    bool isPoison;
    bool isMagic;
    public bool IsPoison
    {
        set { isPoison = value; }
    }
    public bool IsMagic
    {
        set { isMagic = value; }
    }

    [SerializeField] Animator orbTrapAnim;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the trap harmless until the timed window opens.
        GetComponent<Collider>().enabled = false;
        StartCoroutine(IeAttack());
    }

    IEnumerator IeAttack()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Collider>().enabled = true;

        yield return new WaitForSeconds(0.1f);
        GetComponent<Collider>().enabled = false;
        Destroy(gameObject, 0.3f);

    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine(IeMultiHit());
        }
    }
    IEnumerator IeMultiHit()
    {
        for (int i = 0; i < 10; ++i)
        {
            // InGameManager takes precedence; if neither manager exists, the hit is skipped but
            // the 0.1 s wait still runs.
            if (InGameManager.manager != null)
            {
                InGameManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }
            else if (MainBuildingManager.manager != null)
            {
                MainBuildingManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }

            yield return new WaitForSeconds(0.1f);
        }


        yield return null;
    }




}
