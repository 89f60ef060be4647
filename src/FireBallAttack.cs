/*
 * Homing projectile that slides toward its target on each physics step, turns to face it, and on
 * touching the player deals damage through whichever game manager is present.
 */
using UnityEngine;

public class FireBallAttack : MonoBehaviour
{
    private GameObject target;
    private int damage = 20;
    private bool isPoison = false;
    private bool isMagic = false;
    [SerializeField]
    private Animator fireBallAnim = null;

    // Property
    public GameObject Target
    {
        set { target = value; }
    }
    public int Damage
    {
        set { damage = value; }
    }
    public bool IsPoison
    {
        set { isPoison = value; }
    }
    public bool IsMagic
    {
        set { isMagic = value; }
    }

    /// <summary>
    /// The Lerp moves a fixed share of the remaining distance each step; with a 0.02 s step that is
    /// 10%, so the ball slows as it closes in. The facing angle comes from the x/z difference and
    /// is written to local z.
    /// </summary>
    void FixedUpdate()
    {
        if (target)
        {
            transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * 5);

            Vector3 difference = target.transform.position - transform.position;
            float rotationZ = Mathf.Atan2(difference.z, difference.x) * Mathf.Rad2Deg;
            transform.localEulerAngles = new Vector3(0, 0, rotationZ);
        }
        else
        {
            // A missing or destroyed target removes the projectile.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only colliders tagged "Player" are affected; other triggers are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (InGameManager.manager != null)
            {
                InGameManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }
            else if (MainBuildingManager.manager != null)
            {
                MainBuildingManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
            }
            // Destroy takes effect at the end of the frame, so the collider is switched off first.
            GetComponent<Collider>().enabled = false;
            Destroy(gameObject);
        }
    }
}
