/*
 * Applies the area slash's hit the moment an enemy's collider enters the slash collider, with no
 * delay, unlike the stab and stun hit scripts. The collider's tag decides which enemy component is
 * read and which Hit overload of PlayerSwordmanSkillScript receives it under the name Slash.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlashHitScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanSkillScript swordmanSkill;
    
    
    void OnTriggerEnter(Collider other) {
        if (other != null) {
            if (other.tag == "Enemy") { 
                swordmanSkill.Hit(other.GetComponent<EnemyColliderDetectionScript>().Enemy, "Slash");
            }

            else if (other.tag == "TerritoryEnemy") { 
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy, "Slash");
            }

            else if (other.tag == "Dorzan") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan, "Slash");
            }

            else if (other.tag == "FireLord") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord, "Slash");
            }

            else if (other.tag == "DamienTrevil") {
                swordmanSkill.Hit(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien, "Slash");
            }
        }
    }
}
