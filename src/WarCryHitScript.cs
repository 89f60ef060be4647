/*
 * Applies the war cry to every tagged enemy that enters its area collider, with no delay. Rather
 * than dealing damage, it calls the GiveBuff overload for the enemy type under the name WarCry,
 * which hands a 3 second buff to PlayerAttack.GiveBuffEnemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarCryHitScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanSkillScript swordmanSkill;
    
    
    void OnTriggerEnter(Collider other) {
        if (other != null) {
            if (other.tag == "Enemy") { 
                swordmanSkill.GiveBuff(other.GetComponent<EnemyColliderDetectionScript>().Enemy, "WarCry");
            }

            else if (other.tag == "TerritoryEnemy") { 
                swordmanSkill.GiveBuff(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy, "WarCry");
            }

            else if (other.tag == "Dorzan") {
                swordmanSkill.GiveBuff(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan, "WarCry");
            }

            else if (other.tag == "FireLord") {
                swordmanSkill.GiveBuff(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord, "WarCry");
            }

            else if (other.tag == "DamienTrevil") {
                swordmanSkill.GiveBuff(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien, "WarCry");
            }
        }
    }
}
