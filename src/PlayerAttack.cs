/**
 * \file   PlayerAttack.cs
 * \brief  A file that contains everything of \c PlayerAttack class.
 */

using System.Collections;
using UnityEngine;

/**
 * \public class PlayerAttack
 * \brief A class contains of all Player attack actions.
 */
public class PlayerAttack : MonoBehaviour
{
    /// <summary>
    /// Its Status, StatusAilments, PlayerAngle and CharacterInfo control whether an attack happens
    /// and which way it faces.
    /// </summary>
    [SerializeField] private PlayerScript player;
    [SerializeField] private GameObject swordmanAttackObj;
    [SerializeField] private GameObject archerAttackObj;

    /**
     * \private attackCountDown
     * \brief A variable that will server as an attack cooldown handler.
     */
    private float attackCountDown;

    /**
     * \private attackDelay
     * \brief A variable that will server as an attack cooldown delayer handler.
     */
    private float attackDelay = 0.01f;

    /**
     * \private attackSpeed
     * \brief A variable that will server as a handler on how long is the delay value between attacks.
     */
    [SerializeField] private float attackSpeed = 1f;

    /**
     * \private isAttack
     * \brief A variable that will serve as an handler to check if player is Attacking or Not.
     */
    private bool isAttack;

    [SerializeField] private PlayerArcherAttackScript archerAttackScript;
    [SerializeField] private PlayerSwordmanAttackScript swordmanAttackScript;

    /// <summary>
    /// Remaining cooldown as a fraction of the full AttackSpeed, so 1 means the cooldown just
    /// started and 0 means it is over. With AttackSpeed 1.2 and 0.6 seconds left, this returns 0.5.
    /// With Wind Aura the countdown starts at half the speed value, so the fraction starts at 0.5.
    /// When neither manager exists the else branch still reads InGameManager.manager.
    /// </summary>
    public float AttackCountdown
    {
        get
        {
            // MainBuildingManager is checked first here, while most other methods check
            // InGameManager first. Both give the same result only when a single manager exists.
            if(MainBuildingManager.manager != null)
                return attackCountDown / MainBuildingManager.manager.Player.CharacterInfo.AttackSpeed;
            else
                return attackCountDown / InGameManager.manager.Player.CharacterInfo.AttackSpeed;
        }
    }

    /// <summary>
    /// Stays true for the whole Delayer run. Only the normal archer shot and the normal sword swing
    /// read this flag and start Delayer, so skill casts neither wait for it nor set it.
    /// </summary>
    public bool IsAttackInCooldown
    {
        get { return isAttack; }
    }

    public PlayerArcherAttackScript ArcherAttackScript
    {
        get { return archerAttackScript; }
    }

    public PlayerSwordmanAttackScript SwordmanAttackScript
    {
        get { return swordmanAttackScript; }
    }
    
    /// <summary>
    /// Both attack objects start hidden. EnablePlayerAttack turns on the one that matches the
    /// class.
    /// </summary>
    private void Start()
    {
        swordmanAttackObj.SetActive(false);
        archerAttackObj.SetActive(false);
    }

    /**
     * \func ArcherAttack()
     * \brief Used with \c ArcherTypeAttack on its tasks to control the Archer type attack action. Basically used to check
     * for link on other class.
     */
    public void ArcherAttack()
    {
        // Mixes the ArcherAttackScript property with the archerAttackScript field. Both return the
        // same reference.
        Attack(ArcherAttackScript.Pivot, ArcherAttackScript.Arrow, ArcherAttackScript.Parent, ArcherAttackScript.Force,
            archerAttackScript.Crosshair);
    }

    /**
     * \func Attack(Transform, GameObject, Transform, float, Transform)
     * \brief Used with \c ArcherTypeAttack on its tasks to control the Archer type attack action. Basically used to transfer value
     * and run the intended main function.
     */
    public void Attack(Transform _pivot, GameObject _bullet, Transform _parent, float _force, Transform _crosshair)
    {
        // The pause check passes when either manager exists and is not showing "Pause" or
        // "ExitMenu". Because of the ||, an unpaused MainBuildingManager lets the attack through
        // even if InGameManager is paused, and the reverse also holds.
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            // Attacks are dropped while the player is dead, placing a tower, or stunned. They are
            // ignored, not queued.
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                StartCoroutine(ArcherTypeAttack(_pivot, _bullet, _parent, _force,
                    _crosshair));
        }
    }
    public void AttackCast(Transform _pivot, GameObject _bullet, Transform _parent, float _force, string _skillName,
        int _skillDamage)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                StartCoroutine(ArcherCastAttack(_pivot, _bullet, _parent, _force, _skillName, _skillDamage));
        }
    }

    public void DeBuffCast(Transform _pivot, GameObject _bullet, Transform _parent, float _force, string _skillName,
        float _skillDuration)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                StartCoroutine(ArcherCastDeBuff(_pivot, _bullet, _parent, _force, _skillName, _skillDuration));
        }
    }

    /**
     * \func SwordmanAttack()
     * \brief Used with \c SwordmanTypeAttack on its tasks to control the Swordman type attack action. Basically used to check
     * for link on other class.
     */
    public void SwordmanAttack()
    {
        Attack(SwordmanAttackScript.Sword, swordmanAttackScript.Pivot,
            swordmanAttackScript.SlashAnim);
    }
    public void Attack(Collider _sword, Transform _pivot, Animator _attackAnim)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                SwordmanTypeAttack(_sword, _pivot, _attackAnim);
        }
    }
    public void AttackCast(Collider _sword, Transform _pivot)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                SwordmanCastAttack(_sword, _pivot, false, string.Empty);
        }
    }
    public void AttackCast(Collider _sword, Transform _pivot, bool _isSkill, string _skillName)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                SwordmanCastAttack(_sword, _pivot, _isSkill, _skillName);
        }
    }
    public void AttackCast(Collider[] _sword, Transform _pivot, bool _isSkill, string _skillName)
    {
        if(InGameManager.manager != null && InGameManager.manager.MenuStatus != "Pause" &&
           InGameManager.manager.MenuStatus != "ExitMenu" ||
           MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus != "Pause" &&
           MainBuildingManager.manager.MenuStatus != "ExitMenu")
        {
            if (player.Status != "Dead" && player.Status != "PutTower" && !player.StatusAilments.Contains("Stun"))
                SwordmanCastAttack(_sword, _pivot, _isSkill, _skillName);
        }
    }


    public void EnablePlayerAttack()
    {
        // Only "Swordman" and "Archer" are handled. Any other class name leaves both attack
        // objects unchanged.
        if (InGameManager.manager != null &&
            InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" ||
            MainBuildingManager.manager != null &&
            MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            swordmanAttackObj.SetActive(true);
        }
        else if (InGameManager.manager != null &&
                 InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer" ||
                 MainBuildingManager.manager != null &&
            MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            archerAttackObj.SetActive(true);
        }
    }

    public void DisablePlayerAttack()
    {
        if (InGameManager.manager != null &&
            InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" ||
            MainBuildingManager.manager != null &&
            MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            swordmanAttackObj.SetActive(false);
        }
        else if (InGameManager.manager != null &&
                 InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer" ||
                 MainBuildingManager.manager != null &&
            MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            archerAttackObj.SetActive(false);
        }
    }

    /**
     * \func ArcherTypeAttack(Transform, GameObject, Transform, float, Transform)
     * \brief Used with \c Attack as a child function. Acts the main function to process and send damage
     * and hit direction to the flying arrow.
     */
    private IEnumerator ArcherTypeAttack(Transform _pivot, GameObject _bullet, Transform _parent, float _force,
        Transform _crosshair)
    {
        // The cooldown check is done once at the start of the coroutine. Delayer then sets
        // isAttack before the first yield, so a second call in the same frame is turned away.
        if (!isAttack)
        {
            AudioScript.audio.PlayArrow();

            if (player.CharacterInfo.PlayerGender == "Male")
            {
                AudioScript.audio.PlayMaleArcherAttack();
            }
            else if (player.CharacterInfo.PlayerGender == "Female")
            {
                AudioScript.audio.PlayFemaleArcherAttack();
            }

            // Delayer begins before the 0.25 second wind-up, so the cooldown counts from the key
            // press, not from when the arrow leaves.
            StartCoroutine(Delayer());
            SetCharacterAnimation(_pivot.transform.GetChild(0).position);

            // Wind-up delay so the arrow spawns after the attack animation has started. Pivot
            // rotation and spawn position are read after this wait, so the arrow follows the
            // player's facing at release time.
            yield return new WaitForSeconds(0.25f);

            if(InGameManager.manager != null)
                attackSpeed = InGameManager.manager.Player.CharacterInfo.AttackSpeed;
            else if(MainBuildingManager.manager != null)
                attackSpeed = MainBuildingManager.manager.Player.CharacterInfo.AttackSpeed;

            if (InGameManager.manager != null)
            {
                // The pivot is rotated before child 0's rotation and position are read, so the
                // arrow spawns at the muzzle and faces the current aim.
                _pivot.transform.localEulerAngles = new Vector3(0f, 0f, InGameManager.manager.Player.PlayerAngle);
            }
            else if (MainBuildingManager.manager != null)
            {
                _pivot.transform.localEulerAngles = new Vector3(0f, 0f, MainBuildingManager.manager.Player.PlayerAngle);
            }

            Quaternion tempRot = _pivot.transform.GetChild(0).rotation;

            GameObject tempBulletHandler = Instantiate(_bullet,
                _pivot.transform.GetChild(0).position, tempRot) as GameObject;
            tempBulletHandler.transform.SetParent(_parent);
            // Turns the spawned arrow 90 degrees about its local Z axis to line up the arrow model
            // with the pivot direction. The force below does not depend on this rotation.
            tempBulletHandler.transform.Rotate(Vector3.forward * 90f);
            
            // Critical chance in percent is Agility / 2, so Agility 30 gives a 15% chance and
            // Agility 200 or more always crits. Crit damage is rolled again inside Damage(true).
            if(Random.Range(0f, 100f) < player.CharacterInfo.Agility/2f)
            {
                tempBulletHandler.GetComponent<ArrowScript>().Damage = Damage(true);
                tempBulletHandler.GetComponent<ArrowScript>().IsCritical = true;
            }
            else
            {
                tempBulletHandler.GetComponent<ArrowScript>().Damage = Damage(false);
            }

            Rigidbody tempRigidbody = tempBulletHandler.GetComponent<Rigidbody>();

            // The force is transform.right scaled by _force * 50, taken through the pivot's
            // TransformVector. The pivot's own scale therefore also changes the launch speed.
            tempRigidbody.AddForce(_pivot.transform.TransformVector(transform.right * _force * 50f));
        }

        yield return null;
    }

    private IEnumerator ArcherCastAttack(Transform _pivot, GameObject _bullet, Transform _parent, float _force,
        string _skillName, int _skillDamage)
    {
        // Skill shots skip isAttack and Delayer, so they ignore and do not trigger the normal
        // attack cooldown.
        _pivot.transform.localEulerAngles = new Vector3(0f, 0f, player.PlayerAngle);
        SetCharacterAnimation(_pivot.transform.GetChild(0).position);

        yield return new WaitForSeconds(0.25f);

        GameObject tempBulletHandler = Instantiate(_bullet,
            _pivot.transform.GetChild(0).position, _pivot.transform.GetChild(0).rotation) as GameObject;

        tempBulletHandler.transform.SetParent(_parent);
        tempBulletHandler.transform.Rotate(Vector3.forward * 90f);


        // Only "Longshot" gets damage set. Any other skill name launches a projectile with
        // whatever damage the prefab already holds.
        if (_skillName == "Longshot")
        {
            if(Random.Range(0f, 100f) < player.CharacterInfo.Agility/2f)
            {
                // Crit deals 75% of the crit roll plus the flat skill damage, and a normal hit
                // deals 50% of the roll plus the skill damage. For example, a roll of 40 with
                // skill damage 20 gives RoundToInt(40 * 0.5 + 20) = 40.
                tempBulletHandler.GetComponent<LongshotArrowScript>().Damage = Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage);
                tempBulletHandler.GetComponent<LongshotArrowScript>().IsCritical = true;
            }
            else
            {
                tempBulletHandler.GetComponent<LongshotArrowScript>().Damage = Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage);
            }
        }

        Rigidbody tempRigidbody = tempBulletHandler.GetComponent<Rigidbody>();

        tempRigidbody.AddForce(_pivot.transform.TransformVector(transform.right * _force * 50f));
    }

    private IEnumerator ArcherCastDeBuff(Transform _pivot, GameObject _bullet, Transform _parent, float _force,
        string _skillName, float _skillDuration)
    {
        // Unlike ArcherCastAttack, the animation direction here is read from child 0 before the
        // pivot is rotated to PlayerAngle. The facing animation can therefore follow the previous
        // aim.
        SetCharacterAnimation(_pivot.transform.GetChild(0).position);

        yield return new WaitForSeconds(0.25f);

        _pivot.transform.localEulerAngles = new Vector3(0f, 0f, player.PlayerAngle);

        GameObject tempBulletHandler = Instantiate(_bullet,
            _pivot.transform.GetChild(0).position, _pivot.transform.GetChild(0).rotation) as GameObject;
        tempBulletHandler.transform.SetParent(_parent);
        tempBulletHandler.transform.Rotate(Vector3.forward * 90f);

        if (_skillName == "WebArrow")
        {
            tempBulletHandler.GetComponent<WebArrowScript>().Duration = _skillDuration;
        }
        else if (_skillName == "FearBomb")
        {
            // FearBomb clears the 90 degree turn and the inherited rotation, so the bomb spawns
            // with no local rotation under _parent.
            tempBulletHandler.transform.localEulerAngles = new Vector3();
            tempBulletHandler.GetComponent<FearBombScript>().Duration = _skillDuration;
        }

        Rigidbody tempRigidbody = tempBulletHandler.GetComponent<Rigidbody>();

        // Debuff projectiles use a multiplier of 100 instead of 50, so at equal _force they get
        // double the push of damage arrows.
        tempRigidbody.AddForce(_pivot.transform.TransformVector(transform.right * _force * 100f));
    }

    /**
     * \func HitEnemy(EnemyScript, float)
     * \brief Used with \c ArcherTypeAttack on its tasks to control the Archer type attack action. Basically used as Parameter for
     * enemy got hit.
     */
    public void HitEnemy(EnemyScript _enemy, float _force)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        // Same crit roll as the shot path: Agility / 2 percent. tempCharacter stays null when
        // neither manager exists, so this line needs one of them.
        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Damage(true), _force, true, true);
        else
            _enemy.Hitted(Damage(false), _force, true, false);
    }
    
    public void HitEnemy(TerritoryEnemyScript _enemy, float _force)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Damage(true), _force, true, true);
        else
            _enemy.Hitted(Damage(false), _force, true, false);
    }

    public void HitEnemy(DorzanScript _enemy, float _force)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }
        
        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Damage(true), _force, true, true);
        else
            _enemy.Hitted(Damage(false), _force, true, false);
    }

    public void HitEnemy(FireLordScript _enemy, float _force)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Damage(true), _force, true, true);
        else
            _enemy.Hitted(Damage(false), _force, true, false);
    }

    public void HitEnemy(DamienTrevilScript _enemy, float _force)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Damage(true), _force, true, true);
        else
            _enemy.Hitted(Damage(false), _force, true, false);
    }

    public void HitEnemy(EnemyScript _enemy, float _force, int _skillDamage)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force, true, false);
    }
    
    public void HitEnemy(TerritoryEnemyScript _enemy, float _force, int _skillDamage)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force, true, false);
    }

    public void HitEnemy(DorzanScript _enemy, float _force, int _skillDamage)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force, true, false);
    }

    public void HitEnemy(FireLordScript _enemy, float _force, int _skillDamage)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force, true, false);
    }

    public void HitEnemy(DamienTrevilScript _enemy, float _force, int _skillDamage)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force, true, false);
    }

    /// <summary>
    /// Collider index below 2 gives the weaker result: 75% of the crit roll plus full skill damage,
    /// or 50% of a normal roll plus half the skill damage. Index 2 and above gives double knockback
    /// and more damage. DancingSword's third collider is index 2.
    /// </summary>
    public void HitEnemy(EnemyScript _enemy, float _force, int _skillDamage, int _indexCollider)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (_indexCollider < 2)
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                    _force, true, false);
        }
        else
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) + _skillDamage * 2),
                    _force * 2, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) + (_skillDamage)),
                    _force * 2, true, false);
        }
    }
    
    public void HitEnemy(TerritoryEnemyScript _enemy, float _force, int _skillDamage, int _indexCollider)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (_indexCollider < 2)
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                    _force, true, false);
        }
        else
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + (_skillDamage * 2)),
                    _force * 2, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force * 2, true,
                    false);
        }
    }

    public void HitEnemy(DorzanScript _enemy, float _force, int _skillDamage, int _indexCollider)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (_indexCollider < 2)
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                    _force, true, false);
        }
        else
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + (_skillDamage * 2)),
                    _force * 2, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force * 2, true,
                    false);
        }
    }

    public void HitEnemy(FireLordScript _enemy, float _force, int _skillDamage, int _indexCollider)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (_indexCollider < 2)
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                    _force, true, false);
        }
        else
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + (_skillDamage * 2)),
                    _force * 2, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force * 2, true,
                    false);
        }
    }

    public void HitEnemy(DamienTrevilScript _enemy, float _force, int _skillDamage, int _indexCollider)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (_indexCollider < 2)
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage), _force, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                    _force, true, false);
        }
        else
        {
            if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
                _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + (_skillDamage * 2)),
                    _force * 2, true, true);
            else
                _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + _skillDamage), _force * 2, true,
                    false);
        }
    }

    /// <summary>
    /// Stun hit: knockback is cut to 75% and the stun duration is passed on. Damage follows the
    /// same 0.75 and 0.5 split used elsewhere.
    /// </summary>
    public void HitEnemy(EnemyScript _enemy, float _force, int _skillDamage, float _stunDuration)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage),
                _force * 0.75f, true, true, true, _stunDuration);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                _force * 0.75f, true, false, true, _stunDuration);
    }
    
    public void HitEnemy(TerritoryEnemyScript _enemy, float _force, int _skillDamage, float _stunDuration)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage),
                _force * 0.75f, true, true, true, _stunDuration);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.75f + (_skillDamage * 0.5f)),
                _force * 0.75f, true, false, true, _stunDuration);
    }

    public void HitEnemy(DorzanScript _enemy, float _force, int _skillDamage, float _stunDuration)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage),
                _force * 0.75f, true, true, true, _stunDuration);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                _force * 0.75f, true, false, true, _stunDuration);
    }

    public void HitEnemy(FireLordScript _enemy, float _force, int _skillDamage, float _stunDuration)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage),
                _force * 0.75f, true, true, true, _stunDuration);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                _force * 0.75f, true, false, true, _stunDuration);
    }

    public void HitEnemy(DamienTrevilScript _enemy, float _force, int _skillDamage, float _stunDuration)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        if (Random.Range(0f, 100f) < (float)tempCharacter.Agility / 2f)
            _enemy.Hitted(Mathf.RoundToInt(Damage(true) * 0.75f + _skillDamage),
                _force * 0.75f, true, true, true, _stunDuration);
        else
            _enemy.Hitted(Mathf.RoundToInt(Damage(false) * 0.5f + (_skillDamage * 0.5f)),
                _force * 0.75f, true, false, true, _stunDuration);
    }
    
    /// <summary>
    /// Passes the skill name and duration straight through. Each enemy type decides what the name
    /// means.
    /// </summary>
    public void GiveBuffEnemy(EnemyScript _enemy, string _skillName, float _duration)
    {
        _enemy.DeBuff(_skillName, _duration);
    }

    public void GiveBuffEnemy(TerritoryEnemyScript _enemy, string _skillName, float _duration)
    {
        _enemy.DeBuff(_skillName, _duration);
    }

    public void GiveBuffEnemy(DorzanScript _enemy, string _skillName, float _duration)
    {
        _enemy.DeBuff(_skillName, _duration);
    }

    public void GiveBuffEnemy(FireLordScript _enemy, string _skillName, float _duration)
    {
        _enemy.DeBuff(_skillName, _duration);
    }

    public void GiveBuffEnemy(DamienTrevilScript _enemy, string _skillName, float _duration)
    {
        _enemy.DeBuff(_skillName, _duration);
    }

    /**
     * \func SwordmanTypeAttack(Collider, Transform, Animator)
     * \brief Used with \c Attack as a child function. Acts the main function to have a sword swing range
     * and animation.
     */
    private void SwordmanTypeAttack(Collider _sword, Transform _pivot, Animator _attackAnim)
    {
        if (!isAttack)
        {
            AudioScript.audio.PlaySwordSound();

            if (player.CharacterInfo.PlayerGender == "Male")
            {
                AudioScript.audio.PlayMaleSwordmanAttack();
            }
            else if (player.CharacterInfo.PlayerGender == "Female")
            {
                AudioScript.audio.PlayFemaleSwordmanAttack();
            }

            if (InGameManager.manager != null)
            {
                _pivot.transform.localEulerAngles = new Vector3(0f, 0f, InGameManager.manager.Player.PlayerAngle);
            }
            else if (MainBuildingManager.manager != null)
            {
                _pivot.transform.localEulerAngles = new Vector3(0f, 0f, MainBuildingManager.manager.Player.PlayerAngle);
            }

            // The slash trigger and cooldown start before the sword collider is turned on, so the
            // visual and the hit both start on this call.
            _attackAnim.SetTrigger("Slash");
            StartCoroutine(Delayer());
            StartCoroutine(Swing(_sword));
            SetCharacterAnimation(_sword.transform.position);
        }
    }

    private void SwordmanCastAttack(Collider _sword, Transform _pivot, bool _isSkill, string _skillName)
    {
        // When _isSkill is false, nothing happens, which covers the two-argument AttackCast
        // overload since it always passes false.
        if (_isSkill)
        {
            float tempRot = player.PlayerAngle;

            _pivot.transform.localEulerAngles = new Vector3(0f, 0f, tempRot);
            StartCoroutine(Swing(_sword));
            SetCharacterAnimation(_sword.transform.position, _skillName);
        }
    }

    private void SwordmanCastAttack(Collider[] _sword, Transform _pivot, bool _isSkill, string _skillName)
    {
        if (_isSkill)
        {
            float tempRot = player.PlayerAngle;
            // Only "DancingSword" acts on the collider array. Any other name only rotates the
            // pivot.
            _pivot.transform.localEulerAngles = new Vector3(0f, 0f, tempRot);

            if (_skillName == "DancingSword")
            {
                StartCoroutine(DancingSwordCharacterAnimation(_sword[0].transform.position, _sword));
            }
        }
    }

    /**
     * \func Damage()
     * \brief Used to return how much damage should be given.
     */
    private int Damage(bool _isCritical)
    {
        CharacterClass tempCharacter = null;

        if (InGameManager.manager != null)
        {
            tempCharacter = InGameManager.manager.Player.CharacterInfo;
        }
        else if (MainBuildingManager.manager != null)
        {
            tempCharacter = MainBuildingManager.manager.Player.CharacterInfo;
        }

        // Random.Range with two ints excludes the upper bound, so rolls run from Damage to
        // MaxDamage - 1. If the two are equal, it returns Damage. Crits multiply the roll by 1.25
        // and round, so a roll of 10 becomes 13 (12.5 rounds to the even 12 under
        // Mathf.RoundToInt, so 10 gives 12, and 11 gives 14).
        if (_isCritical)
            return Mathf.RoundToInt(Random.Range(tempCharacter.Damage, tempCharacter.MaxDamage) * 1.25f);
        
        return Random.Range(tempCharacter.Damage, tempCharacter.MaxDamage);
    }

    /**
     * \func Delayer()
     * \brief Acts as a cooldown delayer while attacking.
     */
    private IEnumerator Delayer()
    {
        // Set before the first yield so the caller's !isAttack check blocks further attacks at
        // once.
        isAttack = true;

        if (InGameManager.manager != null)
        {
            attackCountDown = InGameManager.manager.Player.CharacterInfo.AttackSpeed;
        }
        else if (MainBuildingManager.manager != null)
        {
            attackCountDown = MainBuildingManager.manager.Player.CharacterInfo.AttackSpeed;
        }

        // Wind Aura halves the starting countdown. That halves the cooldown time and makes
        // AttackCountdown start at 0.5 instead of 1.
        if (player.ArcherSkill.IsWindAuraActive)
            attackCountDown = attackCountDown/2f;

        // Counts down in steps of attackDelay, so the cooldown ends on the first step that takes
        // the value to zero or below. With AttackSpeed 1 and no aura it takes about 100 steps of
        // 0.01 seconds, and each wait lasts at least one frame, so at low frame rates the real
        // cooldown runs longer.
        while (attackCountDown > 0f)
        {
            yield return new WaitForSeconds(attackDelay);
            attackCountDown = attackCountDown - attackDelay;
        }

        isAttack = false;

        yield return null;
    }

    /**
     * \func Swing()
     * \brief Swing the sword handler to dish out the damage. Basically used as trigger and delayer.
     */
    private IEnumerator Swing(Collider _sword)
    {
        // The collider stays on until the next physics step, which is long enough for trigger
        // contacts to register once, and is then turned off so a single swing cannot keep dealing
        // damage.
        _sword.enabled = true;

        yield return new WaitForFixedUpdate();

        _sword.enabled = false;
    }

    private void SetCharacterAnimation(Vector3 _attackPos)
    {
        Vector3 tempAttackDirection = _attackPos - player.transform.position;

        // Horizontal movement wins ties. A dead zone of 0.01 on X keeps tiny offsets from flipping
        // left and right, but Z has no dead zone. A zero offset sets no direction and only plays
        // the attack trigger.
        if (Mathf.Abs(tempAttackDirection.x) >= Mathf.Abs(tempAttackDirection.z))
        {
            if (tempAttackDirection.x < -0.01f)
            {
                player.CharacterAnimation("MoveLeft");
                player.CharacterAnimation("NotMoveVertical");
            }
            else if (tempAttackDirection.x > 0.01f)
            {
                player.CharacterAnimation("MoveRight");
                player.CharacterAnimation("NotMoveVertical");
            }
        }
        else if (Mathf.Abs(tempAttackDirection.x) < Mathf.Abs(tempAttackDirection.z))
        {
            // Negative Z, which points toward the camera, maps to "MoveForward". A positive value
            // maps to "MoveBackward".
            if (tempAttackDirection.z < 0f)
            {
                player.CharacterAnimation("MoveForward");
                player.CharacterAnimation("NotMoveHorizontal");
            }
            else if (tempAttackDirection.z > 0f)
            {
                player.CharacterAnimation("MoveBackward");
                player.CharacterAnimation("NotMoveHorizontal");
            }
        }

        player.CharacterAnimation("Attack");
    }

    /// <summary>
    /// Same facing logic as the single-argument overload, but the final trigger depends on the
    /// skill: "Stab" plays "Thrust" and any other name, including an empty one, plays "Attack".
    /// </summary>
    private void SetCharacterAnimation(Vector3 _attackPos, string _skillName)
    {
        Vector3 tempAttackDirection = _attackPos - player.transform.position;

        if (Mathf.Abs(tempAttackDirection.x) >= Mathf.Abs(tempAttackDirection.z))
        {
            if (tempAttackDirection.x < -0.01f)
            {
                player.CharacterAnimation("MoveLeft");
                player.CharacterAnimation("NotMoveVertical");
            }
            else if (tempAttackDirection.x > 0.01f)
            {
                player.CharacterAnimation("MoveRight");
                player.CharacterAnimation("NotMoveVertical");
            }
        }
        else if (Mathf.Abs(tempAttackDirection.x) < Mathf.Abs(tempAttackDirection.z))
        {
            if (tempAttackDirection.z < 0f)
            {
                player.CharacterAnimation("MoveForward");
                player.CharacterAnimation("NotMoveHorizontal");
            }
            else if (tempAttackDirection.z > 0f)
            {
                player.CharacterAnimation("MoveBackward");
                player.CharacterAnimation("NotMoveHorizontal");
            }
        }

        if (_skillName == "Stab")
        {
            player.CharacterAnimation("Thrust");
        }
        else
        {
            player.CharacterAnimation("Attack");
        }
    }

    /// <summary>
    /// Three hits 0.5 seconds apart, using _sword[0], [1] and [2]. The array needs at least three
    /// colliders, and every hit faces the position captured at the start.
    /// </summary>
    private IEnumerator DancingSwordCharacterAnimation(Vector3 _attackPos, Collider[] _sword)
    {
        SetCharacterAnimation(_attackPos, "Slash");
        StartCoroutine(Swing(_sword[0]));

        yield return new WaitForSeconds(0.5f);

        SetCharacterAnimation(_attackPos, "Slash");
        StartCoroutine(Swing(_sword[1]));

        yield return new WaitForSeconds(0.5f);

        SetCharacterAnimation(_attackPos, "Stab");
        StartCoroutine(Swing(_sword[2]));
    }
}
