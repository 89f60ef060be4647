/*
 * Drives one enemy that wanders at random inside a rectangle of its parent's local x/y plane,
 * chases the player when provoked or attacking, flees under fear, and attacks through two trigger
 * zones on a timer. A status string ("Move", "Idle", "Stun", "Die") is shared by FixedUpdate and
 * the coroutines, and only "Move" in a "Play" menu state lets the NavMeshAgent keep its velocity
 * and animate. Start, and each later re-enable, runs IeStart, which starts the attack loop
 * IeHitPlayer and the movement loop IeEnemyMovement; that loop in turn starts or stops the
 * wandering coroutine. The Hitted overloads and DeBuff change health, status and the aggression
 * flags, and the player is reached through whichever of InGameManager or MainBuildingManager is
 * present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;

public class DorzanScript : MonoBehaviour
{
    /// <summary>
    /// Switched on with this enemy and off in OnDisable, and also hidden when the chapter 1 scene
    /// 23 story step completes on death.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject enemyComponentObj = null;
    /// <summary>
    /// While true, the movement loop chases the player even outside the move area; IeWarCryDuration
    /// sets it for a limited time.
    /// </summary>
    [SerializeField]
    private bool isProvoked;
    /// <summary>
    /// Lets FixedUpdate start a fight once the player is detected inside the area; the movement
    /// loop clears it after each chase.
    /// </summary>
    [SerializeField]
    private bool isAggresive = false;
    /// <summary>
    /// Set for the length of a FearBomb debuff; it blocks attacks and switches the movement loop to
    /// fleeing.
    /// </summary>
    [SerializeField]
    private bool isFear;
    /// <summary>
    /// Bounds of the move area in the parent's local x and y, used both for random wandering
    /// targets and for isEnemyInsideArea; InitiatePosition can overwrite them.
    /// </summary>
    [SerializeField]
    private float minXPosMove = 0;
    [SerializeField]
    private float maxXPosMove = 0;
    [SerializeField]
    private float minYPosMove = 0;
    [SerializeField]
    private float maxYPosMove = 0;
    /// <summary>
    /// Set when the enemy decides to fight, either when hit while not feared or through the
    /// aggression check in FixedUpdate; IeHitPlayer only attacks while it holds, and the movement
    /// loop clears it once the chase ends.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// Handle to the running movement loop, so EnemyMovementCoroutineControl can stop it before
    /// starting a fresh one.
    /// </summary>
    private System.Collections.IEnumerator enumEnemyMovement;
    /// <summary>
    /// Handle to the wandering coroutine; null means none is running, which is how IeEnemyMovement
    /// decides to start one, so every stop must also set it back to null.
    /// </summary>
    private System.Collections.IEnumerator enumEnemyChangeMovement;
    /// <summary>
    /// Lets OnEnable tell a re-enable apart from the first enable, which Start handles.
    /// </summary>
    private System.Collections.IEnumerator enumStart;
    private bool isDetectPlayer;
    /// <summary>
    /// Unscaled stats captured in Awake, so each enable applies the level bonus to the inspector
    /// values and not to an already scaled result.
    /// </summary>
    private int baseMaxHealth;
    private int baseDamage;
    private int baseDefense;

    //Attribute
    private bool isStory = true;
    /// <summary>
    /// Shared state string; the values used are "Move", "Idle" (knock-back), "Stun" and "Die".
    /// </summary>
    private string status = "Move";
    private int health = 1000;
    [SerializeField]
    private int maxHealth = 1000;
    [SerializeField]
    private int damage = 20;
    [SerializeField]
    private int defense = 1;
    [SerializeField]
    private int experience = 20;
    [SerializeField]
    private int gold = 100;
    [SerializeField]
    private float movementSpeed = 1.25f;
    [SerializeField]
    private float attackDelay = 2.0f;
    /// <summary>
    /// Seconds the enemy stays in "Idle" after a pushing hit before it may move again.
    /// </summary>
    private float knockBackTime = 0.3f;

    /// <summary>
    /// Scaled by 100 when pushing each spawned slash projectile.
    /// </summary>
    [SerializeField]
    private float bulletForce = 1.0f;

    // Component
    [SerializeField]
    private Collider detectionCollider = null;
    [SerializeField]
    private Animator enemyAnim = null;
    [SerializeField]
    private Transform healthBar = null;
    [SerializeField]
    private EnemyUserInterface uiEnemy = null;
    [SerializeField]
    private AudioSource[] AudioSourceList = null;

    [SerializeField]
    private EnemyAttackScript enemyAttack = null;
    [SerializeField]
    private DorzanAttackScript dorzanAttack = null;
    [SerializeField]
    private EnemySkillScript enemySkill;
    private int skillDamage;
    [SerializeField]
    private GameObject bullet = null;
    [SerializeField]
    private Transform bulletPivot = null;
    [SerializeField]
    private Transform bulletParent = null;

    // Property
    public bool IsAggresive
    {
        set { isAggresive = value; }
    }
    public bool IsStory
    {
        set { isStory = value; }
    }
    public bool IsDetectPlayer
    {
        get { return isDetectPlayer; }
        set { isDetectPlayer = value; }
    }

    // Public Method
    public void InitiatePosition(float _minXPosMove, float _maxXPosMove, float _minYPosMove, float _maxYPosMove)
    {
        // The next wandering target uses the new bounds; a destination that is already set is kept
        // until then.
        minXPosMove = _minXPosMove;
        maxXPosMove = _maxXPosMove;
        minYPosMove = _minYPosMove;
        maxYPosMove = _maxYPosMove;
    }

    // Unity Method
    void Awake()
    {
        // Awake runs once before the first OnEnable, so the bases are fixed before any scaling.
        baseMaxHealth = maxHealth;
        baseDamage = damage;
        baseDefense = defense;
    }

    void OnEnable()
    {
        enemyComponentObj.SetActive(true);
        maxHealth = baseMaxHealth;
        damage = baseDamage;
        defense = baseDefense;

        //Level Bonus
        if (InGameManager.manager != null)
        {
            if (InGameManager.manager.Player != null)
            {
                // Level scaling adds (Level - 1) * (stat / 8) with integer division, so the
                // rounding does nothing. For maxHealth 1000 at level 3 the result is 1000 + 2 *
                // 125 = 1250. A stat below 8 gets no bonus. The stats are reset to their base
                // values first, so each enable scales from those.
                maxHealth += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
                damage += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
                defense += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
            }
        }
        else if (MainBuildingManager.manager != null)
        {
            if (MainBuildingManager.manager.Player != null)
            {
                maxHealth += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
                damage += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
                defense += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
            }
        }

        // Full health after scaling, so the bar starts at a ratio of 1.
        health = maxHealth;

        // enumStart is still null on the first enable because Start runs after OnEnable; only
        // later enables restart IeStart here, after stopping the old handle.
        if (enumStart != null)
        {
            StopCoroutine(enumStart);

            enumStart = IeStart();
            StartCoroutine(enumStart);
        }
    }

    void OnDisable()
    {
        enemyComponentObj.SetActive(false);

        // Clearing the handle lets IeEnemyMovement start a new wandering coroutine after the next
        // enable.
        if (enumEnemyChangeMovement != null)
        {
            StopCoroutine(enumEnemyChangeMovement);
            enumEnemyChangeMovement = null;
        }

        if (enumEnemyMovement != null)
            StopCoroutine(enumEnemyMovement);
    }

    void Start()
    {
        enumStart = IeStart();
        StartCoroutine(enumStart);
    }

    /// <summary>
    /// Resets health and sets up the agent, starts the attack loop, then after one physics step
    /// zeroes the local rotation and starts the movement loop.
    /// </summary>
    IEnumerator IeStart()
    {
        //Initial 

        enumEnemyMovement = IeEnemyMovement();
        health = maxHealth;

        GetComponent<NavMeshAgent>().speed = movementSpeed;
        // With the agent not turning the body, the local frame that EnemyAnimation reads velocity
        // in stays fixed.
        GetComponent<NavMeshAgent>().updateRotation = false;

        //Start Coroutine
        StartCoroutine(IeHitPlayer());

        yield return new WaitForFixedUpdate();

        transform.localEulerAngles = new Vector3();

        EnemyMovementCoroutineControl();
    }

    private void SetAudioSource()
    {
        AudioScript.audio.SetOtherAudioSource(AudioSourceList);
    }

    private void EnemyHittedSound()
    {
        // Index 0 of AudioSourceList is the hit sound and index 1 the attack sound.
        AudioSourceList[0].Play();
    }

    void EnemyAttackSound()
    {
        AudioSourceList[1].Play();
    }

    void FixedUpdate()
    {
        // In every case other than the two "Play" and "Move" branches the agent's velocity is
        // zeroed on each physics step, which holds the enemy still during knock-back, stun, death
        // or menus.
        if (InGameManager.manager != null && InGameManager.manager.MenuStatus.Contains("Play") && status == "Move")
        {
            // InverseTransformVector gives the velocity in this object's local axes, which
            // EnemyAnimation reads as x for left/right and y for forward/back.
            EnemyAnimation(transform.InverseTransformVector(GetComponent<NavMeshAgent>().velocity));
        }
        else if (MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus.Contains("Play") && status == "Move")
        {
            EnemyAnimation(transform.InverseTransformVector(GetComponent<NavMeshAgent>().velocity));
        }
        else
        {
            GetComponent<NavMeshAgent>().velocity = new Vector3();
        }

        // A detected player plus an enemy inside its area starts a fight; the one-second war cry
        // also sets isProvoked, restarting the movement loop makes it switch to chasing at once,
        // and isAttack keeps this from firing again until the loop clears it.
        if (!isAttack && isAggresive && isDetectPlayer && isEnemyInsideArea() && status != "Stun")
        {
            isAttack = true;

            StartCoroutine(IeWarCryDuration(1));

            EnemyMovementCoroutineControl();
        }
    }

    public void Hitted(int damage, bool isPlayer, bool isCritical)
    {
        // Any hit provokes a calm enemy for one second and makes it aggressive.
        if (!isAggresive)
        {
            StartCoroutine(IeWarCryDuration(1));
        }

        EnemyHittedSound();

        // Damage is squared over defense: damage 20 against defense 1 gives 400, and against
        // defense 4 gives 100.
        int realDamage = Mathf.RoundToInt(damage * ((float)damage / defense));

        // damage * damage is never negative, so a negative result comes only from a negative
        // defense; it is clamped so it cannot heal.
        if (realDamage < 0)
        {
            realDamage = 0;
        }

        if (!isCritical)
        {
            uiEnemy.ShowDamageTaken(realDamage);
        }
        else
        {
            uiEnemy.ShowCriticalDamageTaken(realDamage);
        }


        // Health may go below zero here; CheckHealth then raises or clamps it.
        health -= realDamage;
        ChangeHealthBar();

        // A dead enemy is not checked again, so rewards and the death sequence run once.
        if (status != "Die")
            CheckHealth(health, isPlayer);

        //Attack
        if (!isFear)
        {
            // A hit makes a non-feared enemy fight back, and restarting the movement loop makes it
            // chase straight away instead of waiting for the wandering coroutine.
            isAttack = true;

            EnemyMovementCoroutineControl();
        }
    }

    /// <summary>
    /// Same as the plain hit, plus a push away from the player and a short knock-back.
    /// </summary>
    public void Hitted(int damage, float force, bool isPlayer, bool isCritical)
    {
        if (!isAggresive)
        {
            StartCoroutine(IeWarCryDuration(1));
        }

        EnemyHittedSound();

        //Calculate Force
        Vector3 tempPlayerPosition = new Vector3();
        if (InGameManager.manager != null)
        {
            tempPlayerPosition = InGameManager.manager.Player.transform.position;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempPlayerPosition = MainBuildingManager.manager.Player.transform.position;
        }
        // The push runs from the player to the enemy and is not normalized, so it grows with
        // distance: an enemy 2 units away hit with force 1 gets 200 units of force.
        Vector3 tempVector3 = transform.position - tempPlayerPosition;

        GetComponent<Rigidbody>().AddForceAtPosition(tempVector3 * force * 100, tempPlayerPosition);

        // A stunned enemy keeps its Stun instead of being put into knock-back Idle.
        if (status != "Stun")
            StartCoroutine(IeKnockBack());

        int realDamage = Mathf.RoundToInt(damage * ((float)damage / defense));

        if (realDamage < 0)
        {
            realDamage = 0;
        }

        if (!isCritical)
        {
            uiEnemy.ShowDamageTaken(realDamage);
        }
        else
        {
            uiEnemy.ShowCriticalDamageTaken(realDamage);
        }

        health -= realDamage;
        ChangeHealthBar();

        if (status != "Die")
            CheckHealth(health, isPlayer);

        //Attack
        if (!isFear)
        {
            isAttack = true;

            EnemyMovementCoroutineControl();
        }
    }

    /// <summary>
    /// Adds an optional stun on top of the push; the push is scaled by 500 here, not 100.
    /// </summary>
    public void Hitted(int damage, float force, bool isPlayer, bool isCritical, bool isStun, float statusDuration)
    {
        if (!isAggresive)
        {
            StartCoroutine(IeWarCryDuration(1));
        }

        EnemyHittedSound();

        //Calculate Force
        Vector3 tempPlayerPosition = new Vector3();
        if (InGameManager.manager != null)
        {
            tempPlayerPosition = InGameManager.manager.Player.transform.position;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempPlayerPosition = MainBuildingManager.manager.Player.transform.position;
        }
        Vector3 tempVector3 = transform.position - tempPlayerPosition;

        GetComponent<Rigidbody>().AddForceAtPosition(tempVector3 * force * 500, tempPlayerPosition);

        // A stunning hit skips knock-back, since the stun coroutine sets the status itself.
        if (!isStun && status != "Stun")
            StartCoroutine(IeKnockBack());

        int realDamage = Mathf.RoundToInt(damage * ((float)damage / defense));

        if (realDamage < 0)
        {
            realDamage = 0;
        }

        if (!isCritical)
        {
            uiEnemy.ShowDamageTaken(realDamage);
        }
        else
        {
            uiEnemy.ShowCriticalDamageTaken(realDamage);
        }

        health -= realDamage;
        ChangeHealthBar();

        if (status != "Die")
            CheckHealth(health, isPlayer);

        //Attack
        if (!isFear)
        {
            isAttack = true;

            EnemyMovementCoroutineControl();
        }

        if (isStun)
        {
            print("Enemy Got Stun");

            // StunDuration sets "Stun" at its start and returns the enemy to "Move" at its end
            // if it is still stunned.
            StartCoroutine(StunDuration(statusDuration));
        }
    }

    /// <summary>
    /// Dispatches on the skill name; any other name does nothing.
    /// </summary>
    public void DeBuff(string skillName, float duration)
    {
        if (skillName == "WarCry")
        {
            StartCoroutine(IeWarCryDuration(duration));
        }
        else if (skillName == "WebArrow")
        {
            // A web arrow provokes a calm enemy for the same duration and holds it in Stun.
            if (!isAggresive)
            {
                StartCoroutine(IeWarCryDuration(duration));
            }
            StartCoroutine(IeWebArrowDuration(duration));
        }
        else if (skillName == "FearBomb")
        {
            StartCoroutine(IeFearBombDuration(duration));
        }
    }

    // Private Method
    void ChangeHealthBar()
    {
        // Only x is scaled, to the health fraction: 313 of 1250 gives about 0.25.
        Vector3 tempVector3 = healthBar.localScale;
        tempVector3.x = (float)health / maxHealth;
        healthBar.localScale = tempVector3;
    }

    void EnemyAnimation(Vector3 _moveVec)
    {
        bool isMoveHorizontal = false;
        bool isMoveVertical = false;

        // A 0.05 dead zone on each axis keeps tiny agent drift from switching animations; positive
        // local y plays MoveBackward and negative plays MoveForward.
        if (_moveVec.y > 0.05f)
        {
            isMoveVertical = true;
            EnemyAnimation("MoveBackward");
        }
        else if (_moveVec.y < -0.05f)
        {
            isMoveVertical = true;
            EnemyAnimation("MoveForward");
        }

        if (_moveVec.x < -0.05f)
        {
            isMoveHorizontal = true;
            EnemyAnimation("MoveLeft");
        }
        else if (_moveVec.x > 0.05f)
        {
            isMoveHorizontal = true;
            EnemyAnimation("MoveRight");
        }

        // Once the move flags are set, an axis without motion has its animator integer reset to 0,
        // so going from diagonal to straight drops the stale direction.
        if (!isMoveHorizontal && !isMoveVertical)
        {
            EnemyAnimation("Idle");
        }

        if (!isMoveHorizontal)
        {
            EnemyAnimation("NotMoveHorizontal");
        }
        else if (!isMoveVertical)
        {
            EnemyAnimation("NotMoveVertical");
        }
    }

    /// <summary>
    /// Directions set the integers BackwardForward and LeftRight to 2, -2 or 0, while deaths and
    /// the attack fire triggers; an unknown name only resets the animator speed to 1.
    /// </summary>
    void EnemyAnimation(string _type)
    {
        enemyAnim.speed = 1;
        if (_type == "MoveForward")
        {
            enemyAnim.SetInteger("BackwardForward", 2);
        }
        else if (_type == "MoveBackward")
        {
            enemyAnim.SetInteger("BackwardForward", -2);
        }
        else if (_type == "MoveLeft")
        {
            enemyAnim.SetInteger("LeftRight", -2);
        }
        else if (_type == "MoveRight")
        {
            enemyAnim.SetInteger("LeftRight", 2);
        }
        else if (_type == "Idle")
        {
            enemyAnim.SetInteger("BackwardForward", 0);
            enemyAnim.SetInteger("LeftRight", 0);
        }
        else if (_type == "NotMoveHorizontal")
        {
            enemyAnim.SetInteger("LeftRight", 0);
        }
        else if (_type == "NotMoveVertical")
        {
            enemyAnim.SetInteger("BackwardForward", 0);
        }
        else if (_type == "Die1")
        {
            enemyAnim.SetTrigger("Die1");
        }
        else if (_type == "Die2")
        {
            enemyAnim.SetTrigger("Die2");
        }
        else if (_type == "Attack")
        {
            enemyAnim.SetTrigger("IsAttack");
        }
    }

    /// <summary>
    /// Plays the second death animation and deactivates the whole object one second later, which
    /// runs OnDisable.
    /// </summary>
    public void Die2()
    {
        StartCoroutine(IeDie2());
    }

    /// <summary>
    /// Stopping before restarting makes sure only one movement loop runs, and the new one
    /// re-evaluates the flags from its top at once.
    /// </summary>
    void EnemyMovementCoroutineControl()
    {
        if (enumEnemyMovement != null)
        {
            StopCoroutine(enumEnemyMovement);
        }
        enumEnemyMovement = IeEnemyMovement();
        StartCoroutine(enumEnemyMovement);
    }

    /// <summary>
    /// Holds status at "Idle" for knockBackTime, so FixedUpdate zeroes the agent's velocity, and
    /// returns to "Move" only if no stun or death changed the status meanwhile.
    /// </summary>
    IEnumerator IeKnockBack()
    {
        if (status != "Die")
        {
            status = "Idle";
            yield return new WaitForSeconds(knockBackTime);
            if (status == "Idle")
                status = "Move";
        }
        yield return null;
    }

    void CheckHealth(int _health, bool _isPlayer)
    {
        // In chapter 1 scene 15 under InGameManager the enemy cannot die: health at or below a
        // quarter is raised back to ceil(maxHealth * 0.25), for example 313 for maxHealth 1250.
        if (InGameManager.manager != null && InGameManager.manager.Player.CharacterInfo.Chapter == 1 && InGameManager.manager.Player.CharacterInfo.Scene == 15)
        {
            if (_health <= (maxHealth * 0.25f))
            {
                health = Mathf.CeilToInt(maxHealth * 0.25f);
                ChangeHealthBar();
            }
        }
        else if (_health <= 0 && status != "Die")
        {
            //Event on Die
            status = "Die";
            // Death runs once: status becomes "Die" and the detection collider is turned off, and
            // experience and gold go to the player only when the killing hit came from the player.
            detectionCollider.enabled = false;
            if (_isPlayer)
            {
                if (InGameManager.manager != null)
                {
                    InGameManager.manager.Player.AddExperience(experience);
                    InGameManager.manager.Player.AddGold(gold);
                }
                else if (MainBuildingManager.manager != null)
                {
                    MainBuildingManager.manager.Player.AddExperience(experience);
                    MainBuildingManager.manager.Player.AddGold(gold);
                }
            }

            health = 0;
            ChangeHealthBar();

            AudioScript.audio.PlayDead();
            StartCoroutine(IeDelayDestroyEnemy());
        }
        else if (health < 0)
        {
            health = 0;
            ChangeHealthBar();
        }
    }

    IEnumerator IeDelayDestroyEnemy()
    {
        status = "Die";
        // Waits 0.75 s before the Die1 animation; this coroutine leaves the object itself active.
        yield return new WaitForSeconds(0.75f);
        EnemyAnimation("Die1");

        if (isStory)
        {
            CharacterClass tempChar = null;
            if (InGameManager.manager != null)
            {
                tempChar = InGameManager.manager.Player.CharacterInfo;
                // Only the chapter 1, scene 23, story part 2 step advances to part 3 and hides
                // enemyComponentObj; chapter and scene are written back unchanged, and other
                // deaths only animate.
                if (tempChar.Chapter == 1 && tempChar.Scene == 23 && tempChar.StoryPart == 2)
                {
                    tempChar.Chapter = 1;
                    tempChar.Scene = 23;
                    tempChar.StoryPart = 3;
                    InGameManager.manager.UIManager.ShowNextStoryUIScene();

                    enemyComponentObj.SetActive(false);
                }
            }
        }
    }

    IEnumerator IeDie2()
    {
        EnemyAnimation("Die2");
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs every frame: once the enemy is attacking in a "Play" menu state, it waits attackDelay
    /// and acts on whichever attack zone touches the player. The dorzanAttack zone spawns a slash
    /// projectile, and the enemyAttack zone deals melee damage after a further 0.2 s. Each
    /// condition is checked again after every wait, because stun, fear, death or a menu change can
    /// happen during it.
    /// </summary>
    IEnumerator IeHitPlayer()
    {
        while (true)
        {
            if (status != "Stun" && status != "Die" && !isFear)
            {
                if (InGameManager.manager != null)
                {
                    if (InGameManager.manager.MenuStatus.Contains("Play") && isAttack)
                    {
                        yield return new WaitForSeconds(attackDelay);

                        if (dorzanAttack.IsColliderWithPlayer || enemyAttack.IsColliderWithPlayer)
                        {
                            EnemyAttackSound();
                            EnemyAnimation("Attack");
                        }

                        if (dorzanAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
                        {
                            // The slash spawns at the enemy's position under bulletParent, rotated
                            // from the pivot parent's local angles plus 90 on z.
                            GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                            tempBullet.transform.SetParent(bulletParent);

                            Vector3 tempRotation = bulletPivot.transform.parent.localEulerAngles;
                            tempRotation.z += 90;
                            tempBullet.transform.localEulerAngles = tempRotation;

                            // Slash damage here is 75% of damage, so 20 gives 15; the
                            // MainBuildingManager branch uses half with integer division, so 20
                            // gives 10.
                            tempBullet.GetComponent<DorzanSlashAttackScript>().Damage = Mathf.RoundToInt(damage * 0.75f);

                            Rigidbody tempBulletRigidbody = tempBullet.GetComponent<Rigidbody>();
                            // The enemy's right axis, scaled by bulletForce * 100, passes through
                            // the pivot's TransformVector before being applied.
                            tempBulletRigidbody.AddForce(bulletPivot.transform.TransformVector(transform.right * bulletForce * 100));
                        }

                        if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
                        {
                            // The zone is tested again after 0.2 s, so a player who leaves it in
                            // that time takes no damage.
                            yield return new WaitForSeconds(0.2f);
                            if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
                            {
                                InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1, false);
                            }
                        }
                    }
                }
                else if (MainBuildingManager.manager != null)
                {
                    if (MainBuildingManager.manager.MenuStatus.Contains("Play") && isAttack)
                    {
                        yield return new WaitForSeconds(attackDelay);

                        if (dorzanAttack.IsColliderWithPlayer || enemyAttack.IsColliderWithPlayer)
                        {
                            EnemyAttackSound();
                            EnemyAnimation("Attack");
                        }

                        if (dorzanAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
                        {
                            GameObject tempBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                            tempBullet.transform.SetParent(bulletParent);

                            Vector3 tempRotation = bulletPivot.transform.parent.localEulerAngles;
                            tempRotation.z += 90;
                            tempBullet.transform.localEulerAngles = tempRotation;

                            tempBullet.GetComponent<DorzanSlashAttackScript>().Damage = damage / 2;

                            Rigidbody tempBulletRigidbody = tempBullet.GetComponent<Rigidbody>();
                            tempBulletRigidbody.AddForce(bulletPivot.transform.TransformVector(transform.right * bulletForce * 100));
                        }

                        if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
                        {
                            yield return new WaitForSeconds(0.2f);
                            if (enemyAttack.IsColliderWithPlayer && status != "Stun" && status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
                            {
                                MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1, false);
                            }
                        }
                    }
                }
            }
            // Yields one frame, so an idle pass never loops again within the same frame.
            yield return null;
        }
    }

    /// <summary>
    /// When calm (not attacking, provoked or feared) it keeps one wandering coroutine running;
    /// otherwise it stops wandering, chases, then flees, and finally calms the enemy and pauses 3 s
    /// before checking again.
    /// </summary>
    IEnumerator IeEnemyMovement()
    {
        while (true)
        {
            if (!isAttack && !isProvoked && !isFear)
            {
                if (enumEnemyChangeMovement == null)
                {
                    enumEnemyChangeMovement = IeEnemyChangeMovement();
                    StartCoroutine(enumEnemyChangeMovement);
                }
                yield return new WaitForFixedUpdate();
            }
            else
            {
                yield return new WaitForFixedUpdate();

                if (enumEnemyChangeMovement != null)
                {
                    StopCoroutine(enumEnemyChangeMovement);
                    enumEnemyChangeMovement = null;
                }

                if (InGameManager.manager != null)
                {
                    // && binds before ||, so a provoked enemy chases even outside its area, while
                    // an attacking one stops once it leaves the area. The chase also ends when the
                    // player's health reaches 0, and only x and z follow the player, so the enemy
                    // keeps its own height.
                    while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && InGameManager.manager.Player.CharacterInfo.Health > 0)
                    {
                        Vector3 tempDes = transform.position;
                        tempDes.x = InGameManager.manager.Player.transform.position.x;
                        tempDes.z = InGameManager.manager.Player.transform.position.z;

                        if (GetComponent<NavMeshAgent>().enabled)
                        {
                            GetComponent<NavMeshAgent>().destination = tempDes;
                        }

                        yield return new WaitForFixedUpdate();
                    }

                    // Fleeing mirrors the player through the enemy: enemy x 5 and player x 6 give
                    // a target x of 4. It lasts while the enemy is feared and within 2 units of
                    // the player.
                    while (isFear && InGameManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, InGameManager.manager.Player.transform.position) < 2)
                    {
                        Vector3 tempDes = transform.position;
                        tempDes.x = tempDes.x - (InGameManager.manager.Player.transform.position.x - tempDes.x);
                        tempDes.z = tempDes.z - (InGameManager.manager.Player.transform.position.z - tempDes.z);

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }
                }
                else if (MainBuildingManager.manager != null)
                {
                    while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0)
                    {
                        Vector3 tempDes = transform.position;
                        tempDes.x = MainBuildingManager.manager.Player.transform.position.x;
                        tempDes.z = MainBuildingManager.manager.Player.transform.position.z;

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }

                    while (isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, MainBuildingManager.manager.Player.transform.position) < 2)
                    {
                        Vector3 tempDes = transform.position;
                        tempDes.x = tempDes.x - (MainBuildingManager.manager.Player.transform.position.x - tempDes.x);
                        tempDes.z = tempDes.z - (MainBuildingManager.manager.Player.transform.position.z - tempDes.z);

                        GetComponent<NavMeshAgent>().destination = tempDes;

                        yield return new WaitForFixedUpdate();
                    }
                }

                // With both flags cleared, FixedUpdate must detect the player again before the
                // next fight, and the 3 s wait delays the return to wandering.
                isAttack = false;
                isAggresive = false;
                yield return new WaitForSeconds(3);
            }
            yield return null;
        }
    }

    /// <summary>
    /// True when localPosition lies within the x and y bounds, edges included, in the same local
    /// frame as the wandering targets.
    /// </summary>
    bool isEnemyInsideArea()
    {
        Vector3 tempVector3 = transform.localPosition;
        if (tempVector3.x < minXPosMove || tempVector3.x > maxXPosMove)
        {
            return false;
        }
        else if (tempVector3.y < minYPosMove || tempVector3.y > maxYPosMove)
        {
            return false;
        }

        return true;
    }

    IEnumerator StunDuration(float _duration)
    {
        if (status != "Die")
        {
            // At the end the enemy moves again, unless it died or was already stunned at the
            // start.
            string tempStatus = status;
            status = "Stun";
            uiEnemy.ControlConfuseAnim(true);
            yield return new WaitForSeconds(_duration);
            if (status == "Stun" && tempStatus != "Stun")
                status = "Move";
            uiEnemy.ControlConfuseAnim(false);
        }
        yield return null;
    }

    /// <summary>
    /// Sends the agent to a new random point in the area unless the menu status is "Pause". The
    /// float Random.Range includes both bounds, while the integer wait Random.Range(8, 12) is 8 to
    /// 11 seconds.
    /// </summary>
    IEnumerator IeEnemyChangeMovement()
    {
        while (true)
        {
            Vector3 tempDes = transform.localPosition;
            // The random target is in local coordinates, and the parent's TransformPoint turns it
            // into world space.
            tempDes.x = Random.Range(minXPosMove, maxXPosMove);
            tempDes.y = Random.Range(minYPosMove, maxYPosMove);

            if (InGameManager.manager != null)
            {
                if (InGameManager.manager.MenuStatus != "Pause")
                {
                    GetComponent<NavMeshAgent>().destination = transform.parent != null ? transform.parent.TransformPoint(tempDes) : tempDes;
                }
            }
            else if (MainBuildingManager.manager != null)
            {
                if (MainBuildingManager.manager.MenuStatus != "Pause")
                {
                    GetComponent<NavMeshAgent>().destination = transform.parent != null ? transform.parent.TransformPoint(tempDes) : tempDes;
                }
            }

            yield return new WaitForSeconds(Random.Range(8, 12));
        }
    }

    /// <summary>
    /// isAggresive stays true after the provoke window ends; the movement loop clears it when its
    /// chase finishes.
    /// </summary>
    IEnumerator IeWarCryDuration(float _duration)
    {
        isProvoked = true;
        isAggresive = true;
        uiEnemy.ControlProvokeAnim();
        yield return new WaitForSeconds(_duration);
        isProvoked = false;
    }

    /// <summary>
    /// Works like StunDuration but shows the web animation; status is restored only if this call
    /// found the enemy not already stunned.
    /// </summary>
    IEnumerator IeWebArrowDuration(float _duration)
    {
        if (status != "Die")
        {
            string tempStatus = status;
            status = "Stun";
            uiEnemy.ControlWebAnim(true);
            yield return new WaitForSeconds(_duration);
            if (status == "Stun" && tempStatus != "Stun")
                status = "Move";
            uiEnemy.ControlWebAnim(false);
        }
        yield return null;
    }

    /// <summary>
    /// Fear clears both fight flags and restarts the movement loop, which then takes its flee
    /// branch, and IeHitPlayer skips attacks while isFear is set. When the time ends the flags stay
    /// cleared, so unless it is hit or provoked the enemy goes back to wandering.
    /// </summary>
    IEnumerator IeFearBombDuration(float _duration)
    {
        isFear = true;
        isAttack = false;
        isAggresive = false;
        EnemyMovementCoroutineControl();
        uiEnemy.ControlFearAnim(true);
        yield return new WaitForSeconds(_duration);
        isFear = false;
        uiEnemy.ControlFearAnim(false);
    }
}
