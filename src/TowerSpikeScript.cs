/*
 * Damages every enemy inside its trigger once a second, each hit for half the linked tower's
 * damage. Colliders tagged "Enemy" are added on trigger enter, with duplicates rejected by
 * ValidateEnemyList, and removed on exit. Destroyed entries are pruned in FixedUpdate, and the
 * damage loop also skips null entries, so a destroyed enemy is never hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerSpikeScript : MonoBehaviour
{
    [SerializeField]
    private TowerScript tower;
    private List<GameObject> enemyList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // Starts the once-a-second damage loop, which runs for the object's lifetime.
        HitEnemy();
    }

    // every frame
    void FixedUpdate()
    {
        if (enemyList != null && enemyList.Count > 0)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i] == null)
                {
                    enemyList.RemoveAt(i);
                }
            }
        }
    }

    // trigger enter
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" && ValidateEnemyList(other.gameObject))
        {
            if (enemyList != null)
                enemyList.Add(other.gameObject);
        }
    }

    // trigger exit
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy")
        {
            if (enemyList != null)
                enemyList.Remove(other.gameObject);
        }
    }

    // tower functions 
    void HitEnemy()
    {
        StartCoroutine(IeHitEnemy());
    }

    /// <summary>
    /// Returns false when the enemy is already listed, so one enemy is counted once even if it
    /// enters the trigger again.
    /// </summary>
    private bool ValidateEnemyList(GameObject _enemy)
    {
        if (enemyList != null)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (_enemy == enemyList[i])
                    return false;
            }
        }

        return true;
    }

    // ienumerator
    IEnumerator IeHitEnemy()
    {
        while (true)
        {
            // The first hit comes one second after Start, then every second after that.
            yield return new WaitForSeconds(1);

            if (enemyList != null && enemyList.Count > 0)
            {
                for (int i = 0; i < enemyList.Count; i++)
                {
                    if (enemyList[i] != null)
                    {
                        // Integer halving rounds down: a tower damage of 8 deals 4, and 7 deals 3.
                        enemyList[i].GetComponent<EnemyColliderDetectionScript>().Enemy.Hitted(tower.Damage / 2, false, false);
                    }
                }
            }
        }
    }

}
