/*
 * Runs the archer's active skills and their cooldowns. Each of the four working skills follows the
 * same steps. It reads the player and menu status from whichever scene manager exists and refuses
 * to act while cooling down, stunned, dead, paused or in the exit menu. Otherwise it plays a
 * gender-matched voice clip, performs the skill and starts a cooldown coroutine. Only those
 * coroutines set and clear the in-cooldown flags and countdowns. The Duration methods turn
 * countdowns into a 0-to-1 fill, and IsSkillInCooldown groups flags by slot. Five other skill
 * entry points only print their name.
 */
using System.Collections;
using UnityEngine;

public class PlayerArcherSkillScript : MonoBehaviour {

    [SerializeField] PlayerAttack playerAttack;

    /// <summary>
    /// Seconds left in the wind aura cooldown. It is set to windAuraCooldown when the cooldown
    /// starts and counted down until it drops below 0.
    /// </summary>
    float windAuraCountdown;
    /// <summary>
    /// Blocks ActivateWindAura while true. Only IeWindAuraCooldownSkill sets and clears it.
    /// </summary>
    bool isWindAuraInCooldown;
    bool isWindAuraActive;
    float tempAttackSpeed;
    /// <summary>
    /// Ten seconds, twice the other skills' 5 s. It is counted from the same moment the aura
    /// starts, so it outlasts the aura.
    /// </summary>
    float windAuraCooldown = 10f;
    /// <summary>
    /// Each cooldown waits about 0.01 s between updates and subtracts the time that actually
    /// passed, so the countdown follows real time at any frame rate.
    /// </summary>
    float windAuraDelay = 0.01f; //In Seconds, Delay between count down
    /// <summary>
    /// IeActiveWindAura holds the icon for this minus 1 s and then blinks it for 2 s, so the aura
    /// stays active about 6 s, not 5.
    /// </summary>
    float windAuraDuration = 5f;

    [SerializeField] Transform parentLongshot;
    [SerializeField] GameObject longshotArrow;
    [SerializeField] Transform longshotPivot;
    /// <summary>
    /// Seconds left in the longshot cooldown, read by LongshotDuration for its fill.
    /// </summary>
    float longshotCountdown;
    bool isLongshotInCooldown;
    /// <summary>
    /// Push amount passed to AttackCast. The web arrow passes 8 and the fear bomb passes 0.
    /// </summary>
    float longshotPushEffectAmount = 10f;
    float longshotCooldown = 5f;
    float longshotDelay = 0.01f; //In Seconds, Delay between count down
    /// <summary>
    /// Damage value passed to AttackCast as its last argument.
    /// </summary>
    int longshotDamage = 60;

    [SerializeField] Transform parentWebArrow;
    [SerializeField] GameObject webArrow;
    [SerializeField] Transform webArrowPivot;
    float webArrowCountdown;
    bool isWebArrowInCooldown;
    float webArrowPushEffectAmount = 8f;
    float webArrowCooldown = 5f;
    float webArrowDelay = 0.01f; //In Seconds, Delay between count down
    /// <summary>
    /// Debuff length in seconds passed to DeBuffCast, which takes a duration where AttackCast takes
    /// damage.
    /// </summary>
    float webArrowDuration = 5f;

    [SerializeField] Transform parentFearBomb;
    [SerializeField] GameObject fearBomb;
    [SerializeField] Transform fearBombPivot;
    float fearBombCountdown;
    bool isFearBombInCooldown;
    float fearBombCooldown = 5f;
    float fearBombDelay = 0.01f; //In Seconds, Delay between count down
    /// <summary>
    /// Debuff length in seconds for the fear bomb cast, the same role as webArrowDuration.
    /// </summary>
    float fearBombDuration = 5f;

    float selfReflectionCountdown;
    bool isSelfReflectionInCooldown;
    float selfReflectionCooldown = 5f;
    float selfReflectionDelay = 0.01f; //In Seconds, Delay between count down

    float arrowShowerCountdown;
    bool isArrowShowerInCooldown;
    float arrowShowerCooldown = 5f;
    float arrowShowerDelay = 0.01f; //In Seconds, Delay between count down

    float explotionShotCountdown;
    bool isExplotionShotInCooldown;
    float explotionShotCooldown = 5f;
    float explotionShotDelay = 0.01f; //In Seconds, Delay between count down

    float venomArrowCountdown;
    bool isVenomArrowInCooldown;
    float venomArrowCooldown = 5f;
    float venomArrowDelay = 0.01f; //In Seconds, Delay between count down

    float multiShotCountdown;
    bool isMultiShotInCooldown;
    float multiShotCooldown = 5f;
    float multiShotDelay = 0.01f; //In Seconds, Delay between count down
    
    /// <summary>
    /// True from the start of IeActiveWindAura until its blink finishes, about 6 s later.
    /// </summary>
    public bool IsWindAuraActive { get { return isWindAuraActive; } }

    /// <summary>
    /// InGameManager is checked before MainBuildingManager. If both exist, the in-game player and
    /// menu status decide whether the skill runs.
    /// </summary>
    public void ActivateWindAura() {
        print("WindAura");

        string player = string.Empty;
        string currMenu = string.Empty;
        PlayerScript playerScript = null;
        if(InGameManager.manager != null) {
            playerScript = InGameManager.manager.Player;
            player = playerScript.Status;
            currMenu = InGameManager.manager.MenuStatus;
        }else if(MainBuildingManager.manager != null) {
            playerScript = MainBuildingManager.manager.Player;
            player = playerScript.Status;
            currMenu = MainBuildingManager.manager.MenuStatus;
        }
        
        // All four working skills repeat this gate: their own cooldown flag off, player status
        // neither Stun nor Dead, and menu status neither Pause nor ExitMenu. A gender other than
        // Male or Female casts without a voice clip.
        if(!isWindAuraInCooldown && player != "Stun" && player != "Dead" && currMenu != "Pause" && currMenu != "ExitMenu") {
            
            if(playerScript.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleArcherSkill();
            }else if(playerScript.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleArcherSkill();
            }
            
            // The aura and its cooldown start together and run in parallel. With about 6 s of aura
            // and a 10 s cooldown, the skill becomes usable again about 4 s after the aura ends.
            StartCoroutine(IeActiveWindAura());
            StartCoroutine(IeWindAuraCooldownSkill());
        }
    }

    public void ActiveLongshot() {
        print("Longshot");

        string player = string.Empty;
        string currMenu = string.Empty;
        PlayerScript playerScript = null;
        if(InGameManager.manager != null) {
            playerScript = InGameManager.manager.Player;
            player = playerScript.Status;
            currMenu = InGameManager.manager.MenuStatus;
        }else if(MainBuildingManager.manager != null) {
            playerScript = MainBuildingManager.manager.Player;
            player = playerScript.Status;
            currMenu = MainBuildingManager.manager.MenuStatus;
        }

        if(!isLongshotInCooldown && player != "Stun" && player != "Dead" && currMenu != "Pause" && currMenu != "ExitMenu") {

            if(playerScript.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleArcherSkill();
            }else if(playerScript.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleArcherSkill();
            }
            
            // Order is voice clip, then AttackCast with pivot, prefab, parent, push amount, skill
            // name and damage, then the cooldown.
            playerAttack.AttackCast(
                longshotPivot,
                longshotArrow,
                parentLongshot,
                longshotPushEffectAmount,
                "Longshot",
                longshotDamage
            );
            // StartCoroutine runs the coroutine up to its first yield at once, so the flag is
            // already true and a second call in the same frame is blocked.
            StartCoroutine(IeLongshotCooldownSkill());
        }
    }

    public void ActiveWebArrow() {
        print("WebArrow");

        string player = string.Empty;
        string currMenu = string.Empty;
        PlayerScript playerScript = null;
        if(InGameManager.manager != null) {
            playerScript = InGameManager.manager.Player;
            player = playerScript.Status;
            currMenu = InGameManager.manager.MenuStatus;
        }else if(MainBuildingManager.manager != null) {
            playerScript = MainBuildingManager.manager.Player;
            player = playerScript.Status;
            currMenu = MainBuildingManager.manager.MenuStatus;
        }
        
        if(!isWebArrowInCooldown && player != "Stun" && player != "Dead" && currMenu != "Pause" && currMenu != "ExitMenu") {
            if(playerScript.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleArcherSkill();
            }else if(playerScript.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleArcherSkill();
            }

            // Same pattern as longshot, but the final argument is the debuff duration in seconds
            // instead of damage.
            playerAttack.DeBuffCast(
                webArrowPivot,
                webArrow,
                parentWebArrow,
                webArrowPushEffectAmount,
                "WebArrow",
                webArrowDuration
            );
            StartCoroutine(IeWebArrowCooldownSkill());
        }
    }

    public void ActiveFearBomb() {
        print("FearBomb");

        string player = string.Empty;
        string currMenu = string.Empty;
        PlayerScript playerScript = null;
        if(InGameManager.manager != null) {
            playerScript = InGameManager.manager.Player;
            player = playerScript.Status;
            currMenu = InGameManager.manager.MenuStatus;
        }else if(MainBuildingManager.manager != null) {
            playerScript = MainBuildingManager.manager.Player;
            player = playerScript.Status;
            currMenu = MainBuildingManager.manager.MenuStatus;
        }
        
        if(!isFearBombInCooldown && player != "Stun" && player != "Dead" && currMenu != "Pause" && currMenu != "ExitMenu") {
            if(playerScript.CharacterInfo.PlayerGender == "Male") {
                AudioScript.audio.PlayMaleArcherSkill();
            }else if(playerScript.CharacterInfo.PlayerGender == "Female") {
                AudioScript.audio.PlayFemaleArcherSkill();
            }
            
            // The push amount is 0 here, where the web arrow passes 8.
            playerAttack.DeBuffCast(
                fearBombPivot,
                fearBomb,
                parentFearBomb,
                0f,
                "FearBomb",
                fearBombDuration
            );
            StartCoroutine(IeFearBombCooldownSkill());
        }
    }

    public void ActiveSelfReflection() {
        print("SelfReflection");
    }

    public void ActiveArrowShower() {
        print("ArrowShower");
    }

    public void ActiveExplotionShot() {
        print("ExplotionShot");
    }

    public void ActiveVenomArrow() {
        print("VenomArrow");
    }

    public void ActiveMultiShot() {
        print("MultiShot");
    }

    /// <summary>
    /// Maps a skill slot to its cooldown flags: 0 wind aura, 1 longshot, 2 web arrow or fear bomb,
    /// 3 self reflection or arrow shower, 4 explosion shot, venom arrow or multi-shot. A slot
    /// counts as cooling down if any skill sharing it is. Any other number returns false.
    /// </summary>
    public bool IsSkillInCooldown(int _number) {
        switch(_number) {
            case 0:
                if(isWindAuraInCooldown) return true;
                break;
            case 1:
                if(isLongshotInCooldown) return true;
                break;
            case 2:
                if(isWebArrowInCooldown || isFearBombInCooldown) return true;
                break;
            case 3:
                if(isSelfReflectionInCooldown || isArrowShowerInCooldown) return true;
                break;
            case 4:
                if(isExplotionShotInCooldown || isVenomArrowInCooldown || isMultiShotInCooldown) return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Shows the buff icon and holds it for windAuraDuration minus 1 s, which is 4 s. It then
    /// blinks four times, 0.25 s hidden and 0.25 s shown each time, which adds 2 s, and hides the
    /// icon. isWindAuraActive therefore stays true for about 6 s.
    /// </summary>
    IEnumerator IeActiveWindAura() {
        string buffName = "WindAura";
        if(InGameManager.manager != null) {
            InGameManager.manager.UIManager.ShowBuff(buffName);
        }else if(MainBuildingManager.manager != null) {
            MainBuildingManager.manager.UIManager.ShowBuff(buffName);
        }

        isWindAuraActive = true;

        yield return new WaitForSeconds(windAuraDuration - 1f);
        // The manager is looked up again after the wait, so the blink uses whichever manager
        // exists then. If neither exists, the flag clears right after the 4 s hold.
        if(InGameManager.manager != null) {
            for(int i = 0; i < 4; i++) {
                InGameManager.manager.UIManager.HideBuff(buffName);
                yield return new WaitForSeconds(0.25f);
                InGameManager.manager.UIManager.ShowBuff(buffName);
                yield return new WaitForSeconds(0.25f);    
            }
            InGameManager.manager.UIManager.HideBuff(buffName);
        }else if(MainBuildingManager.manager != null) {
            for(int i = 0; i < 4; i++) {
                MainBuildingManager.manager.UIManager.HideBuff(buffName);
                yield return new WaitForSeconds(0.25f);
                MainBuildingManager.manager.UIManager.ShowBuff(buffName);
                yield return new WaitForSeconds(0.25f);    
            }
            MainBuildingManager.manager.UIManager.HideBuff(buffName);
        }

        isWindAuraActive = false;
    }

    public float WindAuraDuration() { //Dibalik
        // Gives cooldown progress from 0 to 1. Just after casting, the countdown equals the
        // cooldown and the result is 0. With 2.5 s of 10 s left it is 0.75. The loop ends with the
        // countdown slightly below 0, so the result can end slightly above 1.
        return 1 - (windAuraCountdown / windAuraCooldown);
    }

    public float LongshotDuration() {
        // Same formula over the 5 s cooldown: with 1 s left, 1 - 1/5 = 0.8.
        return 1 - (longshotCountdown / longshotCooldown);
    }

    public float WebArrowDuration() {
        return 1 - (webArrowCountdown / webArrowCooldown);
    }

    public float FearBombDuration() {
        return 1 - (fearBombCountdown / fearBombCooldown);
    }

    public float SelfReflectionDuration() {
        return 1 - (selfReflectionCountdown / selfReflectionCooldown);
    }

    public float ArrowShowerDuration() {
        return 1 - (arrowShowerCountdown / arrowShowerCooldown);
    }

    public float ExplotionShotDuration() {
        return 1 - (explotionShotCountdown / explotionShotCooldown);
    }

    public float VenomArrowDuration() {
        return 1 - (venomArrowCountdown / venomArrowCooldown);
    }

    public float MultiShotDuration() {
        return 1 - (multiShotCountdown / multiShotCooldown);
    }

    /// <summary>
    /// The loop exits only once the countdown is negative. For example, 0.004 s left minus a 0.016
    /// s step gives -0.012. WaitForEndOfFrame then holds the flag until the end of that frame.
    /// </summary>
    IEnumerator IeWindAuraCooldownSkill() {
        isWindAuraInCooldown = true;
        windAuraCountdown = windAuraCooldown;
        while(windAuraCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(windAuraDelay);
            windAuraCountdown -= Time.time - startTime;
        }
        yield return new WaitForEndOfFrame();
        isWindAuraInCooldown = false;
    }

    /// <summary>
    /// Same loop over the 5 s longshot cooldown. The flag check in ActiveLongshot keeps a second
    /// copy from restarting the countdown mid-run.
    /// </summary>
    IEnumerator IeLongshotCooldownSkill() {
        isLongshotInCooldown = true;
        longshotCountdown = longshotCooldown;
        while(longshotCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(longshotDelay);
            longshotCountdown -= Time.time - startTime;
        }
        yield return new WaitForEndOfFrame();
        isLongshotInCooldown = false;
    }

    /// <summary>
    /// Same loop over the 5 s web arrow cooldown, guarded the same way by ActiveWebArrow.
    /// </summary>
    IEnumerator IeWebArrowCooldownSkill() {
        isWebArrowInCooldown = true;
        webArrowCountdown = webArrowCooldown;
        while(webArrowCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(webArrowDelay);
            webArrowCountdown -= Time.time - startTime;
        }
        yield return new WaitForEndOfFrame();
        isWebArrowInCooldown = false;
    }

    /// <summary>
    /// Same loop over the 5 s fear bomb cooldown, guarded by ActiveFearBomb.
    /// </summary>
    IEnumerator IeFearBombCooldownSkill() {
        isFearBombInCooldown = true;
        fearBombCountdown = fearBombCooldown;
        while(fearBombCountdown >= 0) {
            float startTime = Time.time;
            yield return new WaitForSeconds(fearBombDelay);
            fearBombCountdown -= Time.time - startTime;
        }
        yield return new WaitForEndOfFrame();
        isFearBombInCooldown = false;
    }

}
