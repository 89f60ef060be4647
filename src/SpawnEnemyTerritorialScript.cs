/*
 * Keeps up to maxEnemy randomly chosen territorial enemies inside this object's BoxCollider area,
 * spawning from a coroutine that polls once per frame. It reads the menu status from InGameManager
 * when one exists, otherwise from MainBuildingManager, and spawns only while that status contains
 * "Play" or in story mode. Each spawn gets a random point within the box footprint, the box bounds
 * and a reference to this spawner, then joins the list. When the list fills, isSpawn turns off,
 * and RemoveEnemyFromList turns it back on only once the whole group is gone, so outside story
 * mode enemies return in batches unless IsSpawn is set from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemyTerritorialScript : MonoBehaviour
{
    [SerializeField]
    GameObject[] enemyKind;
    bool isFirstTime;

    [SerializeField]
    bool isStory;
    [SerializeField]
    int maxEnemy = 3;
    List<GameObject> enemyList = new List<GameObject>();
    /// <summary>
    /// Starts true so a non-story spawner fills at once; OnEnable turns it off in story mode, where
    /// spawning waits for IsSpawn to be set.
    /// </summary>
    bool isSpawn = true;

    //getter setter region
    #region
    public int enemyListCount
    {
        get { return enemyList.Count; }
    }
    public bool IsSpawn
    {
        set { isSpawn = value; }
    }
    #endregion

    void OnEnable()
    {
        if(isStory)
        {
            isSpawn = false;
        }

        StartCoroutine(IeSpawnEnemyTerritorial());
    }

    IEnumerator IeSpawnEnemyTerritorial()
    {
        while (true)
        {
            if (InGameManager.manager != null)
            {
                // Story mode ignores the menu status entirely.
                if (InGameManager.manager.MenuStatus.Contains("Play") || isStory)
                {
                    // Count and flag are checked before the wait and again after it, because the
                    // list, the flag or the menu status can change while waiting.
                    if (enemyList.Count < maxEnemy && isSpawn)
                    {
                        if (!isStory)
                        {
                            if (isFirstTime)
                            {
                                yield return new WaitForSeconds(Random.Range(1f, 3f));
                            }
                            else
                            {
                                yield return new WaitForSeconds(Random.Range(3f, 8f));
                            }
                        }
                        else
                        {
                            // Story mode waits only to the end of the frame, so a story group
                            // appears within a few frames.
                            yield return new WaitForEndOfFrame();
                        }

                        if (InGameManager.manager.MenuStatus.Contains("Play") || isStory)
                        {
                            if (enemyList.Count < maxEnemy && isSpawn)
                            {
                                // The integer Random.Range excludes its maximum, so the index
                                // spans 0 to Length - 1.
                                GameObject tempObj = Instantiate(enemyKind[Random.Range(0, enemyKind.Length)], transform.position, Quaternion.identity);
                                tempObj.transform.SetParent(transform);

                                Vector3 tempPos = transform.position;
                                // The X range uses size.x and the Z range uses size.y, both halved
                                // around the spawner's world position; at x = 10 with size.x = 4,
                                // enemies land between 8 and 12. The collider's local size is used
                                // without the transform's scale.
                                tempPos.x = Random.Range((transform.position.x - GetComponent<BoxCollider>().size.x / 2), (transform.position.x + GetComponent<BoxCollider>().size.x / 2));
                                tempPos.z = Random.Range((transform.position.z - GetComponent<BoxCollider>().size.y / 2), (transform.position.z + GetComponent<BoxCollider>().size.y / 2));
                                // Only the first child is moved; the spawned root stays at the
                                // spawner's position, and the child's script gets the same
                                // rectangle as its bounds.
                                tempObj.transform.GetChild(0).transform.position = tempPos;

                                tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().InitiatePosition((transform.position.x - GetComponent<BoxCollider>().size.x / 2), (transform.position.x + GetComponent<BoxCollider>().size.x / 2), (transform.position.z - GetComponent<BoxCollider>().size.y / 2), (transform.position.z + GetComponent<BoxCollider>().size.y / 2));

                                // Rotation and scale are reset relative to this spawner after
                                // parenting; y copies x, so the local scale always ends as
                                // (1,1,1).
                                tempObj.transform.localEulerAngles = Vector3.zero;

                                Vector3 tempScale = tempObj.transform.localScale;
                                tempScale.x = 1;
                                tempScale.y = tempScale.x;
                                tempScale.z = 1;
                                tempObj.transform.localScale = tempScale;

                                tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().SpawnSourceScript = GetComponent<SpawnEnemyTerritorialScript>();

                                if(isStory)
                                {
                                    tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().IsStory = true;
                                    tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().IsAggressive = true;
                                }

                                // The list holds the spawned root, not the child with
                                // TerritoryEnemyScript, so RemoveEnemyFromList must receive that
                                // root for the entry to be found.
                                enemyList.Add(tempObj);

                                yield return new WaitForEndOfFrame();

                                // A full list switches spawning off; with maxEnemy 3 the third
                                // spawn sets isSpawn to false.
                                if(enemyList.Count>=maxEnemy)
                                {
                                    isSpawn = false;
                                }
                            }
                        }
                    }
                }
            }
            else if (MainBuildingManager.manager != null)
            {
                // Same flow as the InGameManager branch, but reading MainBuildingManager's status
                // and, outside story mode, using a single random wait of 1 to 10 seconds.
                if (MainBuildingManager.manager.MenuStatus.Contains("Play") || isStory)
                {
                    if (enemyList.Count < maxEnemy && isSpawn)
                    {
                        if (!isStory)
                        {
                            yield return new WaitForSeconds(Random.Range(1f, 10f));
                        }
                        else
                        {
                            yield return new WaitForEndOfFrame();
                        }

                        if (MainBuildingManager.manager.MenuStatus.Contains("Play") || isStory)
                        {
                            if (enemyList.Count < maxEnemy && isSpawn)
                            {
                                GameObject tempObj = Instantiate(enemyKind[Random.Range(0, enemyKind.Length)], transform.position, Quaternion.identity);
                                tempObj.transform.SetParent(transform);

                                Vector3 tempPos = transform.position;
                                tempPos.x = Random.Range((transform.position.x - GetComponent<BoxCollider>().size.x / 2), (transform.position.x + GetComponent<BoxCollider>().size.x / 2));
                                tempPos.z = Random.Range((transform.position.z - GetComponent<BoxCollider>().size.y / 2), (transform.position.z + GetComponent<BoxCollider>().size.y / 2));
                                tempObj.transform.GetChild(0).transform.position = tempPos;

                                tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().InitiatePosition((transform.position.x - GetComponent<BoxCollider>().size.x / 2), (transform.position.x + GetComponent<BoxCollider>().size.x / 2), (transform.position.z - GetComponent<BoxCollider>().size.y / 2), (transform.position.z + GetComponent<BoxCollider>().size.y / 2));

                                tempObj.transform.localEulerAngles = Vector3.zero;

                                Vector3 tempScale = tempObj.transform.localScale;
                                tempScale.x = 1;
                                tempScale.y = tempScale.x;
                                tempScale.z = 1;
                                tempObj.transform.localScale = tempScale;

                                tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().SpawnSourceScript = GetComponent<SpawnEnemyTerritorialScript>();

                                if (isStory)
                                {
                                    tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().IsStory = true;
                                    tempObj.transform.GetChild(0).GetComponent<TerritoryEnemyScript>().IsAggressive = true;
                                }

                                enemyList.Add(tempObj);

                                yield return new WaitForEndOfFrame();

                                if (enemyList.Count >= maxEnemy)
                                {
                                    isSpawn = false;
                                }
                            }
                        }
                    }
                }
            }
            // Yields on every pass, so the loop never stalls a frame when nothing spawns,
            // including when neither manager exists.
            yield return null;
        }
    }

    public void RemoveEnemyFromList(GameObject _tempObj)
    {
        // Removing an object not in the list leaves it unchanged.
        enemyList.Remove(_tempObj);

        // Spawning resumes only after every enemy is gone and never in story mode, where IsSpawn
        // must be set from outside.
        if(enemyList.Count<=0 && !isStory)
        {
            isSpawn = true;
        }
    }

    public void DeleteAllEnemy()
    {
        // Walks backward so RemoveAt does not shift entries still to be visited. isSpawn is left
        // as it was, so if it was off the area stays empty until it is turned on.
        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            Destroy(enemyList[i]);
            enemyList.RemoveAt(i);
        }
    }
}
