/*
 * Creates a delayed area effect. Its collider stays off for the delay. Then the collider turns on,
 * the explosion animation is triggered and the object is destroyed half a second later. During
 * that half second, each tagged enemy it overlaps gets a FearBomb debuff for the set duration. A
 * matching story collider instead deactivates a chapter-one story object.
 */
using System.Collections;
using UnityEngine;

public class FearBombScript : MonoBehaviour {

    float duration;
    [SerializeField] Animator fearBombAnim;
    float delayDuration = 1f;

    public float Duration { set { duration = value; } }
    public float DelayDuration { set { delayDuration = value; } }

    /// <summary>
    /// Runs on the first frame after spawning. Setters called right after Instantiate still take
    /// effect, because delayDuration is read here and duration only on contact. The collider is off
    /// first so nothing is hit before the explosion.
    /// </summary>
    IEnumerator Start() {
        GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(delayDuration);
        GetComponent<Collider>().enabled = true;
        fearBombAnim.SetTrigger("Explode");
        Destroy(gameObject, 0.5f);
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag == "Enemy") {
            // The Enemy tag goes through EnemyColliderDetectionScript. Every other tag reads its
            // own field of TerritoryEnemyColliderDetectionScript.
            other.GetComponent<EnemyColliderDetectionScript>().Enemy.DeBuff("FearBomb", duration);
            // The collider stays on after a hit, so one bomb can debuff several targets. Each new
            // overlap reparents it to the latest target.
            transform.SetParent(other.transform);
        }else if(other.tag == "TerritoryEnemy") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy.DeBuff("FearBomb", duration);
            transform.SetParent(other.transform);
        }else if(other.tag == "Dorzan") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan.DeBuff("FearBomb", duration);
            transform.SetParent(other.transform);
        }else if(other.tag == "FireLord") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord.DeBuff("FearBomb", duration);
            transform.SetParent(other.transform);
        }else if(other.tag == "DamienTrevil") {
            other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien.DeBuff("FearBomb", duration);
            transform.SetParent(other.transform);
        }
        else if(other.tag == "Story" && InGameManager.manager != null && other.name == "Collider-Trunk") {
            InGameManager.manager.StoryObjectChapter1[1].SetActive(false);
        }
    }

}
