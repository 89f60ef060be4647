/*
 * Tracks what is inside this object's trigger. A collider tagged "Player" sets the flag read
 * through IsSkill, and colliders tagged "Tower" are kept in a list without duplicates while they
 * stay inside. TowerStunSkill applies the given damage to every tower currently in that list. The
 * flag and the list change only through Unity's trigger enter and exit callbacks, so they reflect
 * the last events received.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillScript : MonoBehaviour
{
    [SerializeField]
    EnemyScript enemy;
    [SerializeField]
    Animator enemySkillAnim;

    bool isSkill;
    List<TowerScript> collideWithTower = new List<TowerScript>();

    //getter setter region
    #region
    public Animator EnemySkillAnim
    {
        get { return enemySkillAnim; }
    }

    public bool IsSkill
    {
        get { return isSkill; }
    }
    public List<TowerScript> ColliderWithTower
    {
        get { return collideWithTower; }
    }
    #endregion

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isSkill = true;
        }
        else if (other.tag == "Tower")
        {
            // A tower already in the list is skipped, so each overlapping tower is hit once per
            // TowerStunSkill call.
            for (int i = 0; i < collideWithTower.Count; i++)
            {
                if (collideWithTower[i] == other.GetComponent<TowerScript>())
                    return;
            }

            collideWithTower.Add(other.GetComponent<TowerScript>());
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isSkill = false;
        }
        else if (other.tag == "Tower")
        {
            collideWithTower.Remove(other.GetComponent<TowerScript>());
        }
    }

    public void TowerStunSkill(int _damage)
    {
        // Walks the list as it stands at call time; an empty list deals no damage.
        for (int i = 0; i < ColliderWithTower.Count; i++)
        {
            ColliderWithTower[i].DecreaseTowerHealth(_damage);
        }
    }
}
