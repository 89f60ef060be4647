/*
 * Runs the swordsman's active skills. Each Active method checks the player and menu state and the
 * skill's cooldown flag, plays sounds, aims a pivot, asks PlayerAttack to cast a collider and
 * starts a cooldown coroutine. The hit scripts on those colliders call back into the Hit and
 * GiveBuff overloads. These map a skill name to its push, damage and stun or buff values and
 * forward them to PlayerAttack. The cooldown flags feed IsSkillInCooldown, and the countdown
 * fields feed the Duration methods that report each cooldown's progress as a fraction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSwordmanSkillScript : MonoBehaviour
{
    [SerializeField] private PlayerAttack playerAtk;
    
    
    [SerializeField] private Collider slashAreaSwordCollider;
        
    [SerializeField] private Transform slashAreaPivot;
    
    [SerializeField] private Animator slashAreaSkillEffect;
    
    /// <summary>
    /// Each skill keeps a push amount for HitEnemy, a cooldown length in seconds and a countdown of
    /// the time left; the countdown stays 0 until the skill is first used.
    /// </summary>
    private float slashAreaPushEffectAmount = 0.5f;
    private float slashAreaCooldown = 5;
    private float slashAreaCountdown;
    /// <summary>
    /// Countdown step in seconds. The cooldown loop waits about this long on each pass and
    /// subtracts the time that actually passed, so the cooldown follows real time at any frame rate.
    /// </summary>
    private float slashAreaDelay = 0.01f;
    /// <summary>
    /// Set only while IeSlashAreaCooldownSkill runs; ActiveSlashSkill refuses to fire while it is
    /// true.
    /// </summary>
    private bool isSlashAreaInCooldown;
    
    private int slashAreaDamage = 30;
    
    private Vector3 mousePos;
    
    
    [SerializeField] private Collider stabSwordCollider;
    
    [SerializeField] private Transform stabPivot;
    
    [SerializeField] private Animator stabSkillEffect;
    
    /// <summary>
    /// Stab pushes 3, six times the Slash push of 0.5, and deals 50 damage on a 3 second cooldown.
    /// </summary>
    private float stabPushEffectAmount = 3f;
    private float stabCooldown = 3;
    private float stabCountdown;
    private float stabDelay = 0.01f;
    private bool isStabInCooldown;
    
    private int stabDamage = 50;
    
    
    [SerializeField] private Collider stunSwordCollider;
    
    [SerializeField] private Transform stunPivot;
    
    [SerializeField] private Animator stunSkillEffect;
    
    private float stunPushEffectAmount = 0.25f;
    private float stunCooldown = 5;
    private float stunCountdown;
    private float stunDelay = 0.01f;
    private bool isStunInCooldown;
    
    private int stunDamage = 5;
    /// <summary>
    /// Seconds of stun passed with every Stun hit; it is separate from stunCooldown, which only
    /// gates reuse.
    /// </summary>
    private float stunDuration = 5f;
    
    
    [SerializeField] private Collider warCrySwordCollider;
    
    [SerializeField] private Transform warCryAreaPivot;
    
    [SerializeField] private Animator warCrySkillEffect;
    
    private float warCryCooldown = 1;
    private float warCryCountdown;
    private float warCryDelay = 0.01f;
    private bool isWarCryInCooldown;
    
    /// <summary>
    /// Buff length in seconds passed to GiveBuffEnemy for each target the war cry reaches.
    /// </summary>
    private float warCryDuration = 3f;
    
    
    /// <summary>
    /// The whole array is passed to AttackCast in one call. The hit scripts on these colliders send
    /// their own index back through the three-argument Hit overloads.
    /// </summary>
    [SerializeField] private Collider[] dancingSwordCollider;

    [SerializeField] private Transform dancingSwordPivot;

    [SerializeField] private Animator dancingSwordSkillEffect;

    private float dancingSwordPushEffectAmount = 0.1f;
    private float dancingSwordCooldown = 3;
    private float dancingSwordCountdown;
    private float dancingSwordDelay = 0.01f;
    private bool isDancingSwordInCooldown;

    private int dancingSwordDamage = 10;
    
    
    /// <summary>
    /// Cooldown state for four further skills; IsSkillInCooldown reads their flags in slots 3 and
    /// 4.
    /// </summary>
    private float rainingSwordCooldown = 1;
    private float rainingSwordCountdown;
    private float rainingSwordDelay = 0.01f;
    private bool isRainingSwordInCooldown;
    
    private float hookCooldown = 1;
    private float hookCountdown;
    private float hookDelay = 0.01f;
    private bool isHookInCooldown;
    
    private float angleChaosCooldown = 1;
    private float angleChaosCountdown;
    private float angleChaosDelay = 0.01f;
    private bool isAngleChaosInCooldown;
    
    private float warSpikeCooldown = 1;
    private float warSpikeCountdown;
    private float warSpikeDelay = 0.01f;
    private bool isWarSpikeInCooldown;

    
    /// <summary>
    /// All skill colliders start disabled so none registers a hit before its skill is cast; the
    /// loop covers every dancing-sword collider in the array.
    /// </summary>
    void Start() {
        slashAreaSwordCollider.enabled = false;
        stabSwordCollider.enabled = false;
        stunSwordCollider.enabled = false;
        warCrySwordCollider.enabled = false;
        for (int i = 0; i < dancingSwordCollider.Length; i++) {
            dancingSwordCollider[i].enabled = false;
        }
    }

    /// <summary>
    /// Casts the area slash only when it is off cooldown, the player is neither stunned nor dead,
    /// and the menu is neither paused nor on the exit menu. Player and menu state come from
    /// InGameManager when it exists, otherwise from MainBuildingManager.
    /// </summary>
    public void ActiveSlashSkill() {
        string playerStatus = string.Empty;
        string menuStatus = string.Empty;
        
        PlayerScript thisPlayer = null;

        if (InGameManager.manager != null) {
            thisPlayer = InGameManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = InGameManager.manager.MenuStatus;
        }

        else if (MainBuildingManager.manager != null) {
            thisPlayer = MainBuildingManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = MainBuildingManager.manager.MenuStatus;
        }

        // Only these four exact strings block the cast; any other status, including an empty one,
        // lets the skill fire.
        if (!isSlashAreaInCooldown && playerStatus != "Stun" && playerStatus != "Dead" && menuStatus != "Pause" && menuStatus != "ExitMenu") {
            print("Slash");
            
            AudioScript.audio.PlaySlash();
            
            // Gender selects the voice clip; a value other than Male or Female plays no voice,
            // while the slash sound above still plays.
            if (thisPlayer.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleSwordmanSkill();
            }
            
            else if (thisPlayer.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleSwordmanSkill();
            }
            
            // The slash passes an empty skill name and leaves its pivot unrotated, unlike the
            // aimed skills below.
            playerAtk.AttackCast(slashAreaSwordCollider, slashAreaPivot, true, string.Empty);
            
            // StartCoroutine runs the coroutine up to its first yield at once, so the cooldown
            // flag is already set when this method returns and a second call in the same frame is
            // refused.
            StartCoroutine(IeSlashAreaCooldownSkill());
            
            slashAreaSkillEffect.SetTrigger("Slash");
        }
    }
    
    public void ActiveStabSkill() {
        string playerStatus = string.Empty;
        string menuStatus = string.Empty;
        
        PlayerScript thisPlayer = null;

        if (InGameManager.manager != null) {
            thisPlayer = InGameManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = InGameManager.manager.MenuStatus;
        }

        else if (MainBuildingManager.manager != null) {
            thisPlayer = MainBuildingManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = MainBuildingManager.manager.MenuStatus;
        }

        if (!isStabInCooldown && playerStatus != "Stun" && playerStatus != "Dead" && menuStatus != "Pause" && menuStatus != "ExitMenu") {
            print("Stab");
            
            AudioScript.audio.PlayStab();
            
            if (thisPlayer.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleSwordmanSkill();
            }
            
            else if (thisPlayer.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleSwordmanSkill();
            }
            
            // The pivot is turned about Z to the player's facing angle before the cast, so the
            // stab collider points where the player faces.
            float playerAngle = thisPlayer.PlayerAngle;
            stabPivot.transform.localEulerAngles = new Vector3(0, 0, playerAngle);
            
            playerAtk.AttackCast(stabSwordCollider, stabPivot, true, "Stab");

            StartCoroutine(IeStabCooldownSkill());
            
            stabSkillEffect.SetTrigger("Stab");
        }
    }
    
    public void ActiveStunSkill() {
        string playerStatus = string.Empty;
        string menuStatus = string.Empty;
        
        PlayerScript thisPlayer = null;

        if (InGameManager.manager != null) {
            thisPlayer = InGameManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = InGameManager.manager.MenuStatus;
        }

        else if (MainBuildingManager.manager != null) {
            thisPlayer = MainBuildingManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = MainBuildingManager.manager.MenuStatus;
        }

        // Same gating as ActiveSlashSkill. Stun shares slot 2 with War Cry in IsSkillInCooldown,
        // so either one cooling down marks that slot busy.
        if (!isStunInCooldown && playerStatus != "Stun" && playerStatus != "Dead" && menuStatus != "Pause" && menuStatus != "ExitMenu") {
            print("Stun");
            
            AudioScript.audio.PlayStun();
            
            if (thisPlayer.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleSwordmanSkill();
            }
            
            else if (thisPlayer.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleSwordmanSkill();
            }
            
            float playerAngle = thisPlayer.PlayerAngle;
            stunPivot.transform.localEulerAngles = new Vector3(0, 0, playerAngle);
            
            playerAtk.AttackCast(stunSwordCollider, stunPivot, true, "Stun");
            
            StartCoroutine(IeStunCooldownSkill());
            
            stunSkillEffect.SetTrigger("Stun");
        }
    }
    
    public void ActiveWarCrySkill() {
        string playerStatus = string.Empty;
        string menuStatus = string.Empty;
        
        PlayerScript thisPlayer = null;

        if (InGameManager.manager != null) {
            thisPlayer = InGameManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = InGameManager.manager.MenuStatus;
        }

        else if (MainBuildingManager.manager != null) {
            thisPlayer = MainBuildingManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = MainBuildingManager.manager.MenuStatus;
        }

        // War Cry plays only the voice clip, with no separate effect sound, and its area pivot is
        // not rotated before the cast.
        if (!isWarCryInCooldown && playerStatus != "Stun" && playerStatus != "Dead" && menuStatus != "Pause" && menuStatus != "ExitMenu") {
            print("WarCry");
            
            if (thisPlayer.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleSwordmanSkill();
            }

            else if (thisPlayer.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleSwordmanSkill();
            }
            
            playerAtk.AttackCast(warCrySwordCollider, warCryAreaPivot, true, "WarCry");
            
            StartCoroutine(IeWarCryCooldownSkill());
            
            warCrySkillEffect.SetTrigger("WarCry");
        }
    }

    public void ActiveDancingSwordSkill() {
        string playerStatus = string.Empty;
        string menuStatus = string.Empty;
        
        PlayerScript thisPlayer = null;

        if (InGameManager.manager != null) {
            thisPlayer = InGameManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = InGameManager.manager.MenuStatus;
        }

        else if (MainBuildingManager.manager != null) {
            thisPlayer = MainBuildingManager.manager.Player;
            playerStatus = thisPlayer.Status;
            menuStatus = MainBuildingManager.manager.MenuStatus;
        }

        if (!isDancingSwordInCooldown && playerStatus != "Stun" && playerStatus != "Dead" && menuStatus != "Pause" && menuStatus != "ExitMenu") {
            print("DancingSword");
            
            if (thisPlayer.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleSwordmanSkill();
            }

            else if (thisPlayer.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleSwordmanSkill();
            }
            
            // Dancing swords are aimed along the player's facing, as with Stab and Stun.
            float playerAngle = thisPlayer.PlayerAngle;
            dancingSwordPivot.transform.localEulerAngles = new Vector3(0, 0, playerAngle);
            
            // All dancing-sword colliders are cast together in this one call.
            playerAtk.AttackCast(dancingSwordCollider, dancingSwordPivot, true, "DancingSword");
            
            StartCoroutine(IeDancingSwordSkill());
            
            dancingSwordSkillEffect.SetTrigger("DancingSword");
        }
    }
    
    public void ActiveRainingSwordSkill() {
        print("RainingSword");
    }
    
    public void ActiveHookSkill() {
        print("Hook");
    }
    
    public void ActiveAngleChaosSkill() {
        print("AngleChaos");
    }
    
    public void ActiveWarSpikeSkill() {
        print("WarSpike");
    }

    /// <summary>
    /// Reports whether a skill slot is busy. The slots group skills: 0 Slash, 1 Stab, 2 Stun or War
    /// Cry, 3 Dancing Sword or Raining Sword, 4 Hook, Angle Chaos or War Spike. A slot is busy if
    /// any of its skills is cooling down, and a number outside 0 to 4 returns false.
    /// </summary>
    public bool IsSkillInCooldown(int _number) {
        switch (_number) {
            case 0:
                if (isSlashAreaInCooldown) {
                    
                    return true;
                    
                }
                
                break;
            
            case 1:
                if (isStabInCooldown) {
                    
                    return true;
                    
                }
                
                break;
            
            case 2:
                if (isStunInCooldown || isWarCryInCooldown) {
                    
                    return true;
                    
                }
                
                break;
            
            case 3:
                if (isDancingSwordInCooldown || isRainingSwordInCooldown) {
                    
                    return true;
                    
                }
                
                break;
            
            case 4:
                if (isHookInCooldown || isAngleChaosInCooldown || isWarSpikeInCooldown) {
                    
                    return true;
                    
                }
                
                break;
        }
        
        return false;
    }

    /// <summary>
    /// The two-argument hits cover the single-collider skills. Slash deals 30 with push 0.5, Stab
    /// deals 50 with push 3, and Stun deals 5 with push 0.25 plus a 5 second stun. Any other name,
    /// DancingSword included, is ignored, and the four overloads below repeat this for the other
    /// enemy types.
    /// </summary>
    public void Hit(EnemyScript _enemy, string _skillName) {
        if (_skillName == "Slash") {
            playerAtk.HitEnemy(_enemy, slashAreaPushEffectAmount, slashAreaDamage);
        }
        
        else if (_skillName == "Stab") {
            playerAtk.HitEnemy(_enemy, stabPushEffectAmount, stabDamage);
        }
        
        else if (_skillName == "Stun") {
            playerAtk.HitEnemy(_enemy, stunPushEffectAmount, stunDamage, stunDuration);
        }
    }
    
    public void Hit(TerritoryEnemyScript _enemy, string _skillName) {
        if (_skillName == "Slash") {
            playerAtk.HitEnemy(_enemy, slashAreaPushEffectAmount, slashAreaDamage);
        }
        
        else if (_skillName == "Stab") {
            playerAtk.HitEnemy(_enemy, stabPushEffectAmount, stabDamage);
        }
        
        else if (_skillName == "Stun") {
            playerAtk.HitEnemy(_enemy, stunPushEffectAmount, stunDamage, stunDuration);
        }
    }
    
    public void Hit(DorzanScript _dorzan, string _skillName) {
        if (_skillName == "Slash") {
            playerAtk.HitEnemy(_dorzan, slashAreaPushEffectAmount, slashAreaDamage);
        }
        
        else if (_skillName == "Stab") {
            playerAtk.HitEnemy(_dorzan, stabPushEffectAmount, stabDamage);
        }
        
        else if (_skillName == "Stun") {
            playerAtk.HitEnemy(_dorzan, stunPushEffectAmount, stunDamage, stunDuration);
        }
    }
    
    public void Hit(FireLordScript _fireLord, string _skillName) {
        if (_skillName == "Slash") {
            playerAtk.HitEnemy(_fireLord, slashAreaPushEffectAmount, slashAreaDamage);
        }
        
        else if (_skillName == "Stab") {
            playerAtk.HitEnemy(_fireLord, stabPushEffectAmount, stabDamage);
        }
        
        else if (_skillName == "Stun") {
            playerAtk.HitEnemy(_fireLord, stunPushEffectAmount, stunDamage, stunDuration);
        }
    }
    
    public void Hit(DamienTrevilScript _damien, string _skillName) {
        if (_skillName == "Slash") {
            playerAtk.HitEnemy(_damien, slashAreaPushEffectAmount, slashAreaDamage);
        }
        
        else if (_skillName == "Stab") {
            playerAtk.HitEnemy(_damien, stabPushEffectAmount, stabDamage);
        }
        
        else if (_skillName == "Stun") {
            playerAtk.HitEnemy(_damien, stunPushEffectAmount, stunDamage, stunDuration);
        }
    }

    /// <summary>
    /// Dancing-sword hits use this three-argument form and forward the collider index with 10
    /// damage and push 0.1. Any other name is ignored, in this overload and the four that follow.
    /// </summary>
    public void Hit(EnemyScript _enemy, string _skillName, int _indexCollider) {
        if (_skillName == "DancingSword") {
            playerAtk.HitEnemy(_enemy, dancingSwordPushEffectAmount, dancingSwordDamage, _indexCollider);
        }
    }
    
    public void Hit(TerritoryEnemyScript _enemy, string _skillName, int _indexCollider) {
        if (_skillName == "DancingSword") {
            playerAtk.HitEnemy(_enemy, dancingSwordPushEffectAmount, dancingSwordDamage, _indexCollider);
        }
    }
    
    public void Hit(DorzanScript _dorzan, string _skillName, int _indexCollider) {
        if (_skillName == "DancingSword") {
            playerAtk.HitEnemy(_dorzan, dancingSwordPushEffectAmount, dancingSwordDamage, _indexCollider);
        }
    }
    
    public void Hit(FireLordScript _fireLord, string _skillName, int _indexCollider) {
        if (_skillName == "DancingSword") {
            playerAtk.HitEnemy(_fireLord, dancingSwordPushEffectAmount, dancingSwordDamage, _indexCollider);
        }
    }
    
    public void Hit(DamienTrevilScript _damien, string _skillName, int _indexCollider) {
        if (_skillName == "DancingSword") {
            playerAtk.HitEnemy(_damien, dancingSwordPushEffectAmount, dancingSwordDamage, _indexCollider);
        }
    }
    
    /// <summary>
    /// Only WarCry applies a buff, lasting warCryDuration (3 seconds), through
    /// PlayerAttack.GiveBuffEnemy; any other name is ignored.
    /// </summary>
    public void GiveBuff(EnemyScript _enemy, string _skillName) {
        if (_skillName == "WarCry") {
            playerAtk.GiveBuffEnemy(_enemy, _skillName, warCryDuration);
        }
    }
    
    public void GiveBuff(TerritoryEnemyScript _enemy, string _skillName) {
        if (_skillName == "WarCry") {
            playerAtk.GiveBuffEnemy(_enemy, _skillName, warCryDuration);
        }
    }
    
    public void GiveBuff(DorzanScript _dorzan, string _skillName) {
        if (_skillName == "WarCry") {
            playerAtk.GiveBuffEnemy(_dorzan, _skillName, warCryDuration);
        }
    }
    
    public void GiveBuff(FireLordScript _fireLord, string _skillName) {
        if (_skillName == "WarCry") {
            playerAtk.GiveBuffEnemy(_fireLord, _skillName, warCryDuration);
        }
    }
    
    public void GiveBuff(DamienTrevilScript _damien, string _skillName) {
        if (_skillName == "WarCry") {
            playerAtk.GiveBuffEnemy(_damien, _skillName, warCryDuration);
        }
    }
    
    
    /// <summary>
    /// Cooldown progress from 0 to 1: with a 5 second cooldown and 2 seconds left it returns 1 -
    /// 2/5 = 0.6. Before the first use the countdown is 0, which gives 1. The loop stops only once
    /// the countdown drops below 0, so the last value can sit slightly above 1.
    /// </summary>
    public float SlashDuration() {
        return 1 - (slashAreaCountdown / slashAreaCooldown);
    }
    
    public float StabDuration() {
        return 1 - (stabCountdown / stabCooldown);
    }
    
    public float StunDuration() {
        return 1 - (stunCountdown / stunCooldown);
    }
    
    public float WarCryDuration() {
        return 1 - (warCryCountdown / warCryCooldown);
    }

    public float DancingSwordDuration() {
        return 1 - (dancingSwordCountdown / dancingSwordCooldown);
    }

    /// <summary>
    /// The same formula holds for every skill, so each cooldown must stay non-zero; a float
    /// division by zero would yield NaN or infinity.
    /// </summary>
    public float RainingSwordDuration() {
        return 1 - (rainingSwordCountdown / rainingSwordCooldown);
    }
    
    public float HookDuration() {
        return 1 - (hookCountdown / hookCooldown);
    }
    
    public float AngleChaosDuration() {
        return 1 - (angleChaosCountdown / angleChaosCooldown);
    }
    
    public float WarSpikeDuration() {
        return 1 - (warSpikeCountdown / warSpikeCooldown);
    }
    
    
    /// <summary>
    /// Counts the slash cooldown down in real time. Each pass waits slashAreaDelay and then
    /// subtracts the time that actually passed, so at 60 fps a pass removes about 0.0167 seconds
    /// rather than 0.01. The loop runs while the countdown is at least 0, so it ends on a small
    /// negative value.
    /// </summary>
    IEnumerator IeSlashAreaCooldownSkill() {
        isSlashAreaInCooldown = true;
        slashAreaCountdown = slashAreaCooldown;
        
        while (slashAreaCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(slashAreaDelay);
            
            // Time.time is scaled time, as is WaitForSeconds, so the countdown halts while
            // Time.timeScale is 0.
            slashAreaCountdown -= Time.time - startTime;
        }
        
        // Slash alone waits for the end of a frame before clearing its flag, so it becomes usable
        // slightly later than the countdown alone allows.
        yield return new WaitForEndOfFrame();
        
        isSlashAreaInCooldown = false;
    }
    
    IEnumerator IeStabCooldownSkill() {
        isStabInCooldown = true;
        stabCountdown = stabCooldown;
        
        while (stabCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(stabDelay);
            
            stabCountdown -= Time.time - startTime;
        }
        
        isStabInCooldown = false;
    }
    
    IEnumerator IeStunCooldownSkill() {
        isStunInCooldown = true;
        stunCountdown = stunCooldown;
        
        while (stunCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(stunDelay);
            
            stunCountdown -= Time.time - startTime;
        }
        
        isStunInCooldown = false;
    }

    IEnumerator IeWarCryCooldownSkill() {
        isWarCryInCooldown = true;
        warCryCountdown = warCryCooldown;
        
        while (warCryCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(warCryDelay);
            
            warCryCountdown -= Time.time - startTime;
        }
        
        isWarCryInCooldown = false;
    }
    
    /// <summary>
    /// Dancing Sword follows the same countdown pattern with its 3 second cooldown.
    /// </summary>
    IEnumerator IeDancingSwordSkill() {
        isDancingSwordInCooldown = true;
        dancingSwordCountdown = dancingSwordCooldown;
        
        while (dancingSwordCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(dancingSwordDelay);
            
            dancingSwordCountdown -= Time.time - startTime;
        }
        
        isDancingSwordInCooldown = false;
    }
}
