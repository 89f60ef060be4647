/*
 * A homing projectile that eases toward its assigned target every physics step and, on touching an
 * Enemy-tagged collider, applies its damage through that enemy's detection component and destroys
 * itself; it also destroys itself as soon as the target is gone.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BulletScript : MonoBehaviour
{

    private GameObject target;

    public GameObject Target { set { target = value; } }

    private int damage = 20;

    public int Damage { set { damage = value; } }

    private void FixedUpdate()
    {
        if (target)
        {
            // Each step covers deltaTime*4 of the remaining gap, e.g. about 8% at a 0.02 s step,
            // so the bullet slows as it closes in.
            transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * 4);

            Vector3 dir = target.transform.position - transform.position;

            float angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyColliderDetectionScript>().Enemy.Hitted(damage, false,false);

            Destroy(gameObject);
        }
    }
}
