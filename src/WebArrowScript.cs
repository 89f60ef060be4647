/*
 * Drives a debuff arrow projectile that lives 0.25 s unless it hits something. Hitting a tagged
 * enemy applies a WebArrow debuff for the set duration, while hitting Environment only stops the
 * arrow. Either kind of hit stops the rigidbody and turns off the collider. It also parents the
 * arrow to what it struck so it sticks there, and destroys it 0.5 s later.
 */
using System.Collections;
using UnityEngine;

public class WebArrowScript : MonoBehaviour {

    float duration;
    /// <summary>
    /// Set on any handled hit. Start reads it after its wait to decide whether a missed arrow is
    /// removed.
    /// </summary>
    bool isHit;
    bool isCritical;

    public float Duration { set { duration = value; } }
    public bool IsCritical { set { isCritical = value; } }

    /// <summary>
    /// A hit before the wait ends sets isHit and schedules its own destruction, so this path
    /// removes only arrows that hit nothing. A target reached after 0.25 s is never hit, because
    /// the object is already gone.
    /// </summary>
    IEnumerator Start() {
        yield return new WaitForSeconds(0.25f);
        if(!isHit) {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag == "Enemy") {
            other.GetComponent<EnemyColliderDetectionScript>().Enemy.DeBuff("WebArrow", duration);
            // Zeroing velocity and disabling the collider stop the arrow moving and stop new
            // trigger contacts after this first debuff.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            // Parenting makes the stuck arrow follow the target until its delayed destruction.
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }else if(other.tag == "TerritoryEnemy") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy.DeBuff("WebArrow", duration);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }else if(other.tag == "Dorzan") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan.DeBuff("WebArrow", duration);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }else if(other.tag == "FireLord") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord.DeBuff("WebArrow", duration);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }else if(other.tag == "DamienTrevil") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien.DeBuff("WebArrow", duration);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }
        else if(other.tag == "Environment") {
            // Environment hits run the same stop, stick and destroy steps, only without a debuff.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Collider>().enabled = false;
            transform.SetParent(other.transform);
            isHit = true;
            Destroy(this.gameObject, 0.5f);
        }
    }

}
