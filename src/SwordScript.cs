/*
 * Routes hits from the basic sword collider. When another collider enters, its tag picks the enemy
 * component and the matching PlayerSwordmanAttackScript method, which pushes the enemy through
 * PlayerAttack. One story object is handled here as well: touching the collider named
 * Collider-Trunk hides StoryObjectChapter1[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordScript : MonoBehaviour
{
    [SerializeField] private PlayerSwordmanAttackScript playerSwordmanAtk;
    
    
    void OnTriggerEnter(Collider other) {
        if (other != null) {
            if (other.tag == "Enemy") { 
                playerSwordmanAtk.Hit(other.GetComponent<EnemyColliderDetectionScript>().Enemy);
            }

            else if (other.tag == "TerritoryEnemy") { 
                playerSwordmanAtk.HitTerritoryEnemy(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy);
            }

            else if (other.tag == "Dorzan") {
                playerSwordmanAtk.HitDorzan(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan);
            }

            else if (other.tag == "FireLord") {
                playerSwordmanAtk.HitFireLord(other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord);
            }

            else if (other.tag == "DamienTrevil") {
                playerSwordmanAtk.HitDamien(other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien);
            }
            
            else if (other.tag == "Story" && InGameManager.manager != null) {
                // This is reached only when InGameManager exists, and among story objects only the
                // name Collider-Trunk does anything.
                if (other.name == "Collider-Trunk") {
                    InGameManager.manager.StoryObjectChapter1[1].SetActive(false);
                }
            }
        }
    }
}
