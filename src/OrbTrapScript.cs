/*
 * A one-shot trap that waits one second, plays its attack animation, then opens its collider for
 * just 0.1 s so that a Player-tagged collider entering in that window takes damage, and destroys
 * itself 0.3 s later. Damage and the poison and magic flags are set through write-only properties
 * and are read only when a hit lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class OrbTrapScript : MonoBehaviour
{

    private int damage = 30;

    public int Damage { set { damage = value; } }

    private bool isPoison;
    public bool IsPoison { set { isPoison = value; } }

    private bool isMagic;
    public bool IsMagic { set { isMagic = value; } }

    [SerializeField]
    private Animator orbTrapAnim;

    private void Start()
    {
        // The collider starts disabled so that nothing is hit before the timed window opens.
        GetComponent<Collider>().enabled = false;

        StartCoroutine(IeAttack());
    }

    private IEnumerator IeAttack()
    {
        //몬스터 업더니 올라온다.
        yield return new WaitForSeconds(1f);

        orbTrapAnim.SetTrigger("IsAttack");

        yield return new WaitForSeconds(0.2f);
        GetComponent<Collider>().enabled = true;

        yield return new WaitForSeconds(0.1f);
        GetComponent<Collider>().enabled = false;

        Destroy(gameObject, 0.3f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // InGameManager is checked first; if neither manager exists, the hit is ignored.
            if (InGameManager.manager != null)
            {
                InGameManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }
            else if (MainBuildingManager.manager != null)
            {
                MainBuildingManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }
        }
    }
}
