/*
 * Applies the stab skill's hit to enemies that enter the stab collider. Each contact starts a
 * coroutine that waits 0.175 seconds. If the other object still exists, the coroutine reads the
 * enemy from the tagged collider's detection component and calls PlayerSwordmanSkillScript.Hit
 * with the name Stab, which applies 50 damage and push 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StabHitScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanSkillScript swordmanSkill;
            
    
    void OnTriggerEnter(Collider other) {
        StartCoroutine(IeHitEnemy(other));
    }
    
    IEnumerator IeHitEnemy(Collider other) {
        yield return new WaitForSeconds(0.175f);

        if (other != null) {
            if (other.tag == "Enemy") { 
                swordmanSkill.Hit(other.GetComponent<EnemyColliderDetectionScript>().Enemy, "Stab");
            }

            else if (other.tag == "TerritoryEnemy") { 
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy, "Stab");
            }

            else if (other.tag == "Dorzan") {
                // Tags other than Enemy read the matching property of
                // TerritoryEnemyColliderDetectionScript; an unlisted tag does nothing.
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan, "Stab");
            }

            else if (other.tag == "FireLord") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord, "Stab");
            }

            else if (other.tag == "DamienTrevil") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien, "Stab");
            }
        }
    }
}
