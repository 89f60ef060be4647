/*
 * Spawns a wave of enemies or bosses on request from a coroutine started when the component is
 * enabled, which polls every frame. Setting IsSpawn to true begins a wave: the flag clears, the
 * counter and list reset, and maxEnemy copies of the first Enemy or Boss prefab appear two seconds
 * apart, each parented and given the destination points and a reference to this spawner. Spawning
 * waits while InGameManager reports "Pause". Since this class only adds to EnemyList, IsEmpty can
 * turn true only after entries are removed from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemyScript : MonoBehaviour
{
    [SerializeField]
    GameObject[] Enemy;
    [SerializeField]
    GameObject[] Boss;
    [SerializeField]
    Transform[] destinationPoint1;
    /// <summary>
    /// Scratch reference to the instance being set up in the current spawn step.
    /// </summary>
    GameObject tempObj;
    [SerializeField]
    Transform enemyMainBuildingParent;
    [SerializeField]
    bool isSpawn;
    [SerializeField]
    bool isBoss;
    /// <summary>
    /// Number spawned in the current wave; IsEmpty compares it with maxEnemy.
    /// </summary>
    int enemyCount = 0;
    [SerializeField]
    int maxEnemy = 3;

    List<GameObject> enemyList = new List<GameObject>();

    //getter setter region
    #region
    public int MaxEnemy
    {
        set
        {
            maxEnemy = value;
        }
    }

    public bool IsSpawn
    {
        get { return isSpawn; }
        set { isSpawn = value; }
    }

    public bool IsBoss
    {
        get { return isBoss; }
        set { isBoss = value; }
    }

    public List<GameObject> EnemyList
    {
        get { return enemyList; }
        set { enemyList = value; }
    }
    #endregion

    void OnEnable()
    {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            if (isSpawn)
            {
                // Clearing the flag first makes each request run one wave; setting IsSpawn again
                // mid-wave is only seen after the current wave's loop ends.
                isSpawn = false;
                enemyCount = 0;
                // A new list replaces the old one, so objects from an earlier wave are no longer
                // tracked here.
                enemyList = new List<GameObject>();

                if (isBoss)
                {
                    for (int i = 0; i < maxEnemy; i++)
                    {
                        // The delay comes before each spawn, so the first enemy appears two
                        // seconds after the request and a wave of 3 takes about 6 seconds plus any
                        // paused time.
                        yield return new WaitForSeconds(2f);

                        // Holds the spawn while paused; the check just after always passes, since
                        // no yield sits between them.
                        while (InGameManager.manager.MenuStatus == "Pause")
                        {
                            yield return null;
                        }

                        if (InGameManager.manager.MenuStatus != "Pause")
                        {
                            enemyCount++;
                            tempObj = Instantiate(Boss[0], transform.position, Quaternion.identity);
                            tempObj.transform.SetParent(enemyMainBuildingParent);
                            tempObj.GetComponent<EnemyScript>().Destination = destinationPoint1;
                            tempObj.GetComponent<EnemyScript>().Spawner = this;
                            // Rotation is reset after SetParent, so each instance matches the
                            // parent's orientation.
                            tempObj.transform.localEulerAngles = Vector3.zero;
                            enemyList.Add(tempObj);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < maxEnemy; i++)
                    {
                        yield return new WaitForSeconds(2f);

                        while (InGameManager.manager.MenuStatus == "Pause")
                        {
                            yield return null;
                        }

                        if (InGameManager.manager.MenuStatus != "Pause")
                        {
                            enemyCount++;
                            tempObj = Instantiate(Enemy[0], transform.position, Quaternion.identity);
                            tempObj.transform.SetParent(enemyMainBuildingParent);
                            tempObj.GetComponent<EnemyScript>().Destination = destinationPoint1;
                            tempObj.GetComponent<EnemyScript>().Spawner = this;
                            tempObj.transform.localEulerAngles = Vector3.zero;
                            enemyList.Add(tempObj);
                        }
                    }
                }
            }

            yield return null;
        }

    }

    public bool IsEmpty()
    {
        // enemyCount reaching maxEnemy shows the wave finished spawning, and an empty list shows
        // none remain. Before any wave enemyCount is 0, so this is false unless maxEnemy is 0.
        if (enemyCount == maxEnemy && enemyList.Count == 0)
        {
            return true;
        }
        return false;
    }
}
