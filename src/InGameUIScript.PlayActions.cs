/*
 * Handles what the player triggers from the in-game UI: drinking potions, opening the build menu
 * and buying a tower, the status panel for a placed building (repair and destroy), camera overlay
 * effects, attack and skill joysticks, switching between play modes, the exit menu, sign dialogs,
 * the minimap and the help panel. Almost every method reads or drives shared game state through
 * the InGameManager.manager singleton, mainly Player and the MenuStatus string, and most UI
 * changes are animator parameters or coroutines such as IeChangeMode and ShowDialogUI.
 * ShowBuildStatusUI stores the building in tempBuild, and RepairBuilding and DestroyBuilding then
 * act on that stored building. isSkillJoystickActive decides whether a skill slot aims first
 * (ShowSkillJoystick, then SkillShortcut on release) or fires on press. isDoneDialogText and
 * isSkipDialogText are flags shared with the dialog coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour
{
    #region POTION USES
    /// <summary>
    /// Use the potion 
    /// </summary>
    /// <param name="_potion">Potion name</param>
    public void UsePotion(string _potion)
    {
        // Only the exact string "HealthPotion" is handled. Any other name does nothing, not even a
        // sound.
        if (_potion == "HealthPotion")
        {
            // A potion needs at least one in stock and the menu must not be "Pause". The count is
            // only checked here; Player.UsePotion does the actual healing.
            if (InGameManager.manager.Player.CharacterInfo.PotionHealth > 0 && InGameManager.manager.MenuStatus != "Pause")
            {
                // A dead player cannot drink, so the drink sound plays only when the potion is
                // really used.
                if (InGameManager.manager.Player.Status != "Dead")
                {
                    //Sfx
                    AudioScript.audio.PlayDrinkSound();
                    // Give health to player
                    InGameManager.manager.Player.UsePotion();
                }
            }
        }
    }
    #endregion
    #region INTERACTION WITH INFORMATION UI 
    /// <summary>
    /// For building type button UI
    /// </summary>
    public void BuildMenu()
    {
        //Sfx
        AudioScript.audio.PlayBtnSound();
        // Acts as a toggle. In "Normal" or "Story" status it opens the build menu. In "PutTower"
        // status, while a tower is being placed, pressing again cancels. In any other status only
        // the button sound plays.
        if (InGameManager.manager.Player.Status == "Normal" || InGameManager.manager.Player.Status == "Story")
        {
            //Show Build Menu UI
            ShowBuildMenu();

            // Closes the minimap so it does not stay open under the build menu.
            if (isShowMinimap)
            {
                CloseMinimap();
            }
        }
        else if (InGameManager.manager.Player.Status == "PutTower")
        {
            // Cancelling here passes true, while GetChosenBuilding passes false after a successful
            // purchase.
            HideBuildMenu(true);
        }
    }
    /// <summary>
    /// Showing the current building by specific type
    /// </summary>
    /// <param name="_type">3 type of building (Tower, Trap, and Resource)</param>
    private void ShowTypeBuildingList(string _type)
    {
        // _num starts at -1, so an unknown type matches no index and every list is hidden. For
        // example, "Trap" gives 1: TypeBuildingList[1] is shown and entries 0 and 2 are hidden.
        // Any entries past index 2 are hidden whatever the type.
        int _num = -1;

        //Check the type
        if (_type == "Tower")
        {
            _num = 0;
        }
        else if (_type == "Trap")
        {
            _num = 1;
        }
        else if (_type == "Resource")
        {
            _num = 2;
        }

        //Make visible the building setting
        for (int i = 0; i < TypeBuildingList.Length; i++)
        {
            if (i == _num)
            {
                TypeBuildingList[i].SetActive(true);
            }
            else
            {
                TypeBuildingList[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// For getting the index of chosen building for putting
    /// </summary>
    /// <param name="type">The index of building</param>
    public void GetChosenBuilding(int type)
    {
        //Sfx
        AudioScript.audio.PlayBtnSound();
        //Reference for obj player build
        PlayerBuildControlScript playerBuild = InGameManager.manager.Player.PlayerBuild;
        //For a ghost object of tower.
        GameObject ghostTower = DatabaseManager.manager.GetTower(type);
        //For building resource
        string[] resource = DatabaseManager.manager.GetResourceList(type);
        // The resource names and amounts come back as two arrays for the same building index.
        // CheckAvailableResource pairs them up to decide whether the player can afford it.
        int[] amount = DatabaseManager.manager.GetResourceAmount(type);
        //Check if Buyer has a availble resource, then build.
        bool isBuild;
        isBuild = CheckAvailableResource(resource, amount);
        if (isBuild)
        {
            // Once the player can afford it, the tower object is handed to the player's build
            // control for placement, and the menu closes with false.
            playerBuild.PutTower(ghostTower);
            HideBuildMenu(false);
        }
        else
        {
            // ResetTrigger is called first so that a trigger left pending by an earlier click
            // cannot stack up. Each failed purchase plays the feedback animation once.
            buildUIObj.GetComponent<Animator>().ResetTrigger("Feedback");
            buildUIObj.GetComponent<Animator>().SetTrigger("Feedback");
        }
    }
    #endregion

    #region BUILD STATUS UI
    /// <summary>
    /// Does nothing unless the menu is not "Play-Defense" and the player status is "Normal"; in
    /// that case tempBuild also stays unchanged. Otherwise it stores the building for Repair and
    /// Destroy, points the camera at it, closes the minimap, and lets the coroutine fill in the
    /// panel fields.
    /// </summary>
    public void ShowBuildStatusUI(Sprite _buildIcon,
                                string[] _resourceIcon,
                                int[] _resourceAmount,
                                string _buildName,
                                int _health,
                                int _maxHealth,
                                int _damage,
                                string _repairResourceIcon,
                                int _repairResourceAmount,
                                GameObject _build)
    {
        if (InGameManager.manager.MenuStatus != "Play-Defense" && InGameManager.manager.Player.Status == "Normal")
        {
            AudioScript.audio.PlayArrowRain();

            //Set temporary
            tempBuild = _build;

            //Set camera target
            InGameManager.manager.CameraManager.SetTarget(_build.transform, 3f, -1);

            if (isShowMinimap)
            {
                CloseMinimap();
            }

            //Start coroutine ShowBuildStatus
            StartCoroutine(IeShowBuildStatusUI(_buildIcon,
                                               _resourceIcon,
                                               _resourceAmount,
                                               _buildName,
                                               _health,
                                               _maxHealth,
                                               _damage,
                                               _repairResourceIcon,
                                               _repairResourceAmount));
        }
    }

    /// <summary>
    /// Only starts the hide coroutine. This method leaves tempBuild as it was.
    /// </summary>
    public void HideBuildStatusUI()
    {
        //Start coroutine HideBuildStatusUI
        StartCoroutine(IeHideBuildStatusUI());
    }

    /// <summary>
    /// Acts on the building stored by ShowBuildStatusUI. Only objects tagged "Tower" are repaired.
    /// The build sound plays before the outcome is known, so it also plays when RepairTower returns
    /// false.
    /// </summary>
    public void RepairBuilding()
    {
        if (tempBuild != null)
        {
            //Sfx
            AudioScript.audio.PlayBuildSound();
            if (tempBuild.tag == "Tower")
            {
                if (tempBuild.GetComponent<TowerScript>().RepairTower())
                {
                    // After a successful repair the health text is rebuilt as "Health /
                    // MaxHealth", for example "80 / 100", and SetResourceUI refreshes the resource
                    // display.
                    buildingHealthTxt.text = tempBuild.GetComponent<TowerScript>().Health + " / " + tempBuild.GetComponent<TowerScript>().MaxHealth;
                    SetResourceUI();
                }
            }
        }
    }

    /// <summary>
    /// While a building is stored, the sound plays and the panel is hidden whatever the tag. Only
    /// "Tower" objects are actually destroyed.
    /// </summary>
    public void DestroyBuilding()
    {
        if (tempBuild != null)
        {
            //Sfx
            AudioScript.audio.PlayCrumbling();
            if (tempBuild.tag == "Tower")
            {
                tempBuild.GetComponent<TowerScript>().DestroyThisBuilding();
            }
            HideBuildStatusUI();
        }
    }
    #endregion

    #region CAMERA VISUAL EFFECT FUNCTION
    /// <summary>
    /// Play bgm after victory and go back to peace bgm
    /// </summary>
	IEnumerator IeVictoryBGM()
    {
        // Waits 1 second, plays the victory music, then 3 more seconds before going back to the
        // peace music. WaitForSeconds follows Time.timeScale, so scaled time drives both delays.
        yield return new WaitForSeconds(1);
        AudioScript.audio.PlayVictoryBGM();
        yield return new WaitForSeconds(3);
        AudioScript.audio.PlayPeaceBGM();
    }
    public void CameraShake()
    {
        // One-shot trigger; the animator decides how the shake looks.
        cameraEffectAnim.SetTrigger("Shake");
    }
    private void DyingEffectControl()
    {
        // Both values are cast to float, because integer division would give 0 for any health
        // below the maximum. For example, 18 / 100 gives 0.18, which is at or under 0.2, so the
        // effect is shown. If MaxHealth is 0 the ratio becomes infinity or NaN instead of
        // throwing.
        float _currentHealth = (float)InGameManager.manager.Player.CharacterInfo.Health / (float)InGameManager.manager.Player.CharacterInfo.MaxHealth;
        // Shows the effect at 20% health or less, but only while MenuStatus contains "Play". It
        // hides once above 20%, whatever the menu. Reading the current IsShow value first means
        // SetBool is called only when the state actually changes.
        if (_currentHealth <= 0.2f && DyingEffectAnim.GetBool("IsShow") == false && InGameManager.manager.MenuStatus.Contains("Play"))
        {
            DyingEffectAnim.SetBool("IsShow", true);
        }
        else if (_currentHealth > 0.2f && DyingEffectAnim.GetBool("IsShow") == true)
        {
            DyingEffectAnim.SetBool("IsShow", false);
        }
    }
    /// <summary>
    /// Visual effect poison on camera
    /// </summary>
    public void PoisonEffectControl()
    {
        // One-shot trigger, so every call replays the poison overlay once.
        PoisonEffectAnim.SetTrigger("ShowOnce");
    }
    /// <summary>
    /// Visual effect hit on camera
    /// </summary>
    public void HitEffectControl()
    {
        // One-shot trigger, so every call replays the hit overlay once.
        HitEffectAnim.SetTrigger("ShowOnce");
    }
    #endregion

    #region ATTACK & SKILL
    /// <summary>
    /// Player Attack
    /// </summary>
    public void PlayerAttack()
    {
        //Attack Script
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            // The attack is chosen by the class string. Any other class attacks with nothing, but
            // the aiming arrow below is still hidden.
            InGameManager.manager.Player.PlayerAttackScript.SwordmanAttack();
        }
        else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            // The archer attack follows the same path; after either attack the aim image that
            // ShowAttackArrow enabled is turned off.
            InGameManager.manager.Player.PlayerAttackScript.ArcherAttack();

        }

        //Hide Aiming UI
        rightStick.transform.GetChild(0).GetComponent<Image>().enabled = false;
    }
    /// <summary>
    /// Show UI attack delay
    /// </summary>
    public void ShowAttackDelayUI()
    {
        for (int i = 0; i < imgAttackImageIcon.Length; i++)
        {
            // Every icon gets the same fill, 1 minus the countdown. For example, a countdown of
            // 0.25 gives 0.75 filled. Image.fillAmount is clamped to 0..1, so values outside that
            // range show as empty or full.
            imgAttackImageIcon[i].fillAmount = 1 - InGameManager.manager.Player.PlayerAttackScript.AttackCountdown;
        }
    }
    /// <summary>
    /// Set player angle depend on the rightstick joystick and shortcut joystick (BASICALLY the same way, but there are two function because we need to detect which joystick we are using)
    /// </summary>
    private void SetPlayerAttackRotation()
    {
        //Set rotation for aiming at enemy
        if ((Mathf.Round(rightStick.transform.localPosition.x) != Mathf.Round(rightStick.GetComponent<Joystick>().M_StartPos.x)) &&
            (Mathf.Round(rightStick.transform.localPosition.y) != Mathf.Round(rightStick.GetComponent<Joystick>().M_StartPos.y)))
        {
            // The right stick counts as moved only when both the rounded x and the rounded y
            // differ from its start position. A drag along exactly one axis does not count: for
            // example, start (100, 50) and position (140.3, 50.2) both round y to 50. The right
            // stick takes priority and the method returns right away.
            InGameManager.manager.Player.SetPlayerAngle(rightStick.GetComponent<Joystick>().M_DragPos, rightStick.GetComponent<Joystick>().M_StartPos);
            Vector3 _tempPlayerAngle = rightStick.transform.localEulerAngles;
            _tempPlayerAngle.z = InGameManager.manager.Player.PlayerAngle;
            // Copies the player's new angle into the stick's z rotation so the stick graphic
            // points the same way as the player.
            rightStick.transform.localEulerAngles = _tempPlayerAngle;
            return;
        }
        //Set rotation for aiming at Skill
        for (int i = 0; i < shortcutJoystick.Length; i++)
        {
            // The skill sticks are checked in array order. The first one that has moved and whose
            // skill is off cooldown sets the angle, and the method returns.
            if ((Mathf.Round(shortcutJoystick[i].transform.localPosition.x) != Mathf.Round(shortcutJoystick[i].GetComponent<Joystick>().M_StartPos.x)) &&
                (Mathf.Round(shortcutJoystick[i].transform.localPosition.y) != Mathf.Round(shortcutJoystick[i].GetComponent<Joystick>().M_StartPos.y)))
            {
                // && binds tighter than ||, so this reads as (Swordman and slot i ready) or
                // (Archer and slot i ready). The shortcut slot index i is what goes to
                // IsSkillInCooldown.
                if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" && !InGameManager.manager.Player.SwordmanSkill.IsSkillInCooldown(i)
                    || InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer" && !InGameManager.manager.Player.ArcherSkill.IsSkillInCooldown(i))
                {
                    InGameManager.manager.Player.SetPlayerAngle(shortcutJoystick[i].GetComponent<Joystick>().M_DragPos, shortcutJoystick[i].GetComponent<Joystick>().M_StartPos);
                    Vector3 _tempPlayerAngle = shortcutJoystick[i].transform.localEulerAngles;
                    _tempPlayerAngle.z = InGameManager.manager.Player.PlayerAngle;
                    shortcutJoystick[i].transform.localEulerAngles = _tempPlayerAngle;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Show the aiming arrow
    /// </summary>
    public void ShowAttackArrow()
    {
        // Shows the first child image of the right stick as the aim arrow. PlayerAttack hides it
        // again after each attack.
        rightStick.transform.GetChild(0).GetComponent<Image>().enabled = true;
    }

    #region UI
    /// <summary>
    /// Show the skill that has unlocked to the shortcut
    /// </summary>
    public void SetSkillUI()
    {
        //Set skill tree ui and skill icon ui
        int j = 0;
        // Every skill tree entry gets its sprite. Unlocked skills are packed in order into
        // shortcut slots j, so a slot index can differ from the tree index. For example, unlocked
        // [true, false, true] puts skill 0 in slot 0 and skill 2 in slot 1. SkillShortcut reads
        // slot 2 as skill 2 or 3, slot 3 as 4 or 5, and slot 4 as 6, 7 or 8, so icons match the
        // fired skill when one skill per group is unlocked in that order.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            //Skill tree
            for (int i = 0; i < spriteSwordmanSkillList.Length; i++)
            {
                //Set Skill Tree UI
                imgSkillTree[i].sprite = spriteSwordmanSkillList[i];

                //Check if the skill is unlocked
                if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[i])
                {
                    //Set Skill shortcut and aiming joystick icon ui (no need to set skill shortcut sfx since its already set on Database)
                    imgSkillShortcut[j].sprite = spriteSwordmanSkillList[i];
                    imgSkillAimJoystick[j].sprite = spriteSwordmanSkillList[i];
                    imgSkillAimJoystickBackside[j].sprite = spriteSwordmanSkillList[i];
                    j++;
                    // Ends as the highest unlocked tree index. If nothing is unlocked it keeps
                    // whatever value it had before.
                    lastSkillTreeAvailable = i;
                }
            }
        }
        else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            //Skill tree
            for (int i = 0; i < spriteArcherSkillList.Length; i++)
            {
                // The archer branch does the same as the swordman branch, using the archer sprite
                // list.
                imgSkillTree[i].sprite = spriteArcherSkillList[i];

                if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[i])
                {
                    imgSkillShortcut[j].sprite = spriteArcherSkillList[i];
                    imgSkillAimJoystick[j].sprite = spriteArcherSkillList[i];
                    imgSkillAimJoystickBackside[j].sprite = spriteArcherSkillList[i];
                    j++;
                    lastSkillTreeAvailable = i;
                }
            }
        }
    }
    #endregion

    #region BUTTON AND ANALOG
    /// <summary>
    /// Function to activate all skill
    /// </summary>
    /// <param name="_number">shorcut number (sequencially)</param>
    public void SkillShortcut(int _number)
    {
        //Check if its active and won't trigger if its not. (added because it's push down analog joy stick and no player angle)
        if (isSkillJoystickActive[_number])
        {
            //Hide Aiming Skill
            imgAimShortcutSkill[_number].transform.parent.gameObject.SetActive(false);
            // Reached when an aiming skill joystick is released. It hides the aim ring's parent
            // and the slot icon before firing. This method makes no cooldown check itself.
            imgAimShortcutIcon[_number].gameObject.SetActive(false);
            //Reset player angle again
            Vector3 _tempPlayerAngle = shortcutJoystick[_number].transform.localEulerAngles;
            // Sets the stick's z rotation back to 0 so the next drag starts from a neutral
            // graphic.
            _tempPlayerAngle.z = 0;
            shortcutJoystick[_number].transform.localEulerAngles = _tempPlayerAngle;

            if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
            {
                // Maps a slot to a skill. Slot 0 is skill 0 and slot 1 is skill 1. Slot 2 is skill
                // 2, else 3. Slot 3 is skill 4, else 5. Slot 4 is skill 6, else 7, else 8. The
                // lower index wins when both are unlocked. If nothing in the slot's group is
                // unlocked, nothing fires, and any other _number matches no case.
                switch (_number)
                {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveSlashSkill();
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveStabSkill();
                        }
                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveStunSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveWarCrySkill();
                        }
                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveDancingSwordSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveRainingSwordSkill();
                        }
                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveHookSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveAngleChaosSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveWarSpikeSkill();
                        }
                        break;
                }
            }
            else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
            {
                // The archer mapping uses the same slot-to-skill rules as the swordman branch
                // above.
                switch (_number)
                {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActivateWindAura();
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveLongshot();
                        }

                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveWebArrow();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveFearBomb();
                        }

                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveSelfReflection();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveArrowShower();
                        }

                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveExplotionShot();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveVenomArrow();
                        }

                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveMultiShot();
                        }
                        break;
                }
            }
        }

    }
    /// <summary>
    /// Runs on press. If the slot uses aiming, it only reveals the aim UI when the skill is off
    /// cooldown, and SkillShortcut fires the skill later on release. Otherwise the press itself
    /// fires the skill right away.
    /// </summary>
    public void ShowSkillJoystick(int _number)
    {
        //Check if its active and won't trigger if its not. (added because it's push down analog joy stick and no player angle)
        if (isSkillJoystickActive[_number])
        {
            //If not in cooldown, then show
            if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman" && !InGameManager.manager.Player.SwordmanSkill.IsSkillInCooldown(_number)
                || InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer" && !InGameManager.manager.Player.ArcherSkill.IsSkillInCooldown(_number))
            {
                // Shows the aim ring's parent and the slot icon, which SkillShortcut hides again
                // on release.
                imgAimShortcutSkill[_number].transform.parent.gameObject.SetActive(true);
                imgAimShortcutIcon[_number].gameObject.SetActive(true);
            }
        }
        else
        {
            //Reset player angle again
            Vector3 _tempPlayerAngle = shortcutJoystick[_number].transform.localEulerAngles;
            // Resets the stick's z rotation to 0 before firing a skill that has no aiming step.
            _tempPlayerAngle.z = 0;
            shortcutJoystick[_number].transform.localEulerAngles = _tempPlayerAngle;

            if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
            {
                // Same slot-to-skill mapping as SkillShortcut, lower unlocked index first. Any
                // change to the mapping must be made in both methods.
                switch (_number)
                {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveSlashSkill();
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveStabSkill();
                        }
                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveStunSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveWarCrySkill();
                        }
                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveDancingSwordSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveRainingSwordSkill();
                        }
                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveHookSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveAngleChaosSkill();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            InGameManager.manager.Player.SwordmanSkill.ActiveWarSpikeSkill();
                        }
                        break;
                }
            }
            else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
            {
                // Archer version of the same slot-to-skill mapping.
                switch (_number)
                {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActivateWindAura();
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveLongshot();
                        }

                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveWebArrow();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveFearBomb();
                        }

                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveSelfReflection();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveArrowShower();
                        }

                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveExplotionShot();
                        }
                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveVenomArrow();
                        }

                        else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            InGameManager.manager.Player.ArcherSkill.ActiveMultiShot();
                        }
                        break;
                }
            }
        }
    }
    #endregion
    #endregion

    #region MODE FUNCTION
    /// <summary>
    /// Change mode from normal attack(interact button) to aim attack and vice versa (MENUSTATUS ONLY (no animation))
    /// </summary>
    public void ChangeMode()
    {
        AudioScript.audio.PlayBtnSound();
        // Switches between "Play-Normal" and "Play-Attack". From any other menu status,
        // IeChangeMode is started with string.Empty.
        string _result = string.Empty;
        if (InGameManager.manager.MenuStatus == "Play-Normal")
        {
            _result = "Play-Attack";
        }
        else if (InGameManager.manager.MenuStatus == "Play-Attack")
        {
            _result = "Play-Normal";
        }

        StartCoroutine(IeChangeMode(_result));
    }
    /// <summary>
    /// Change mode but inputable from somewhere else (Can be used for potion overtime)
    /// </summary>
    public void ChangeMode(string _mode)
    {
        // Lets other code set a mode directly, without the button sound.
        StartCoroutine(IeChangeMode(_mode));
    }
    /// <summary>
    /// Refresh the time to be normal mode if its on for 3 seconds
    /// </summary>
    private void RefreshMode()
    {
        // Only starts IeRefreshMode; the timing lives in that coroutine.
        StartCoroutine(IeRefreshMode());
    }
    /// <summary>
    /// Set to new Mode according to the current game status.. (Ex: After building uses [Normal Mode], After avoiding enemy shield [Special Mode])
    /// </summary>
    private void SetModeDependOnStatus()
    {
        // Passes the current MenuStatus back into IeChangeMode, so the UI is brought in line with
        // whatever status is already set.
        StartCoroutine(IeChangeMode(InGameManager.manager.MenuStatus));
    }
    /// <summary>
    /// Show/Hide the interact button or not.
    /// </summary>
    public void ShowInteractButton()
    {
        // Drives the IsInteract bool on the shortcut animator; HideInteractButton clears it.
        shortcutAnim.SetBool("IsInteract", true);
    }
    public void HideInteractButton()
    {
        shortcutAnim.SetBool("IsInteract", false);
    }
    #endregion

    #region MAIN MENU
    /// <summary>
    /// Show the exit menu
    /// </summary>
    public void ShowExitMenu()
    {
        // Plays the button sound, then the coroutine animates the exit menu in.
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowExitMenu());
    }

    /// <summary>
    /// Hide the exit menu
    /// </summary>
    public void HideExitMenu()
    {
        // Plays the button sound, then the coroutine animates the exit menu out.
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeHideExitMenu());
    }

    public void YesBackToMainMenu()
    {
        // Confirm action for the exit menu; it hands off to BackToMainMenu.
        BackToMainMenu();
    }
    #endregion

    #region SHOW DIALOG UI
    /// <summary>
    /// Show sign dialog
    /// </summary>
    public void ShowSign(string _type)
    {
        // The minimap is closed even when _type matches nothing.
        if (isShowMinimap)
        {
            CloseMinimap();
        }
        // Keys are matched with Contains in this fixed order, and the first match wins, so a key
        // containing two of these words shows the earlier one. Most signs pass false and null; a
        // few also pass two extra float arguments.
        if (_type.Contains("Greenland->Winterland"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-East -> Winterland"));
        }
        else if (_type.Contains("Beware"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-Beware for monster!!!"));
        }
        else if (_type.Contains("PondInteract"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A rather small pond. There appears to be some fish in it."));

        }
        else if (_type.Contains("Picnic"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-Some foods in a picnic mat. I wonder who left it in there?"));

        }
        else if (_type.Contains("TreeSwing"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-An old-looking tree. It is very big and has a swing hanging on its branch.", -2f, -1f));

        }
        else if (_type.Contains("ShopInteract"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-It appears to be a pawn shop. However, it is closed."));

        }
        else if (_type.Contains("Waterfall"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A static-looking waterfall. I have no idea how such a thing could even happen.", 0f, 2f));
        }
        else if (_type.Contains("Well"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A well near the river. However there's not even a single drop of water inside it."));

        }
        else if (_type.Contains("Shrine"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-Some sort of shrine. I wonder if I can get inside?", 0f, 0.5f));

        }
        else if (_type.Contains("Rock"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A strange-looking rock."));
        }
        else if (_type.Contains("Garden1"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A well-developed looking garden. The crops looks like it's has been harvested just recently.", -3f, 1f));
        }
        else if (_type.Contains("Garden2"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-A well-developed looking garden. The crops looks like it's has been harvested just recently.", 3.5f, -0.5f));
        }
        else if (_type.Contains("HouseDoor"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Greenland-I tried to knock. There's no answer."));
        }
        else if (_type.Contains("Chapter1Scene2Trunk"))
        {
            StartCoroutine(ShowDialogUI(false, null, "This trunk looks weak, I think I can hit it with my weapon."));
        }
        else if (_type.Contains("Chapter1Scene7Part1-Soldier"))
        {
            // The only entry that passes true and a speaker name.
            StartCoroutine(ShowDialogUI(true, "Soldier", "Go buy 10 Woods and 30 Stones at resource shop."));
        }
    }

    /// <summary>
    /// Click to skip dialog or hide dialog UI
    /// </summary>
    public void ClickSignUI()
    {
        // Does nothing while the dialog is hidden. A click while the text is still running sets
        // the skip flag; a click after it has finished starts HideDialogUI.
        if (dialogUIObj.activeInHierarchy)
        {
            if (!isDoneDialogText)
            {
                isSkipDialogText = true;
            }
            else
            {
                StartCoroutine(HideDialogUI());
            }
        }
    }

    /// <summary>
    /// Click to skip dialog or hide dialog UI
    /// </summary>
    public void ClickStoryUI()
    {
        // Same skip behaviour as ClickSignUI. Once the text has finished, this clears
        // isDoneDialogText instead of hiding, so the dialog object stays active.
        if (dialogUIObj.activeInHierarchy)
        {
            if (!isDoneDialogText)
            {
                isSkipDialogText = true;
            }
            else
            {
                isDoneDialogText = false;
            }
        }
    }
    #endregion

    #region MINIMAP FUNCTION
    /// <summary>
    /// Set minimap position and player icon minimap rotation depend on player position 
    /// </summary>
    private void SetPlayerIconPositionInMinimap()
    {
        // Runs only while the minimap is shown and the game is not paused.
        if (isShowMinimap && InGameManager.manager.MenuStatus != "Pause")
        {
            //Set minimap to follow player position
            Vector3 _tempPos = minimapPos.localPosition;
            Vector3 _tempPosPlayer = InGameManager.manager.Player.transform.localPosition;
            // The map moves by the negated player position so the player stays in the middle. For
            // example, a player at (12, -5) puts minimapPos at (-12, 5), one to one in local
            // units.
            _tempPos.x = -_tempPosPlayer.x;
            _tempPos.y = -_tempPosPlayer.y;
            minimapPos.localPosition = _tempPos;

            //Set rotation for player icon using joystick drag
            Vector3 _tempDirection = playerIconPosMinimap.localEulerAngles;
            Vector3 _result = analogJoystick.M_DragPos - analogJoystick.M_StartPos;
            // The icon angle is atan2 of the stick drag, in degrees, plus 90. Dragging right (1,
            // 0) gives 90; dragging up (0, 1) gives 180. With the stick at rest the offset is (0,
            // 0), Atan2 returns 0, and the icon turns to 90.
            _tempDirection.z = ((Mathf.Atan2(_result.y, _result.x) * Mathf.Rad2Deg) + 90);

            //Rotate the player icon
            playerIconPosMinimap.localEulerAngles = _tempDirection;

            //Check if Quest Navigator is nearly the target, then stop the quest navigator;
            if (questIconMapV1.gameObject.activeInHierarchy)
            {
                // Only checked while the first map's quest icon is active. The navigator is hidden
                // while questIconMapV1Script reports IsHitWithMask, and shown otherwise.
                if (questIconMapV1Script.IsHitWithMask)
                {
                    questNavigator.SetActive(false);
                }
                else
                {
                    questNavigator.SetActive(true);
                }
            }

            //Set rotation for player icon using joystick drag for player Icon minimap v2
            _tempPos = playerIconPosMinimapV2.localPosition;
            _tempPosPlayer = InGameManager.manager.Player.transform.localPosition;
            // The second map works the other way round: the map stays still and the icon moves to
            // the player's position without negation.
            _tempPos.x = _tempPosPlayer.x;
            _tempPos.y = _tempPosPlayer.y;
            playerIconPosMinimapV2.localPosition = _tempPos;
            _tempDirection = playerIconPosMinimapV2.localEulerAngles;
            _result = analogJoystick.M_DragPos - analogJoystick.M_StartPos;
            // Same angle rule as the first map's icon.
            _tempDirection.z = ((Mathf.Atan2(_result.y, _result.x) * Mathf.Rad2Deg) + 90);

            //Rotate the player icon
            playerIconPosMinimapV2.localEulerAngles = _tempDirection;
        }
    }

    public void ShowHideMinimap()
    {
        // Despite its name, this method only starts IeShowMinimap, which decides whether the
        // minimap opens or closes.
        StartCoroutine(IeShowMinimap());
    }

    public void ShowIconInformation(int _index)
    {
        // _index counts from 1, so 2 means element 1; an _index of 0 would read element -1. If
        // that entry is hidden, it is shown and every other entry is hidden. If it is already
        // shown, it is hidden.
        if (iconInformationAnim[_index - 1].GetBool("IsShow") == false)
        {
            for (int i = 0; i < iconInformationAnim.Length; i++)
            {
                if (i == _index - 1)
                {
                    iconInformationAnim[i].SetBool("IsShow", true);
                    // Moving the parent to the last sibling draws the open panel on top of the
                    // other icons.
                    iconInformationAnim[i].transform.parent.SetAsLastSibling();
                }
                else
                {
                    iconInformationAnim[i].SetBool("IsShow", false);
                }
            }
        }
        else
        {
            iconInformationAnim[_index - 1].SetBool("IsShow", false);
        }
    }

    /// <summary>
    /// Set Quest Navigator UI
    /// </summary>
    /// <param name="_description">Description for Map V2 Text</param>
    /// <param name="_iconPos">icon position of navigator</param>
    private void SetQuestIcon(string _description, Vector3 _iconPos)
    {
        //Enable iconQuest for map1, map2 and navigator
        questIconMapV1.gameObject.SetActive(true);
        // The first map's icon, the second map's icon and the navigator are all turned on
        // together.
        questIconMapV2.gameObject.SetActive(true);
        questNavigator.SetActive(true);

        //Set the text to map v2
        txtQuestInfoMapV2.text = _description;

        //Set the icon position for all quest marker
        questIconMapV1.localPosition = _iconPos;
        // Both maps' quest icons get the same local position.
        questIconMapV2.localPosition = _iconPos;

    }

    /// <summary>
    /// Disable Quest Navigator UI
    /// </summary>
    private void DisableQuestIcon()
    {
        // Turns off both quest icons and the navigator, undoing SetQuestIcon.
        questIconMapV1.gameObject.SetActive(false);
        questIconMapV2.gameObject.SetActive(false);
        questNavigator.SetActive(false);
    }

    #endregion

    #region HELP

    public void ShowOrHideHelpUI()
    {
        // Toggles the help panel. Opening it always resets it to page 0 and closes the minimap.
        if (helpUIAnim.GetBool("IsShow") == false)
        {
            helpUIAnim.SetBool("IsShow", true);
            ShowHelpContentDetail(0);
            if (isShowMinimap)
            {
                CloseMinimap();
            }
        }
        else
        {
            helpUIAnim.SetBool("IsShow", false);
        }
    }

    public void ShowHelpContentDetail(int _index)
    {
        // Only the page at _index is active. An index outside the array hides every page.
        for (int i = 0; i < helpContentDetail.Length; i++)
        {
            if (i == _index)
            {
                helpContentDetail[i].SetActive(true);
                // Takes child 1, then its child 0, and sets that RectTransform's offsetMin.y to 0,
                // which resets its bottom offset each time the page is shown.
                Vector2 _temp = helpContentDetail[i].transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin;
                _temp.y = 0;
                helpContentDetail[i].transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin = _temp;
            }
            else
            {
                helpContentDetail[i].SetActive(false);
            }
        }
    }
    #endregion
}
