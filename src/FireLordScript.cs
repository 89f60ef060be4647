/*
 * Runs a fire boss enemy that wanders a rectangle, chases or flees the player on a NavMeshAgent,
 * throws fireball volleys, lays fire-trap grids, takes damage and dies. State is shared through
 * the status string and the isAttack, isAggresive, isProvoked and isFear flags. FixedUpdate, the
 * Hitted and DeBuff entry points and several long-running coroutines all read and write that
 * state. Start runs IeStart, which launches the endless attack and trap loops and then the
 * movement state machine; later hits, debuffs and the aggro check restart that machine through
 * EnemyMovementCoroutineControl. Stats scale with the player's level on each enable, and the
 * player is looked up through InGameManager first and MainBuildingManager second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class FireLordScript : MonoBehaviour {
    [SerializeField]
    private GameObject enemyComponentObj;

    [SerializeField]
    private bool isAggresive;

    /// <summary>
    /// Write-only; FixedUpdate starts an attack only while this flag, IsDetectPlayer and the area
    /// check all hold.
    /// </summary>
    public bool IsAggresive {
        set { isAggresive = value; }
    }

    [SerializeField]
    private bool isProvoked;

    [SerializeField]
    private bool isFear;

    /// <summary>
    /// When true, a death in the main building at chapter 1, scene 19, part 3 advances the story;
    /// set it false through IsStory to skip that step.
    /// </summary>
    private bool isStory = true;

    public bool IsStory {
        set { isStory = value; }
    }

    /// <summary>
    /// Wander and leash rectangle, compared against localPosition x and y (not z) by
    /// isEnemyInsideArea and sampled by IeEnemyChangeMovement.
    /// </summary>
    [SerializeField]
    private float minXPosMove;

    [SerializeField]
    private float maxXPosMove;

    [SerializeField]
    private float minYPosMove;

    [SerializeField]
    private float maxYPosMove;

    /// <summary>
    /// Set when the boss engages the player; IeHitPlayer fires only while it is true, and
    /// IeEnemyMovement clears it once a chase ends.
    /// </summary>
    bool isAttack;

    /// <summary>
    /// One of "Move", "Idle" (knock-back), "Stun" or "Die"; FixedUpdate only animates in "Move" and
    /// zeroes the agent's velocity otherwise.
    /// </summary>
    private string status = "Move";

    private int health = 1000;

    [SerializeField]
    private int maxHealth = 1000;

    [SerializeField]
    private int damage = 20;

    [SerializeField]
    private int defense = 1;

    /// <summary>
    /// Inspector values captured in Awake so each OnEnable rescales from them rather than from an
    /// already scaled value.
    /// </summary>
    private int baseMaxHealth, baseDamage, baseDefense;

    [SerializeField]
    private int experience = 20;

    [SerializeField]
    private int gold = 100;

    /// <summary>
    /// Only written through IsDetectPlayer here; it gates the aggro check in FixedUpdate.
    /// </summary>
    bool isDetectPlayer;

    public bool IsDetectPlayer {
        get { return isDetectPlayer; }
        set { isDetectPlayer = value; }
    }

    [SerializeField]
    private float movementSpeed = 1.25f;

    [SerializeField]
    private float attackDelay = 2f;

    /// <summary>
    /// How long IeKnockBack holds status at "Idle", which freezes the agent through FixedUpdate.
    /// </summary>
    private float knockBackTime = 0.3f;

    [SerializeField]
    private Collider detectionCollider;

    [SerializeField]
    private Animator enemyAnim;

    [SerializeField]
    private Transform healthBar;

    [SerializeField]
    private EnemyUserInterface uiEnemy;

    /// <summary>
    /// Handles kept so the chase/flee machine and the random wandering can be stopped;
    /// enumEnemyChangeMovement is set to null when stopped so IeEnemyMovement knows to start a
    /// fresh one.
    /// </summary>
    System.Collections.IEnumerator enumEnemyMovement;
    System.Collections.IEnumerator enumEnemyChangeMovement;

    /// <summary>
    /// Index 0 is played on each hit, index 1 for each fireball.
    /// </summary>
    [SerializeField]
    private AudioSource[] AudioSourceList;

    [SerializeField]
    private EnemyAttackScript enemyAttack;

    [SerializeField]
    private FireTrapFireLordAttackScript fireTrapAttack;

    [SerializeField]
    private EnemySkillScript enemySkill;

    /// <summary>
    /// Damage given to each fire trap, separate from the fireball damage field.
    /// </summary>
    [SerializeField]
    private int skillDamage;

    /// <summary>
    /// Sets the wander rectangle in parent-local x and y, used both by the random wandering and by
    /// the chase leash.
    /// </summary>
    public void InitiatePosition(float _minXPosMove, float _maxXPosMove, float _minYPosMove, float _maxYPosMove) {
        minXPosMove = _minXPosMove;
        maxXPosMove = _maxXPosMove;
        minYPosMove = _minYPosMove;
        maxYPosMove = _maxYPosMove;
    }

    private void Awake() {
        baseMaxHealth = maxHealth;
        baseDamage = damage;
        baseDefense = defense;
    }

    private void OnEnable() {
        enemyComponentObj.SetActive(true);
        // A boss enabled again after his death comes back alive.
        status = "Move";
        detectionCollider.enabled = true;
        maxHealth = baseMaxHealth;
        damage = baseDamage;
        defense = baseDefense;

        if (InGameManager.manager != null) {
            // Each stat gains (level − 1) times an eighth of itself, the eighth taken by integer
            // division: at level 3 a base of 1000 health becomes 1000 + 2 × 125 = 1250, damage 20
            // becomes 20 + 2 × 2 = 24, and defense 1 stays 1 because 1 / 8 is 0.
            maxHealth += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
            damage += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
            defense += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
        } else if (MainBuildingManager.manager != null) {
            maxHealth += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
            damage += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
            defense += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
        }
        // The stats are reset to their base values first, so each re-enable scales from those.
        health = maxHealth;

        // Unity stops a component's coroutines when its GameObject is deactivated, so on a
        // re-enable the start sequence, with its attack and trap loops, is run again; on the first
        // enable enumStart is still null and Start does this instead.
        if (enumStart != null) {
            StopCoroutine(enumStart);
            enumStart = IeStart();
            StartCoroutine(enumStart);
        }
    }

    /// <summary>
    /// Hides the linked component object and drops the wandering handle, so IeEnemyMovement starts
    /// a new wandering coroutine next time.
    /// </summary>
    private void OnDisable() {
        enemyComponentObj.SetActive(false);

        if (enumEnemyChangeMovement != null) {
            StopCoroutine(enumEnemyChangeMovement);
            enumEnemyChangeMovement = null;
        }
        if (enumEnemyMovement != null) StopCoroutine(enumEnemyMovement);
    }

    System.Collections.IEnumerator enumStart;

    private void Start() {
        enumStart = IeStart();
        StartCoroutine(enumStart);
    }

    /// <summary>
    /// Launches the endless attack and trap loops, waits one physics step, then clears the rotation
    /// and starts the movement machine. updateRotation is off so the agent never turns the boss,
    /// whose velocity is read in local axes by the walk animation.
    /// </summary>
    System.Collections.IEnumerator IeStart() {
        enumEnemyMovement = IeEnemyMovement();

        health = maxHealth;
        GetComponent<NavMeshAgent>().speed = movementSpeed;
        GetComponent<NavMeshAgent>().updateRotation = false;

        StartCoroutine(IeHitPlayer());
        StartCoroutine(IeSetFireTrap());

        yield return new WaitForFixedUpdate();

        transform.localEulerAngles = Vector3.zero;
        EnemyMovementCoroutineControl();
    }

    private void SetAudioSource() {
        AudioScript.audio.SetOtherAudioSource(AudioSourceList);
    }

    private void EnemyHittedSound() {
        AudioSourceList[0].Play();
    }

    private void EnemyAttackSound() {
        AudioSourceList[1].Play();
    }

    /// <summary>
    /// Animates from the agent's local-space velocity only while a manager reports a "Play" menu
    /// state and status is "Move"; in every other case the velocity is zeroed each physics step,
    /// which is how stun, knock-back, death and menus hold the boss still.
    /// </summary>
    private void FixedUpdate() {
        if (InGameManager.manager != null && InGameManager.manager.MenuStatus.Contains("Play") && status == "Move") {
            EnemyAnimation(transform.InverseTransformVector(GetComponent<NavMeshAgent>().velocity));
        } else if (MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus.Contains("Play") && status == "Move") {
            EnemyAnimation(transform.InverseTransformVector(GetComponent<NavMeshAgent>().velocity));
        } else {
            GetComponent<NavMeshAgent>().velocity = Vector3.zero;
        }

        // Aggro check: it fires once per engagement because isAttack stays true until the chase
        // ends; the one-second war cry also sets isProvoked, so the chase runs for at least that
        // second even outside the area.
        if (!isAttack && isAggresive && isDetectPlayer && isEnemyInsideArea() && status != "Stun") {
            isAttack = true;
            StartCoroutine(IeWarCryDuration(1f));
            EnemyMovementCoroutineControl();
        }
    }

    /// <summary>
    /// Plain hit without a push. Damage is squared over defense: 30 damage against defense 4 gives
    /// round(30 × 7.5) = 225. A hit on a calm boss provokes it for one second, and unless it is
    /// afraid the boss starts attacking and its movement machine restarts.
    /// </summary>
    public void Hitted(int damage, bool isPlayer,  bool isCritical) {
        if (!isAggresive) {
            StartCoroutine(IeWarCryDuration(1f));
        }
        EnemyHittedSound();

        int tempDamage = Mathf.RoundToInt((float)damage * ((float)damage / defense));
        if (tempDamage < 0) tempDamage = 0;
        if (!isCritical) {
            uiEnemy.ShowDamageTaken(tempDamage);
        } else {
            uiEnemy.ShowCriticalDamageTaken(tempDamage);
        }
        health -= tempDamage;
        ChangeHealthBar();
        // Rewards and the death sequence run from CheckHealth only once, guarded by status.
        if (status != "Die") CheckHealth(health, isPlayer);
        
        if (!isFear) {                
            isAttack = true;
            EnemyMovementCoroutineControl();
        }
    }

    /// <summary>
    /// Same as the plain hit, plus a physics push and a 0.3 second knock-back unless the boss is
    /// stunned.
    /// </summary>
    public void Hitted(int damage, float force, bool isPlayer, bool isCritical) {
        if (!isAggresive) {
            StartCoroutine(IeWarCryDuration(1f));
        }
        EnemyHittedSound();

        Vector3 tempPlayerPos = new Vector3();
        if (InGameManager.manager != null) {
            tempPlayerPos = InGameManager.manager.Player.transform.position;
        } else if (MainBuildingManager.manager != null) {
            tempPlayerPos = MainBuildingManager.manager.Player.transform.position;
        }

        // The push runs from the player toward the boss and is not normalised, so a hit from
        // farther away pushes harder; it is scaled by force × 100 and applied at the player's
        // position.
        Vector3 tempForce = transform.position - tempPlayerPos;
        GetComponent<Rigidbody>().AddForceAtPosition(tempForce * force * 100, tempPlayerPos); 

        if (status != "Stun") {
            StartCoroutine(IeKnockBack());
        }
        int tempDamage = Mathf.RoundToInt((float)damage * ((float)damage / defense));
        if (tempDamage < 0) tempDamage = 0;
        if (!isCritical) {
            uiEnemy.ShowDamageTaken(tempDamage);
        } else {
            uiEnemy.ShowCriticalDamageTaken(tempDamage);
        }
        health -= tempDamage;
        ChangeHealthBar();
        if (status != "Die") CheckHealth(health, isPlayer);

        if (!isFear) {
            isAttack = true;
            EnemyMovementCoroutineControl();
        }
    }

    /// <summary>
    /// Variant with a stronger push (force × 500) that can stun; a stunning hit skips the
    /// knock-back and starts StunDuration for statusDuration after the damage is applied.
    /// </summary>
    public void Hitted(int damage, float force, bool isPlayer, bool isCritical, bool isStun, float statusDuration) {
        if (!isAggresive) {
            StartCoroutine(IeWarCryDuration(1f));
        }
        EnemyHittedSound();

        Vector3 tempPlayerPos = new Vector3();
        if (InGameManager.manager != null) {
            tempPlayerPos = InGameManager.manager.Player.transform.position;
        } else if (MainBuildingManager.manager != null) {
            tempPlayerPos = MainBuildingManager.manager.Player.transform.position;
        }

        Vector3 tempForce = transform.position - tempPlayerPos;
        GetComponent<Rigidbody>().AddForceAtPosition(tempForce * force * 500, tempPlayerPos);

        if (!isStun && status != "Stun") {
            StartCoroutine(IeKnockBack());
        }
        int tempDamage = Mathf.RoundToInt((float)damage * ((float)damage / defense));
        if (tempDamage < 0) tempDamage = 0;
        if (!isCritical) {
            uiEnemy.ShowDamageTaken(tempDamage);
        } else {
            uiEnemy.ShowCriticalDamageTaken(tempDamage);
        }
        health -= tempDamage;
        ChangeHealthBar();
        if (status != "Die") CheckHealth(health, isPlayer);

        if (!isFear) {
            isAttack = true;
            EnemyMovementCoroutineControl();
        }

        if (isStun) {
            print("Enemy Got Stun");
            StartCoroutine(StunDuration(statusDuration));
        }
    }

    /// <summary>
    /// Applies a named debuff for duration seconds; names other than "WarCry", "WebArrow" and
    /// "FearBomb" are ignored. WarCry provokes, WebArrow holds the boss under a "Stun" status
    /// (provoking it too if calm), and FearBomb makes it flee.
    /// </summary>
    public void DeBuff(string skillName, float duration) {
        if (skillName == "WarCry") {
            StartCoroutine(IeWarCryDuration(duration));
        } else if (skillName == "WebArrow") {
            if (!isAggresive) {
                StartCoroutine(IeWarCryDuration(duration));
            }
            StartCoroutine(IeWebArrowDuration(duration));
        } else if (skillName == "FearBomb") {
            StartCoroutine(IeFearBombDuration(duration));
        }
    }

    /// <summary>
    /// Scales the bar's x by the remaining fraction, e.g. 250 of 1000 health gives 0.25.
    /// </summary>
    private void ChangeHealthBar() {
        Vector3 temp = healthBar.localScale;
        temp.x = (float)health / (float)maxHealth;
        healthBar.localScale = temp;
    }

    /// <summary>
    /// Maps local-space velocity to the BackwardForward and LeftRight animator integers with a 0.05
    /// dead zone, where positive local y counts as backward. An axis without movement is reset to
    /// 0, and no movement at all sets both to 0.
    /// </summary>
    private void EnemyAnimation(Vector3 _moveVec) {
        bool isMove = false;
        bool isVertical = false;

        if (_moveVec.y > 0.05f) {
            isVertical = true;
            EnemyAnimation("MoveBackward");
        } else if (_moveVec.y < -0.05f) {
            isVertical = true;
            EnemyAnimation("MoveForward");
        }

        if (_moveVec.x < -0.05f) {
            isMove = true;
            EnemyAnimation("MoveLeft");
        } else if (_moveVec.x > 0.05f) {
            isMove = true;
            EnemyAnimation("MoveRight");
        }

        if (!isMove && !isVertical) {
            EnemyAnimation("Idle");
        }

        if (!isMove) {
            EnemyAnimation("NotMoveHorizontal");
        } else if (!isVertical) {
            EnemyAnimation("NotMoveVertical");
        }
    }

    /// <summary>
    /// Sets animator parameters by name and resets the animator speed to 1; the triggers cover the
    /// two deaths and an attack.
    /// </summary>
    private void EnemyAnimation(string _type) {
        enemyAnim.speed = 1f;
        if (_type == "MoveForward") {
            enemyAnim.SetInteger("BackwardForward", 2);
        } else if (_type == "MoveBackward") {
            enemyAnim.SetInteger("BackwardForward", -2);
        } else if (_type == "MoveLeft") {
            enemyAnim.SetInteger("LeftRight", -2);
        } else if (_type == "MoveRight") {
            enemyAnim.SetInteger("LeftRight", 2);
        } else if (_type == "Idle") {
            enemyAnim.SetInteger("BackwardForward", 0);
            enemyAnim.SetInteger("LeftRight", 0);
        } else if (_type == "NotMoveHorizontal") {
            enemyAnim.SetInteger("LeftRight", 0);
        } else if (_type == "NotMoveVertical") {
            enemyAnim.SetInteger("BackwardForward", 0);
        } else if (_type == "Die1") {
            enemyAnim.SetTrigger("Die1");
        } else if (_type == "Die2") {
            enemyAnim.SetTrigger("Die2");
        } else if (_type == "Attack") {
            enemyAnim.SetTrigger("IsAttack");
        }
    }

    /// <summary>
    /// Alternate death called from outside: plays the Die2 trigger and deactivates after one
    /// second, with no reward, camera move or story step.
    /// </summary>
    public void Die2() {
        StartCoroutine(IeDie2());
    }

    /// <summary>
    /// Restarts the movement machine from its top, which also cuts short its three-second
    /// cool-down.
    /// </summary>
    private void EnemyMovementCoroutineControl() {
        if (enumEnemyMovement != null) {
            StopCoroutine(enumEnemyMovement);
        }
        enumEnemyMovement = IeEnemyMovement();
        StartCoroutine(enumEnemyMovement);
    }

    /// <summary>
    /// Holds status at "Idle" so FixedUpdate freezes the agent, then returns to "Move" only if
    /// nothing else (a stun or death) replaced "Idle" meanwhile.
    /// </summary>
    private IEnumerator IeKnockBack() {
        if (status != "Die") {
            status = "Idle";
            yield return new WaitForSeconds(knockBackTime);
            if (status == "Idle") status = "Move";
        }
        yield return null;
    }

    /// <summary>
    /// Runs the death sequence the first time health reaches 0 or below: disables detection, gives
    /// experience and gold only when the killing hit came from the player, clamps health to 0 so
    /// the bar shows empty, plays the death sound and starts the delayed removal.
    /// </summary>
    private void CheckHealth(int _health, bool _isPlayer) {
        if (_health <= 0 && status != "Die") {
            status = "Die";
            detectionCollider.enabled = false;

            if (_isPlayer) {
                if (InGameManager.manager != null) {
                    InGameManager.manager.Player.AddExperience(experience);
                    InGameManager.manager.Player.AddGold(gold);
                } else if (MainBuildingManager.manager != null) {
                    MainBuildingManager.manager.Player.AddExperience(experience);
                    MainBuildingManager.manager.Player.AddGold(gold);
                }
            }
            
            health = 0;
            ChangeHealthBar();

            AudioScript.audio.PlayDead();
            StartCoroutine(IeDelayDestroyEnemy());
        } else if (health < 0) {
            health = 0;
            ChangeHealthBar();
        }
    }

    /// <summary>
    /// Keeps the camera on the dying boss for one second, then returns it to the player. In the
    /// main building with isStory set, a kill at chapter 1, scene 19, part 3 moves the story to
    /// scene 20, part 1 and shows its UI. Deactivating runs OnDisable.
    /// </summary>
    private IEnumerator IeDelayDestroyEnemy() {
        status = "Die";
        EnemyAnimation("Die");

        if (InGameManager.manager != null) {
            InGameManager.manager.CameraManager.SetTarget(transform);
        } else if (MainBuildingManager.manager != null) {
            MainBuildingManager.manager.CameraManager.SetTarget(transform);
        }

        yield return new WaitForSeconds(1f);

        if (InGameManager.manager != null) {
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        } else if (MainBuildingManager.manager != null) {
            MainBuildingManager.manager.CameraManager.SetTarget(MainBuildingManager.manager.Player.transform);
        }

        if (isStory) {
            CharacterClass temp = null;
            if (MainBuildingManager.manager != null) {
                temp = MainBuildingManager.manager.Player.CharacterInfo;
                if (temp.Chapter == 1 && temp.Scene == 19 && temp.StoryPart == 3) {
                    temp.Chapter = 1;
                    temp.Scene = 20;
                    temp.StoryPart = 1;
                    MainBuildingManager.manager.UIManager.ShowNextStoryUIScene();
                }
            }
        }

        gameObject.SetActive(false);
    }

    private IEnumerator IeDie2() {
        EnemyAnimation("Die2");
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Endless fireball loop, checked every frame. While the menu is in play and the boss is
    /// attacking, it waits attackDelay, rechecks that the attack trigger still touches the player
    /// and the boss can act, then fires a volley.
    /// </summary>
    private IEnumerator IeHitPlayer() {
        while (true) {
            if (status != "Stun" && status != "Die" && !isFear) {
                if (InGameManager.manager != null) {
                    if (InGameManager.manager.MenuStatus.Contains("Play") && isAttack) {
                        yield return new WaitForSeconds(attackDelay);
                        if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play")) {
                            // Volley size grows with lost health in fifths of maxHealth: with 1000
                            // max and 100 health, 1 + 900 / 200 = 5, and Random.Range(1, 5) gives
                            // 1 to 4 fireballs; at full health the range is (1, 1), which yields
                            // 1.
                            int tempCount = 1 + (((maxHealth - health) / (maxHealth / 5)));
                            int randNum = Random.Range(1, tempCount);
                            for (int i = 0; i < randNum; i++) {
                                EnemyAttackSound();
                                EnemyAnimation("Attack");

                                // The animation leads each fireball by 0.2 seconds, and fireballs
                                // come 0.5 seconds apart.
                                yield return new WaitForSeconds(0.2f);

                                // Each fireball is parented under bulletParent, placed at
                                // bulletPivot and aimed at the player, carrying the boss's scaled
                                // damage as magic damage.
                                GameObject tempObj = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
                                tempObj.transform.SetParent(bulletParent);
                                tempObj.transform.position = bulletPivot.position;
                                tempObj.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                                tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                                tempObj.GetComponent<FireBallAttack>().Damage = damage;
                                tempObj.GetComponent<FireBallAttack>().IsPoison = false;
                                tempObj.GetComponent<FireBallAttack>().IsMagic = true;
                                tempObj.GetComponent<FireBallAttack>().Target = InGameManager.manager.Player.gameObject;

                                yield return new WaitForSeconds(0.5f);
                            }
                        }
                    }
                } else if (MainBuildingManager.manager != null) {
                    if (MainBuildingManager.manager.MenuStatus.Contains("Play") && isAttack) {
                        yield return new WaitForSeconds(attackDelay);
                        if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play")) {
                            // Same volley as above, aimed at the main building's player.
                            int tempCount = 1 + (((maxHealth - health) / (maxHealth / 5)));
                            int randNum = Random.Range(1, tempCount);
                            for (int i = 0; i < randNum; i++) {
                                EnemyAttackSound();
                                EnemyAnimation("Attack");

                                yield return new WaitForSeconds(0.2f);

                                GameObject tempObj = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
                                tempObj.transform.SetParent(bulletParent);
                                tempObj.transform.position = bulletPivot.position;
                                tempObj.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                                tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                                tempObj.GetComponent<FireBallAttack>().Damage = damage;
                                tempObj.GetComponent<FireBallAttack>().IsPoison = false;
                                tempObj.GetComponent<FireBallAttack>().IsMagic = true;
                                tempObj.GetComponent<FireBallAttack>().Target = MainBuildingManager.manager.Player.gameObject;

                                yield return new WaitForSeconds(0.5f);
                            }
                        }
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Endless trap loop: while the trap trigger touches the player, it waits a delay and then lays
    /// a 3 by 3 grid of fire traps 2 units apart centred on the boss, one trap per frame.
    /// </summary>
    private IEnumerator IeSetFireTrap() {
        while (true) {
            if (status != "Stun" && status != "Die" && !isFear) {
                if (InGameManager.manager != null) {
                    if (InGameManager.manager.MenuStatus.Contains("Play") && fireTrapAttack.IsColliderWithPlayer) {
                        // The delay is attackDelay ±25%, times 1.5: with attackDelay 2 it falls
                        // between 2.25 and 3.75 seconds.
                        yield return new WaitForSeconds(Random.Range(attackDelay - (attackDelay * 25 / 100), attackDelay + (attackDelay * 25 / 100)) * 1.5f);
                        if (status != "Stun" && status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play")) {
                            float diff = 2f;

                            Vector3 tempPos = transform.position;
                            tempPos.x -= diff;
                            tempPos.z -= diff;

                            // Starts at (x − 2, z − 2) and steps x by 2; after each row x goes
                            // back to the boss's current x − 2 and z moves up 2, giving offsets
                            // −2, 0 and +2 on both axes.
                            for (int i = 0; i < 3; i++) {
                                for (int j = 0; j < 3; j++) {
                                    GameObject tempObj = Instantiate(trap, transform.position, Quaternion.identity) as GameObject;

                                    tempObj.transform.SetParent(bulletParent);
                                    tempObj.transform.position = tempPos;
                                    tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                                    tempObj.GetComponent<FireTrapScript>().Damage = skillDamage;

                                    tempPos.x += diff;
                                    yield return null;
                                }
                                tempPos.z += diff;
                                tempPos.x = transform.position.x - diff;
                                yield return null;
                            }
                        }
                    }
                } else if (MainBuildingManager.manager != null) {
                    if (MainBuildingManager.manager.MenuStatus.Contains("Play") && fireTrapAttack.IsColliderWithPlayer) {
                        // The main building uses a fixed delay of three times attackDelay instead
                        // of the random one.
                        yield return new WaitForSeconds(attackDelay * 3);
                        if (status != "Stun" && status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play")) {
                            float diff = 2f;

                            Vector3 tempPos = transform.position;
                            tempPos.x -= diff;
                            tempPos.z -= diff;

                            for (int i = 0; i < 3; i++) {
                                for (int j = 0; j < 3; j++) {
                                    GameObject tempObj = Instantiate(trap, transform.position, Quaternion.identity) as GameObject;

                                    tempObj.transform.SetParent(bulletParent);
                                    tempObj.transform.position = tempPos;
                                    tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                                    tempObj.GetComponent<FireTrapScript>().Damage = skillDamage;

                                    tempPos.x += diff;
                                    yield return null;
                                }
                                tempPos.z += diff;
                                tempPos.x = transform.position.x - diff;
                                yield return null;
                            }
                        }
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Movement state machine. When calm it keeps one wandering coroutine running. Otherwise it
    /// stops wandering, chases, then flees as needed, and afterwards clears isAttack and
    /// isAggresive and waits three seconds, so the boss only engages again after a new trigger.
    /// </summary>
    private IEnumerator IeEnemyMovement() {
        while (true) {
            if (!isAttack && !isProvoked && !isFear) {
                if (enumEnemyChangeMovement == null) {
                    enumEnemyChangeMovement = IeEnemyChangeMovement();
                    StartCoroutine(enumEnemyChangeMovement);
                }
                yield return new WaitForFixedUpdate();
            } else {
                yield return new WaitForFixedUpdate();
                if (enumEnemyChangeMovement != null) {
                    StopCoroutine(enumEnemyChangeMovement);
                    enumEnemyChangeMovement = null;
                }

                if (InGameManager.manager != null) {
                    // Chases while attacking inside its area, or while provoked regardless of
                    // area, as long as it is not afraid and the player lives. Only x and z follow
                    // the player; the boss keeps its own height.
                    while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && InGameManager.manager.Player.CharacterInfo.Health > 0) {
                        Vector3 tempDes = transform.position;
                        tempDes.x = InGameManager.manager.Player.transform.position.x;
                        tempDes.z = InGameManager.manager.Player.transform.position.z;

                        if (GetComponent<NavMeshAgent>().enabled) GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }

                    // Flees while afraid and the player is under 2 units away, aiming at the point
                    // mirrored from the player through the boss: a boss at x 5 with the player at
                    // x 4 gets a target x of 6.
                    while (isFear && InGameManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, InGameManager.manager.Player.transform.position) < 2) {
                        Vector3 tempDes = transform.position;
                        tempDes.x += (transform.position.x - InGameManager.manager.Player.transform.position.x);
                        tempDes.z += (transform.position.z - InGameManager.manager.Player.transform.position.z);

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }
                } else if (MainBuildingManager.manager != null) {
                    while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0) {
                        Vector3 tempDes = transform.position;
                        tempDes.x = MainBuildingManager.manager.Player.transform.position.x;
                        tempDes.z = MainBuildingManager.manager.Player.transform.position.z;

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }

                    while (isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, MainBuildingManager.manager.Player.transform.position) < 2) {
                        Vector3 tempDes = transform.position;
                        tempDes.x += (transform.position.x - MainBuildingManager.manager.Player.transform.position.x);
                        tempDes.z += (transform.position.z - MainBuildingManager.manager.Player.transform.position.z);

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }
                }
                isAttack = false;
                isAggresive = false;
                yield return new WaitForSeconds(3f);
            }
            yield return null;
        }
    }

    /// <summary>
    /// True when localPosition x and y lie within the configured bounds, inclusive at both ends.
    /// </summary>
    private bool isEnemyInsideArea() {
        Vector3 pos = transform.localPosition;
        if (pos.x < minXPosMove || pos.x > maxXPosMove) {
            return false;
        } else if (pos.y < minYPosMove || pos.y > maxYPosMove) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stuns for _duration seconds, showing the confuse animation while it lasts.
    /// </summary>
    private IEnumerator StunDuration(float _duration) {
        if (status != "Die") {
            // The boss moves again afterwards, unless he died meanwhile or was already stunned at
            // the start.
            string temp = status;

            status = "Stun";
            uiEnemy.ControlConfuseAnim(true);

            yield return new WaitForSeconds(_duration);
            if (status == "Stun" && temp != "Stun") status = "Move";

            uiEnemy.ControlConfuseAnim(false);
        }
        yield return null;
    }

    [SerializeField]
    private GameObject bullet;

    [SerializeField]
    private GameObject trap;

    [SerializeField]
    private Transform bulletPivot;

    [SerializeField]
    private Transform bulletParent;

    /// <summary>
    /// Provokes the boss for _duration seconds; isAggresive stays true afterwards until
    /// IeEnemyMovement or a fear bomb clears it.
    /// </summary>
    private IEnumerator IeWarCryDuration(float _duration) {
        isProvoked = true;
        isAggresive = true;
        uiEnemy.ControlProvokeAnim();
        yield return new WaitForSeconds(_duration);
        isProvoked = false;
    }

    /// <summary>
    /// Same stun pattern as StunDuration, shown with the web animation instead.
    /// </summary>
    private IEnumerator IeWebArrowDuration(float _duration) {
        if (status != "Die") {
            string temp = status;

            status = "Stun";
            uiEnemy.ControlWebAnim(true);

            yield return new WaitForSeconds(_duration);
            if (status == "Stun" && temp != "Stun") status = "Move";

            uiEnemy.ControlWebAnim(false);
        }
        yield return null;
    }

    /// <summary>
    /// Sets fear and clears the attack flags, then restarts the movement machine so it enters the
    /// flee loop; fear is cleared after _duration, but the flee loop already ends once the player
    /// is 2 units away.
    /// </summary>
    private IEnumerator IeFearBombDuration(float _duration) {
        isFear = true;
        isAttack = false;

        isAggresive = false;
        EnemyMovementCoroutineControl();

        uiEnemy.ControlFearAnim(true);
        yield return new WaitForSeconds(_duration);
        isFear = false;

        uiEnemy.ControlFearAnim(false);
    }

    /// <summary>
    /// Picks a random point in the bounds every 8 to 11 seconds (integer Random.Range excludes 12),
    /// keeping the current local z, and converts it to world space through the parent when there is
    /// one.
    /// </summary>
    private IEnumerator IeEnemyChangeMovement() {
        while (true) {
            Vector3 tempDes = transform.localPosition;
            tempDes.x = Random.Range(minXPosMove, maxXPosMove);
            tempDes.y = Random.Range(minYPosMove, maxYPosMove);
            GetComponent<NavMeshAgent>().destination = transform.parent != null ? transform.parent.TransformPoint(tempDes) : tempDes;

            yield return new WaitForSeconds(Random.Range(8, 12));
        }
    }
}
