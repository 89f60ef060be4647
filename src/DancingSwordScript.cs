/*
 * Applies the dancing-sword skill's damage to enemies that enter one of its trigger colliders.
 * Each contact starts a coroutine that waits 0.175 seconds. It then reads the enemy component that
 * matches the collider's tag and passes it to PlayerSwordmanSkillScript.Hit together with this
 * collider's index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DancingSwordScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanSkillScript swordmanSkill;
    
    /// <summary>
    /// Position of this collider among the skill's colliders; it is sent unchanged with every hit
    /// so the three-argument Hit overloads can forward it to PlayerAttack.
    /// </summary>
    [SerializeField] private int dancingSwordColliderIndex;
    
    
    void OnTriggerEnter(Collider other) {
        StartCoroutine(IeHitEnemy(other));
    }
    
    /// <summary>
    /// The hit lands 0.175 seconds after contact. If the other object is destroyed during the wait,
    /// Unity's overloaded null comparison reports it as null and no hit is applied.
    /// </summary>
    IEnumerator IeHitEnemy(Collider other) {
        yield return new WaitForSeconds(0.175f);

        if (other == null) {
            yield break;
        }

        if (other.tag == "Enemy") {
            swordmanSkill.Hit(other.GetComponent<EnemyColliderDetectionScript>().Enemy, "DancingSword", dancingSwordColliderIndex);
        }
        else if (other.tag == "TerritoryEnemy") {
            // Every tag except Enemy reads its target from TerritoryEnemyColliderDetectionScript,
            // each from a different property; any other tag does nothing.
            swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy, "DancingSword", dancingSwordColliderIndex);
        }
        else if (other.tag == "Dorzan") {
            swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan, "DancingSword", dancingSwordColliderIndex);
        }
        else if (other.tag == "FireLord") {
            swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord, "DancingSword", dancingSwordColliderIndex);
        }
        else if (other.tag == "DamienTrevil") {
            swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien, "DancingSword", dancingSwordColliderIndex);
        }
    }
}
