/*
 * Applies the stun skill's hit to enemies that enter the stun collider. Each contact starts a
 * coroutine that waits 0.175 seconds and then reads the enemy that matches the collider's tag. It
 * then calls PlayerSwordmanSkillScript.Hit with the name Stun, which applies 5 damage, push 0.25
 * and a 5 second stun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StunHitScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanSkillScript swordmanSkill;
    
    
    void OnTriggerEnter(Collider other) {
        StartCoroutine(IeHitEnemy(other));
    }
    
    IEnumerator IeHitEnemy(Collider other) {
        yield return new WaitForSeconds(0.175f);

        // A destroyed object compares equal to null in Unity, so a target removed during the wait
        // is skipped.
        if (other != null) {
            if (other.tag == "Enemy") { 
                swordmanSkill.Hit(other.GetComponent<EnemyColliderDetectionScript>().Enemy, "Stun");
            }

            else if (other.tag == "TerritoryEnemy") { 
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy, "Stun");
            }

            else if (other.tag == "Dorzan") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan, "Stun");
            }

            else if (other.tag == "FireLord") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord, "Stun");
            }

            else if (other.tag == "DamienTrevil") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien, "Stun");
            }
        }
    }
}
