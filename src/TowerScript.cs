/*
 * Drives a placed tower. It loads its stats and its build and repair costs from DatabaseManager by
 * tower type, and hides the placeholder spot it stands on. Once ready, it saves its health and
 * active state to the player's character info and starts a shooting loop. TowerUIScript shows the
 * build confirmation and health bar, then calls back through InitiateThisBuilding. SetTowerStatus
 * restores a saved tower before Start, so Start keeps the saved health. Damage, repair and removal
 * all update the character info by towerID, and removal re-enables the placeholder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerScript : MonoBehaviour
{
    [SerializeField]
    private TowerUIScript uiTower;

    // attribute
    [SerializeField]
    private string towerName = "Watch Tower";
    [SerializeField]
    private bool isShot = true;
    [SerializeField]
    private int damage = 8;
    [SerializeField]
    private int maxHealth = 100;
    private int health = 100;
    private float attackSpeed = 1.0f;
    private string towerID;
    /// <summary>
    /// Gates the health-bar update, shooting and taking damage. Until it is true the tower is only
    /// a pending build.
    /// </summary>
    private bool isReady;
    /// <summary>
    /// Set only by SetTowerStatus, and read in Start to keep restored health instead of resetting
    /// to full.
    /// </summary>
    private bool hasRestoredHealth;
    /// <summary>
    /// Target queue. Shots always go at index 0, the head of the list.
    /// </summary>
    private List<GameObject> enemyList = new List<GameObject>();
    [SerializeField]
    private AudioSource[] audioSourceList;
    [SerializeField]
    private GameObject bullet;
    [SerializeField]
    private Transform bulletParent;

    // requirement
    private string[] currentRequirementList;
    private int[] currentRequirementAmount;
    /// <summary>
    /// A single resource name and amount is all a repair can cost, as RepairTower checks.
    /// </summary>
    private string repairRequirementList;
    private int repairRequirementAmount;

    /// <summary>
    /// The placeholder spot this tower occupies. It is hidden while the tower exists and shown
    /// again on removal.
    /// </summary>
    private GameObject placeableTower;
    private IEnumerator WaitForShot;

    public TowerScript(int _type, string _placeableTower, int _health, bool _isActive)
    {
        switch (_type)
        {
            case 0:
                towerName = "Arrow Tower";
                break;

            case 1:
                towerName = "Spike Tower";
                break;

            default:
                break;
        }
        SetTowerAttribute(DatabaseManager.manager.GetResourceList(_type), DatabaseManager.manager.GetResourceAmount(_type));
        health = _health;

        GameObject parentTower = GameObject.Find(_placeableTower);
        Vector3 towerPos = parentTower.transform.position;
        towerPos.z += 0.7f;
        transform.position = towerPos;
        DisablePlaceableBuildingPos(parentTower);
        isReady = _isActive;
    }

    // get set
    public string TowerName { get { return towerName; } }
    public string TowerID { get { return towerID; } set { towerID = value; } }
    public bool IsReady { get { return isReady; } }
    public int Health { get { return health; } }
    public int Damage { get { return damage; } }
    public int MaxHealth { get { return maxHealth; } }
    public string[] CurrentRequirementList { get { return currentRequirementList; } }
    public int[] CurrentRequirementAmount { get { return currentRequirementAmount; } }
    public List<GameObject> EnemyList { get { return enemyList; } set { enemyList = value; } }
    public GameObject PlaceableTower { get { return placeableTower; } set { placeableTower = value; } }

    // Start is called before the first frame update
    void Start()
    {
        // Health is captured first because SetTowerAttribute below overwrites it with maxHealth.
        int restoredHealth = health;
        SetTowerAttribute(DatabaseManager.manager.GetResourceList(TypeTowerByName()), DatabaseManager.manager.GetResourceAmount(TypeTowerByName()));
        // Start resets health to full, unless a saved health value was given to SetTowerStatus
        // before Start, in which case that value is kept.
        health = hasRestoredHealth ? restoredHealth : maxHealth;
        // A fresh list discards any entries from before Start.
        enemyList = new List<GameObject>();
        DisablePlaceableBuildingPos(placeableTower);

        if (isReady) uiTower.ConfirmBuildTower();
    }

    void FixedUpdate()
    {
        if (isReady)
        {
            // Passes the health fraction, for example 40 of 100 gives 0.4, to the smoothed health
            // bar.
            uiTower.ChangeHealthBar((float)health / (float)maxHealth);

            // Only a destroyed head entry is dropped, one per physics step. ShotEnemy's inner loop
            // stops on a null head, and this pruning lets it resume on the next target.
            if (enemyList != null && enemyList.Count > 0 && enemyList[0] == null)
            {
                enemyList.RemoveAt(0);
            }
        }
    }

    // building status
    private void TowerIsReady()
    {
        // update character info
        InGameManager.manager.Player.CharacterInfo.SetTowerHealth(towerID, health);
        isReady = true;
        InGameManager.manager.Player.CharacterInfo.ActiveTower(towerID, true);

        // Starts the shooting loop and keeps its handle in WaitForShot.
        WaitForShot = ShotEnemy();
        StartCoroutine(WaitForShot);
    }

    /// <summary>
    /// Shows the placeholder spot again so it can be built on, removes the tower from the saved
    /// character info by towerID, then destroys this object.
    /// </summary>
    public void DestroyThisBuilding()
    {
        EnablePlaceableBuildingPos(placeableTower);
        InGameManager.manager.Player.CharacterInfo.RemoveTower(towerID);
        Destroy(gameObject);
    }
    /// <summary>
    /// Public entry that TowerUIScript calls once the build or restore display is done.
    /// </summary>
    public void InitiateThisBuilding() { TowerIsReady(); }

    /// <summary>
    /// Only the single repair resource is checked. The cost is deducted only when the player holds
    /// at least that amount. For example, a Wood cost of 20 with 15 Wood returns false and changes
    /// nothing. On success, health returns to maxHealth and the tower is marked active again.
    /// </summary>
    public bool RepairTower()
    {
        bool result = false;

        if (repairRequirementList == "Wood" && repairRequirementAmount <= InGameManager.manager.Player.CharacterInfo.Wood)
        {
            InGameManager.manager.Player.CharacterInfo.Wood -= repairRequirementAmount;
            result = true;
        }
        else if (repairRequirementList == "Stone" && repairRequirementAmount <= InGameManager.manager.Player.CharacterInfo.Stone)
        {
            InGameManager.manager.Player.CharacterInfo.Stone -= repairRequirementAmount;
            result = true;
        }
        else if (repairRequirementList == "Metal" && repairRequirementAmount <= InGameManager.manager.Player.CharacterInfo.Metal)
        {
            InGameManager.manager.Player.CharacterInfo.Metal -= repairRequirementAmount;
            result = true;
        }
        else if (repairRequirementList == "Gold" && repairRequirementAmount <= InGameManager.manager.Player.CharacterInfo.Gold)
        {
            InGameManager.manager.Player.CharacterInfo.Gold -= repairRequirementAmount;
            result = true;
        }

        // repair tower
        if (result)
        {
            health = maxHealth;
            InGameManager.manager.Player.CharacterInfo.ActiveTower(towerID, true);
        }

        return result;
    }

    // tower attribute
    private void SetTowerAttribute(string[] _list, int[] _amount)
    {
        // Every stat is fetched by TypeTowerByName, so towerName must already be set. The method
        // ends by resetting health to maxHealth, which Start works around for restored towers.
        currentRequirementList = _list;
        currentRequirementAmount = _amount;
        maxHealth = DatabaseManager.manager.GetTowerMaxHealth(TypeTowerByName());
        damage = DatabaseManager.manager.GetTowerDamage(TypeTowerByName());
        attackSpeed = DatabaseManager.manager.GetTowerAttackSpeed(TypeTowerByName());
        repairRequirementList = DatabaseManager.manager.GetTowerRepairmentList(TypeTowerByName());
        repairRequirementAmount = DatabaseManager.manager.GetTowerRepairmentAmount(TypeTowerByName());
        health = maxHealth;
    }

    /// <summary>
    /// Restores a saved tower. Because hasRestoredHealth is set, a later Start keeps this health. A
    /// ready tower is activated only at the end of the frame, through IeActiveTower and
    /// TowerUIScript.ActiveTower, which calls back into TowerIsReady.
    /// </summary>
    public void SetTowerStatus(string _id, int _health, bool _isReady)
    {
        towerID = _id;
        health = _health;
        hasRestoredHealth = true;
        isReady = _isReady;

        if (isReady)
        {
            StartCoroutine(IeActiveTower());
        }
    }

    /// <summary>
    /// Runs for the object's lifetime. The inner loop fires one bullet at the head target, then
    /// waits attackSpeed seconds (1.0 gives one shot per second). It stops firing when the head is
    /// empty or null, the menu status contains "Pause", the tower is not ready, health is 0 or
    /// less, or isShot is false. The outer loop then rechecks once per frame.
    /// </summary>
    IEnumerator ShotEnemy()
    {
        while (true)
        {
            if (enemyList != null)
            {
                while (enemyList.Count > 0 && enemyList[0] != null && !InGameManager.manager.MenuStatus.Contains("Pause") && isReady && health > 0 && isShot)
                {
                    // bullet
                    GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                    tempBullet.transform.SetParent(bulletParent);
                    tempBullet.GetComponent<BulletScript>().Target = enemyList[0];
                    tempBullet.GetComponent<BulletScript>().Damage = damage;

                    // set rotation
                    Vector3 dir = enemyList[0].transform.position - this.transform.position;
                    float angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
                    // The bullet is rotated about z by the target's angle in the x-z plane. For
                    // example, an enemy directly along +z gives 90°.
                    tempBullet.transform.localEulerAngles = new Vector3(0, 0, angle);
                    // sound
                    AudioScript.audio.PlayArrow(audioSourceList[0]);

                    // wait for shooting animation
                    yield return new WaitForSeconds(attackSpeed);
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The placeholder's collider and sprite are turned off so the occupied spot is neither hit nor
    /// shown.
    /// </summary>
    private void DisablePlaceableBuildingPos(GameObject obj)
    {
        obj.GetComponent<Collider>().enabled = false;
        obj.GetComponent<SpriteRenderer>().enabled = false;
    }

    private void EnablePlaceableBuildingPos(GameObject obj)
    {
        obj.GetComponent<Collider>().enabled = true;
        obj.GetComponent<SpriteRenderer>().enabled = true;
    }

    private IEnumerator IeActiveTower()
    {
        yield return new WaitForEndOfFrame();

        uiTower.ActiveTower();
    }

    /// <summary>
    /// Maps the name to the index used for DatabaseManager lookups: "Arrow Tower" is 0 and "Spike
    /// Tower" is 1. Any other name, including the default "Watch Tower", returns -1.
    /// </summary>
    public int TypeTowerByName()
    {
        if (towerName == "Arrow Tower")
            return 0;
        else if (towerName == "Spike Tower")
            return 1;
        else
            return -1;
    }

    /// <summary>
    /// Ignored until the tower is ready. The health after damage is saved before the clamp. Removal
    /// happens only once health drops below zero; for example, 5 health taking 8 damage gives -3,
    /// which is clamped to 0 and the tower is destroyed.
    /// </summary>
    public void DecreaseTowerHealth(int _damage)
    {
        if (isReady)
        {
            uiTower.ShowDamageTaken(_damage);

            health -= _damage;
            InGameManager.manager.Player.CharacterInfo.SetTowerHealth(towerID, health);
            if (health < 0)
            {
                health = 0;
                DestroyThisBuilding();
            }
        }
    }
}
