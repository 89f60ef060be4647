/*
 * Drives the in-play HUD of the main building scene by reading and writing the player's
 * CharacterInfo through the MainBuildingManager.manager singleton. It stages stat points until
 * they are applied or cancelled, spends skill points, and draws resource bars, cooldown fills,
 * status and buff icons and screen effects. It also routes attack and skill shortcut input to the
 * skill component for the player's class, chosen by comparing PlayerClass with "Swordman" or
 * "Archer". Skill-tree indices 0–8 map onto five shortcut slots; later slots pick the first
 * unlocked of two or three alternative skills. Shop actions only start coroutines or dispatch on
 * shopType to the purchase helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    #region Character's Variable Declaration
    /// <summary>
    /// Moves one unspent point into Agility at once and records it in tempAgiPoint so CancelPoint
    /// can give it back; with Point at 0 nothing changes and no sound plays. Example: Point 3,
    /// Agility 5 becomes Point 2, Agility 6, tempAgiPoint 1.
    /// </summary>
    public void AddPointToAgility()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.Point > 0)
        {
            AudioScript.audio.PlayBtnSound();
            tempAgiPoint++;
            MainBuildingManager.manager.Player.CharacterInfo.Agility++;
            MainBuildingManager.manager.Player.CharacterInfo.Point--;
            SetPlayerStatusText();
        }
    }

    /// <summary>
    /// Commits staged points by clearing the pending counters, after which CancelPoint can no
    /// longer undo them. Strength and Agility already hold their new values, so only strength needs
    /// a follow-up step.
    /// </summary>
    public void ApplyPoint()
    {
        AudioScript.audio.PlayBtnSound();
        if(tempStrPoint > 0)
        {
            // Max health is recomputed only when strength was raised, since it is derived from
            // Strength.
            MainBuildingManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength();
            tempStrPoint = 0;
        }

        // Agility has no derived value to update here; zeroing the counter is the whole commit.
        if(tempAgiPoint > 0)
        {
            tempAgiPoint = 0;
        }

        SetPlayerStatusText();
    }

    /// <summary>
    /// Undoes every point staged since the last apply or cancel by subtracting the pending counts
    /// from the stats and returning them to Point. Example: tempStrPoint 2, Strength 12, Point 0
    /// gives Strength 10, Point 2, tempStrPoint 0.
    /// </summary>
    public void CancelPoint()
    {
        AudioScript.audio.PlayBtnSound();
        if (tempStrPoint > 0)
        {
            MainBuildingManager.manager.Player.CharacterInfo.Strength -= tempStrPoint;
            MainBuildingManager.manager.Player.CharacterInfo.Point += tempStrPoint;
            tempStrPoint = 0;
            // Runs after Strength is restored so max health matches the reverted stat.
            MainBuildingManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength();
        }

        if (tempAgiPoint > 0)
        {
            MainBuildingManager.manager.Player.CharacterInfo.Agility -= tempAgiPoint;
            MainBuildingManager.manager.Player.CharacterInfo.Point += tempAgiPoint;
            tempAgiPoint = 0;
        }

        SetPlayerStatusText();
    }
    #endregion

    #region Shortcut UI
    /// <summary>
    /// Switches the right-side panel between the skill tree and the tower view. The chosen tab gets
    /// sprite 0 of listImageRightsideUIBtn and dark brown text, the other tab sprite 1 and orange
    /// text. Any name other than "Skill" or "Tower" leaves everything unchanged.
    /// </summary>
    public void ClickRightsideBtn(string _name)
    {
        if(_name == "Skill")
        {
            playerSkillTreeUI.SetActive(true);
            characterTowersUI.SetActive(false);
            imgSkillUIBtn.sprite = listImageRightsideUIBtn[0];
            imgTowerUIBtn.sprite = listImageRightsideUIBtn[1];
            // Dividing by 255f maps 0–255 channel values into the 0–1 range Color expects.
            txtSkillUIBtn.color = new Color(104 / 255f, 62 / 255f, 12 / 255f);
            txtTowerUIBtn.color = new Color(255 / 255f, 176 / 255f, 0);
        }
        else if(_name == "Tower")
        {
            characterTowersUI.SetActive(true);
            playerSkillTreeUI.SetActive(false);
            imgSkillUIBtn.sprite = listImageRightsideUIBtn[1];
            imgTowerUIBtn.sprite = listImageRightsideUIBtn[0];
            txtSkillUIBtn.color = new Color(255 / 255f, 176 / 255f, 0);
            txtTowerUIBtn.color = new Color(104 / 255f, 62 / 255f, 12 / 255f);
        }
    }

    /// <summary>
    /// Shows the unspent skill point count and toggles the skill-available sign. The
    /// activeInHierarchy checks mean SetActive is only called when the sign's state actually has to
    /// change.
    /// </summary>
    private void ShowSkillTreeUI()
    {
        txtSkillTreeAvailablePoint.text = MainBuildingManager.manager.Player.CharacterInfo.SkillPoint.ToString();
        if (MainBuildingManager.manager.Player.CharacterInfo.SkillPoint > 0 && !objSignSkillAvailableText.activeInHierarchy)
        {
            objSignSkillAvailableText.SetActive(true);
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillPoint <= 0 && objSignSkillAvailableText.activeInHierarchy)
        {
            objSignSkillAvailableText.SetActive(false);
        }
    }

    /// <summary>
    /// Spends one skill point to unlock the tree entry at _index; nothing happens when no points
    /// remain or the entry is already unlocked, so a skill is never paid for twice. After the flag
    /// flips, the tree button, the shortcut bar and the mode are refreshed so the new skill
    /// appears.
    /// </summary>
    public void UnlockSkill(int _index)
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.SkillPoint > 0 && !MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[_index]) // if(character's sp > 0 && skill's not unlocked yet)
        {
            MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[_index] = true;
            MainBuildingManager.manager.Player.CharacterInfo.SkillPoint--;
            SetSkillTreeBtnUI(_index);
            SetSkillShortcutUI();
            RefreshMode();
        }
    }

    /// <summary>
    /// Slot 0 of statusAilmentsUI is the stun icon and slot 1 the poison icon; other names are
    /// ignored.
    /// </summary>
    public void ShowStatusAilment(string _statusName)
    {
        if(_statusName == "Stun")
        {
            statusAilmentsUI[0].SetActive(true);
        }
        else if(_statusName == "Poison")
        {
            statusAilmentsUI[1].SetActive(true);
        }
    }

    /// <summary>
    /// Uses the same name-to-slot mapping as ShowStatusAilment.
    /// </summary>
    public void HideStatusAilment(string _statusName)
    {
        if (_statusName == "Stun")
        {
            statusAilmentsUI[0].gameObject.SetActive(false);
        }
        else if (_statusName == "Poison")
        {
            statusAilmentsUI[1].SetActive(false);
        }
    }

    /// <summary>
    /// Sets each shortcut icon's fill from its skill's duration method so the icon tracks cooldown.
    /// Shortcuts 0 and 1 hold one skill each. Shortcut 2 shows index 2, else 3; shortcut 3 shows
    /// index 4, else 5; shortcut 4 shows index 6, else 7, else 8. This is the same priority
    /// SkillShortcut uses when casting. A shortcut whose skills are all locked keeps its current
    /// fill.
    /// </summary>
    private void ShowSkillUI()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0]) // SlashSkill
            {
                imgSkillShortcut[0].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.SlashDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1]) // StabSkill
            {
                imgSkillShortcut[1].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.StabDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2]) // StunSkill
            {
                imgSkillShortcut[2].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.StunDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3]) // WarCrySkill
            {
                imgSkillShortcut[2].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.WarCryDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4]) // DancingSword
            {
                imgSkillShortcut[3].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.DancingSwordDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5]) // RainingSword
            {
                imgSkillShortcut[3].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.RainingSwordDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6]) // hook
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.HookDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7]) // AngleChaos
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.AngleChaosDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8]) // WarSpike
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.SwordmanSkill.WarSpikeDuration();
            }
        }
        else if(MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0]) // WPA
            {
                imgSkillShortcut[0].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.WindAuraDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1]) // Longshot
            {
                imgSkillShortcut[1].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.LongshotDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2]) // WebArrow
            {
                imgSkillShortcut[2].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.WebArrowDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3]) // FearBomb
            {
                imgSkillShortcut[2].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.FearBombDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4]) // SelfReflect
            {
                imgSkillShortcut[3].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.SelfReflectionDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5]) // ArrowShower
            {
                imgSkillShortcut[3].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.ArrowShowerDuration();
            }

            if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6]) // ExplotionShot
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.ExplotionShotDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7]) // VenomArrw
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.VenomArrowDuration();
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8]) // Multishot
            {
                imgSkillShortcut[4].fillAmount = MainBuildingManager.manager.Player.ArcherSkill.MultiShotDuration();
            }
        }
    }

    /// <summary>
    /// Only WindAura has a buff icon, in slot 0 of buffUI; other names do nothing.
    /// </summary>
    public void ShowBuff(string _buffName)
    {
        if (_buffName == "WindAura")
        {
            buffUI[0].SetActive(true);
        }
    }

    public void HideBuff(string _buffName)
    {
        if (_buffName == "WindAura")
        {
            buffUI[0].SetActive(false);
        }
    }
    #endregion

    #region Basic Script 

    // Resource UI Script
    public void SetResourceUI()
    {
        // Wood, stone and metal text show current amount over capacity; gold text shows the amount
        // alone.
        woodTxt.text = MainBuildingManager.manager.Player.CharacterInfo.Wood + " / " + MainBuildingManager.manager.Player.CharacterInfo.MaxWood;
        stoneTxt.text = MainBuildingManager.manager.Player.CharacterInfo.Stone + " / " + MainBuildingManager.manager.Player.CharacterInfo.MaxStone;
        metalTxt.text = MainBuildingManager.manager.Player.CharacterInfo.Metal + " / " + MainBuildingManager.manager.Player.CharacterInfo.MaxMetal;
        goldTxt.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString();

        // Each bar eases toward its target ratio instead of jumping. Lerp with t = deltaTime * 10
        // closes about a sixth of the gap per frame at 60 fps, so the method has to be called
        // every frame to settle. Multiplying by 1f forces float division, so 30 wood of 120
        // targets 0.25.
        woodAmount.fillAmount = Mathf.Lerp(woodAmount.fillAmount, (MainBuildingManager.manager.Player.CharacterInfo.Wood * 1f) / 
            (MainBuildingManager.manager.Player.CharacterInfo.MaxWood * 1f), Time.deltaTime * 10f);
        stoneAmount.fillAmount = Mathf.Lerp(stoneAmount.fillAmount, (MainBuildingManager.manager.Player.CharacterInfo.Stone * 1f) / 
            (MainBuildingManager.manager.Player.CharacterInfo.MaxStone * 1f), Time.deltaTime * 10f);
        metalAmount.fillAmount = Mathf.Lerp(metalAmount.fillAmount, (MainBuildingManager.manager.Player.CharacterInfo.Metal * 1f) / 
            (MainBuildingManager.manager.Player.CharacterInfo.MaxMetal * 1f), Time.deltaTime * 10f);
        // Gold has no stored maximum and is scaled against a fixed 9999, so 4999 gold fills the
        // bar about halfway.
        goldAmount.fillAmount = Mathf.Lerp(goldAmount.fillAmount, (MainBuildingManager.manager.Player.CharacterInfo.Gold * 1f) / 9999f, Time.deltaTime * 10);
    }

    /// <summary>
    /// Restarts the four resource text coroutines. Each stored enumerator is stopped and replaced
    /// with a fresh IeShowResourceText for its resource before starting, so repeated calls restart
    /// the effect instead of running several copies side by side.
    /// </summary>
    public void ShowResourceText()
    {
        if (woodTxtEnum != null)
        {
            StopCoroutine(woodTxtEnum);
            woodTxtEnum = IeShowResourceText("Wood");
        }
        StartCoroutine(woodTxtEnum);

        if (stoneTxtEnum != null)
        {
            StopCoroutine(stoneTxtEnum);
            stoneTxtEnum = IeShowResourceText("Stone");
        }
        StartCoroutine(stoneTxtEnum);

        if (metalTxtEnum != null)
        {
            StopCoroutine(metalTxtEnum);
            metalTxtEnum = IeShowResourceText("Metal");
        }
        StartCoroutine(metalTxtEnum);

        if (goldTxtEnum != null)
        {
            StopCoroutine(goldTxtEnum);
            goldTxtEnum = IeShowResourceText("Gold");
        }
        StartCoroutine(goldTxtEnum);
    }

    // Potion UI Script
    public void SetPotionUI()
    {
        healthPotionTxt.text = "x " + MainBuildingManager.manager.Player.CharacterInfo.PotionHealth;
    }

    /// <summary>
    /// Uses a health potion only when one is in stock, the menu status is not "Pause" and the
    /// player is not "Dead"; any other potion name is ignored. PotionHealth is not changed here;
    /// the effect is left to Player.UsePotion.
    /// </summary>
    public void UsePotion(string _potion)
    {
        if (_potion == "HealthPotion" && MainBuildingManager.manager.Player.CharacterInfo.PotionHealth > 0 && MainBuildingManager.manager.MenuStatus != "Pause" &&
            MainBuildingManager.manager.Player.Status != "Dead")
        {
            AudioScript.audio.PlayDrinkSound();
            MainBuildingManager.manager.Player.UsePotion();
        }
    }

    /// <summary>
    /// Plays victory music one second after starting, then switches to peace music three seconds
    /// later. WaitForSeconds uses scaled time, so a time scale of 0 holds the sequence.
    /// </summary>
    private IEnumerator IeVictoryBGM()
    {
        yield return new WaitForSeconds(1f);
        AudioScript.audio.PlayVictoryBGM();
        yield return new WaitForSeconds(3f);
        AudioScript.audio.PlayPeaceBGM();
    }

    public void CameraShake()
    {
        // A trigger plays the shake once per call rather than holding a state.
        cameraEffectAnim.SetTrigger("Shake");
    }

    /// <summary>
    /// Shows the low-health overlay at 20% health or below, but only while MenuStatus contains
    /// "Play", and hides it above 20%. Reading IsShow first means the Animator bool is only written
    /// on a change. Example: Health 19 of MaxHealth 100 gives 0.19 and shows it; 21 gives 0.21 and
    /// hides it. At low health outside a Play status, the overlay keeps whatever state it had.
    /// </summary>
    public void DyingEffectControl()
    {
        float _calHealth = (MainBuildingManager.manager.Player.CharacterInfo.Health * 1f) / (MainBuildingManager.manager.Player.CharacterInfo.MaxHealth * 1f);
        if (_calHealth <= 0.2f && !DyingEffectAnim.GetBool("IsShow") &&
            MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            DyingEffectAnim.SetBool("IsShow", true);
        }
        else if (_calHealth > 0.2f && DyingEffectAnim.GetBool("IsShow"))
        {
            DyingEffectAnim.SetBool("IsShow", false);
        }
    }

    public void HitEffectControl()
    {
        // Triggers, unlike the dying overlay's bool, play the flash once per call.
        HitEffectAnim.SetTrigger("ShowOnce");
    }

    public void PoisonEffectControl()
    {
        PoisonEffectAnim.SetTrigger("ShowOnce");
    }
    #endregion

    #region Shortcut's Script
    /// <summary>
    /// Calls the class-specific attack, then disables the right stick's first child image, the same
    /// image ShowAttackArrow enables.
    /// </summary>
    public void PlayerAttack()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            MainBuildingManager.manager.Player.PlayerAttackScript.SwordmanAttack();
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            MainBuildingManager.manager.Player.PlayerAttackScript.ArcherAttack();
        }
        rightStick.transform.GetChild(0).GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Fills every attack icon with 1 minus AttackCountdown, so a countdown of 0.25 shows 0.75
    /// filled. Image clamps fillAmount to the 0–1 range.
    /// </summary>
    public void ShowAttackDelayUI()
    {
        for (int i = 0; i < imgAttackImageIcon.Length; i++)
        {
            imgAttackImageIcon[i].fillAmount = 1f - MainBuildingManager.manager.Player.PlayerAttackScript.AttackCountdown;
        }
    }

    /// <summary>
    /// Turns the player toward the stick being dragged and rotates that stick's graphic to the same
    /// angle. The right stick is checked first, then the shortcut joysticks in order. The first
    /// match returns, so only one stick steers per call. A stick counts as moved only when its
    /// rounded x and its rounded y both differ from its start position.
    /// </summary>
    private void SetPlayerAttackRotation()
    {
        // Rounding to whole units ignores sub-unit jitter around the rest position.
        if (Mathf.Round(rightStick.transform.localPosition.x) != Mathf.Round(rightStick.GetComponent<Joystick>().M_StartPos.x))
        {
            if (Mathf.Round(rightStick.transform.localPosition.y) != Mathf.Round(rightStick.GetComponent<Joystick>().M_StartPos.y))
            {
                MainBuildingManager.manager.Player.SetPlayerAngle(rightStick.GetComponent<Joystick>().M_DragPos, rightStick.GetComponent<Joystick>().M_StartPos);
                Vector3 _playerAngle = rightStick.transform.localEulerAngles;
                _playerAngle.z = MainBuildingManager.manager.Player.PlayerAngle;
                rightStick.transform.localEulerAngles = _playerAngle;
                return;
            }
        }

        for(int i = 0; i < shortcutJoystick.Length; i++)
        {
            if (Mathf.Round(shortcutJoystick[i].transform.localPosition.x) != Mathf.Round(shortcutJoystick[i].GetComponent<Joystick>().M_StartPos.x))
            {
                if (Mathf.Round(shortcutJoystick[i].transform.localPosition.y) != Mathf.Round(shortcutJoystick[i].GetComponent<Joystick>().M_StartPos.y))
                {
                    // A shortcut joystick only aims the player while skill slot i is off cooldown,
                    // so aiming a skill that cannot fire leaves the facing alone.
                    if((MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" &&
                    !MainBuildingManager.manager.Player.SwordmanSkill.IsSkillInCooldown(i)) ||
                    (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer" && 
                    !MainBuildingManager.manager.Player.ArcherSkill.IsSkillInCooldown(i)))
                    {
                        MainBuildingManager.manager.Player.SetPlayerAngle(shortcutJoystick[i].GetComponent<Joystick>().M_DragPos, shortcutJoystick[i].GetComponent<Joystick>().M_StartPos);
                        // The stick's z rotation is set to PlayerAngle so its graphic points the
                        // way the player now faces.
                        Vector3 _playerAngle = shortcutJoystick[i].transform.localEulerAngles;
                        _playerAngle.z = MainBuildingManager.manager.Player.PlayerAngle;
                        shortcutJoystick[i].transform.localEulerAngles = _playerAngle;
                        return;
                    }
                }
            }
        }
    }

    public void ShowAttackArrow()
    {
        rightStick.transform.GetChild(0).GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Assigns every skill-tree button sprite from the class sprite list. It packs unlocked skills,
    /// in index order, into consecutive shortcut slots and gives the shortcut, its aim joystick and
    /// that joystick's backside the same sprite. Example: with indices 0, 1 and 3 unlocked, slots
    /// 0, 1 and 2 get sprites 0, 1 and 3, and lastSkillTreeAvailable ends at 3. Slots past the
    /// unlocked count keep their previous sprites, and lastSkillTreeAvailable is unchanged when
    /// nothing is unlocked.
    /// </summary>
    public void SetSkillUI()
    {
        int _shortcutCount = 0;
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            for (int i = 0; i < spriteSwordmanSkillList.Length; i++)
            {
                imgSkillTree[i].sprite = spriteSwordmanSkillList[i];
                if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[i])
                {
                    imgSkillShortcut[_shortcutCount].sprite = spriteSwordmanSkillList[i];
                    imgSkillAimJoystick[_shortcutCount].sprite = spriteSwordmanSkillList[i];
                    imgSkillAimJoystickBackside[_shortcutCount].sprite = spriteSwordmanSkillList[i];
                    _shortcutCount++;
                    lastSkillTreeAvailable = i;
                }
            }
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            for (int i = 0; i < spriteSwordmanSkillList.Length; i++)
            {
                imgSkillTree[i].sprite = spriteArcherSkillList[i];
                if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[i])
                {
                    imgSkillShortcut[_shortcutCount].sprite = spriteArcherSkillList[i];
                    imgSkillAimJoystick[_shortcutCount].sprite = spriteArcherSkillList[i];
                    imgSkillAimJoystickBackside[_shortcutCount].sprite = spriteArcherSkillList[i];
                    _shortcutCount++;
                    lastSkillTreeAvailable = i;
                }
            }
        }
    }

    /// <summary>
    /// Casts the skill behind shortcut _number when that slot is in aim-joystick mode. It hides the
    /// aim ring and icon, zeroes the joystick's z rotation, then calls the class skill chosen by
    /// the same index priority as ShowSkillUI. When the slot is not in joystick mode nothing
    /// happens here; ShowSkillJoystick casts those slots directly.
    /// </summary>
    public void SkillShortcut(int _number)
    {
        if (isSkillJoystickActive[_number])
        {
            // The aim ring is hidden through its parent object, the same object ShowSkillJoystick
            // activates.
            imgAimShortcutSkill[_number].transform.parent.gameObject.SetActive(false);
            imgAimShortcutIcon[_number].gameObject.SetActive(false);

            Vector3 _joystickAngle = shortcutJoystick[_number].transform.localEulerAngles;
            // Resetting z undoes the rotation SetPlayerAttackRotation applied while aiming.
            _joystickAngle.z = 0;
            shortcutJoystick[_number].transform.localEulerAngles = _joystickAngle;
            if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
            {
                switch (_number)
                {
                    case 0: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0]) //SlashSkill
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveSlashSkill();
                            }
                        break;
                    case 1: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1]) //StabSkill
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveStabSkill();
                            }
                        break;
                    // Only the first unlocked skill of an alternative group is cast, so with both
                    // 2 and 3 unlocked this slot always casts index 2.
                    case 2: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2]) //Stun
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveStunSkill();
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3]) //WarCry
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveWarCrySkill();
                            }
                        break;
                    case 3: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4]) //DancingSword
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveDancingSwordSkill();
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5]) //RainingSword
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveRainingSwordSkill();
                            }
                        break;
                    // Three alternatives share this slot, checked in the order 6, 7, 8.
                    case 4: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6]) //Hook
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveHookSkill();
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7]) //AngleChaos
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveAngleChaosSkill();
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8]) //WarSpike
                            {
                                MainBuildingManager.manager.Player.SwordmanSkill.ActiveWarSpikeSkill();
                            }
                        break;
                }
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
            {
                // The archer switch follows the same slot-to-index layout as the swordman one.
                switch (_number)
                {
                    case 0:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActivateWindAura();
                        }
                        break;
                    case 1:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveLongshot();
                        }
                        break;
                    case 2:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveWebArrow();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveFearBomb();
                        }
                        break;
                    case 3:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveSelfReflection();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveArrowShower();
                        }
                        break;
                    case 4:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveExplotionShot();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveVenomArrow();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveMultiShot();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// In joystick mode, only reveals the aim ring and icon for the slot, and only if its skill is
    /// off cooldown, leaving the cast to SkillShortcut. Otherwise it resets the joystick's z
    /// rotation and casts at once, using the same slot-to-skill mapping as SkillShortcut.
    /// </summary>
    public void ShowSkillJoystick(int _number)
    {
        if (isSkillJoystickActive[_number])
        {
            // The cooldown check uses the shortcut number as the skill slot, matching the check in
            // SetPlayerAttackRotation.
            if ((MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" &&
            !MainBuildingManager.manager.Player.SwordmanSkill.IsSkillInCooldown(_number)) ||
            (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer" &&
            !MainBuildingManager.manager.Player.ArcherSkill.IsSkillInCooldown(_number)))
            {
                imgAimShortcutSkill[_number].transform.parent.gameObject.SetActive(true);
                imgAimShortcutIcon[_number].gameObject.SetActive(true);
            }
        }
        else
        {
            // The non-joystick path repeats SkillShortcut's rotation reset and cast, so a
            // tap-style slot fires without an aiming step.
            Vector3 _joystickAngle = shortcutJoystick[_number].transform.localEulerAngles;
            _joystickAngle.z = 0;
            shortcutJoystick[_number].transform.localEulerAngles = _joystickAngle;
            if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
            {
                switch (_number)
                {
                    case 0: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0]) //SlashSkill
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveSlashSkill();
                        }
                        break;
                    case 1: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1]) //StabSkill
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveStabSkill();
                        }
                        break;
                    case 2: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2]) //Stun
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveStunSkill();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3]) //WarCry
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveWarCrySkill();
                        }
                        break;
                    case 3: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4]) //DancingSword
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveDancingSwordSkill();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5]) //RainingSword
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveRainingSwordSkill();
                        }
                        break;
                    case 4: if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6]) //Hook
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveHookSkill();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7]) //AngleChaos
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveAngleChaosSkill();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8]) //WarSpike
                        {
                            MainBuildingManager.manager.Player.SwordmanSkill.ActiveWarSpikeSkill();
                        }
                        break;
                }
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
            {
                switch (_number)
                {
                    case 0:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActivateWindAura();
                        }
                        break;
                    case 1:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveLongshot();
                        }
                        break;
                    case 2:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveWebArrow();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveFearBomb();
                        }
                        break;
                    case 3:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveSelfReflection();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveArrowShower();
                        }
                        break;
                    case 4:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveExplotionShot();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveVenomArrow();
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            MainBuildingManager.manager.Player.ArcherSkill.ActiveMultiShot();
                        }
                        break;
                }
            }
        }
    }
    #endregion

    #region Shop's Script
    /// <summary>
    /// Starts IeOpenShop with the shop type and position; the call returns at once while the
    /// coroutine does the work over later frames.
    /// </summary>
    public void OpenShop(string _type, Vector3 _pos)
    {
        StartCoroutine(IeOpenShop(_type, _pos));
    }

    public void CloseShop()
    {
        StartCoroutine(IeCloseShop());
    }

    public void ShowBuyItems()
    {
        StartCoroutine(IeShowBuyItems());
    }

    public void HideBuyItems()
    {
        StartCoroutine(IeHideBuyItems());
    }

    /// <summary>
    /// Dispatches on shopType, so a purchase happens only in a "Weapon" or "Armor" shop; any other
    /// value does nothing.
    /// </summary>
    public void BuyItem()
    {
        if(shopType == "Weapon")
        {
            BuyWeapon();
        }
        else if(shopType == "Armor")
        {
            BuyArmor();
        }
    }

    /// <summary>
    /// Uses the same shopType dispatch as BuyItem, so a cancel goes to the helper for the shop that
    /// is open.
    /// </summary>
    public void CancelBuyItem()
    {
        if (shopType == "Weapon")
        {
            CancelBuyWeapon();
        }
        else if (shopType == "Armor")
        {
            CancelBuyArmor();
        }
    }
    #endregion
}
