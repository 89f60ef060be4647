/*
 * Drives the in-game player status screen, a chained tutorial, the skill shortcut and skill tree
 * buttons, the build menu and the building status panel for the partial InGameUIScript. Each panel
 * is shown or hidden by setting an Animator "IsShow" bool, waiting a fixed time so the animation
 * can play, and then changing InGameManager.manager.MenuStatus and the player's Status string. The
 * status screen is filled by matching class, gender, weapon, armor and resource name strings to
 * fixed indexes in sprite arrays, and one row prefab is instantiated per tower the character owns.
 * Fields such as tempStatus, tempMenuStatus, tempPlayerStatus and isBtnEnable carry state between
 * a show call and its later hide call, so the hide coroutines depend on values saved before them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class InGameUIScript : MonoBehaviour {
    /// <summary>
    /// Waits 0.1 s, then resumes audio and restores MenuStatus from tempStatus, so tempStatus must
    /// already hold the status saved before pausing. WaitForSeconds counts scaled time, so this
    /// only completes while Time.timeScale is above zero.
    /// </summary>
    private IEnumerator IeResumeInGame() {
        yield return new WaitForSeconds(0.1f);
        AudioScript.audio.ResumeAudio();
        InGameManager.manager.MenuStatus = tempStatus;
        pauseUIObj.SetActive(false);
    }

    /// <summary>
    /// Shows tutorials 20, 21, 22 and 23 in order, each after a 0.5 s gap. After each ShowTutorial
    /// call it waits 0.1 s and then polls the tutorialAnim "IsShow" bool once per fixed update,
    /// moving on only after that bool reads false. The last tutorial is shown without being waited
    /// on.
    /// </summary>
    private IEnumerator IeShowPlayerStatusTutorial() {
        yield return new WaitForSeconds(0.5f);
        ShowTutorial(20);
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow")) {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.5f);
        ShowTutorial(21);
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow")) {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.5f);
        ShowTutorial(22);
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow")) {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.5f);
        ShowTutorial(23);
    }

    /// <summary>
    /// Starts the close animation and the black screen fade at once, then waits 1 s before changing
    /// the menu status and deactivating the panel so the animation can finish first.
    /// </summary>
    private IEnumerator IeHidePlayerStatus() {
        AudioScript.audio.PlayBtnSound();
        playerStatusUI.SetBool("IsShow", false);
        blackScreenAnim.SetInteger("Fade", 0);
        CancelPoint();

        yield return new WaitForSeconds(1.0f);
        // A saved status containing "Play" is restored as is. For any other value, for example
        // "Pause", the status is chosen from the shortcut panel: "Play-Attack" when it is showing
        // and "Play-Normal" when it is not.
        if (tempMenuStatus.Contains("Play")) {
            InGameManager.manager.MenuStatus = tempMenuStatus;
        } else if (shortcutAnim.GetBool("IsShow")) {
            InGameManager.manager.MenuStatus = "Play-Attack";
        } else if (!shortcutAnim.GetBool("IsShow")) {
            InGameManager.manager.MenuStatus = "Play-Normal";
        }
        // The tower rows are cleared on every close so that the next SetTowerUIInPlayerStatus call
        // starts from an empty parent and rows do not pile up.
        UnsetTowerUIInPlayerStatus();
        playerStatusUIObj.SetActive(false);
    }

    /// <summary>
    /// Maps class and gender to a fixed slot in characterSprite: Swordman uses 0 and 1 and Archer
    /// uses 2 and 3, with Male first. For example, Archer and Female gives characterSprite[3]. Any
    /// other class or gender returns null.
    /// </summary>
    private Sprite PlayerSprite(string _class, string _gender) {
        if (_class == "Swordman") {
            if (_gender == "Male") {
                return characterSprite[0];
            } else if(_gender == "Female") {
                return characterSprite[1];
            }
        } else if (_class == "Archer") {
            if (_gender == "Male") {
                return characterSprite[2];
            } else if (_gender == "Female") {
                return characterSprite[3];
            }
        }
        return null;
    }

    private Sprite PlayerWeaponSprite(string _weaponName) {
        // Shows the weapon Image only for a non-empty name. An empty name matches none of the
        // entries below, so the method returns null and the Image stays hidden.
        if (_weaponName.Length != 0) {
            playerWeapon.enabled = true;
        } else {
            playerWeapon.enabled = false;
        }
        // The weapon lists are chosen by class, and each name's index must match the order of the
        // sprites in weaponSwordmanList. A name that is not listed falls through to null.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
            if (_weaponName == "Iron Sword") return weaponSwordmanList[0];
            else if (_weaponName == "Long Sword") return weaponSwordmanList[1];
            else if (_weaponName == "Claymore") return weaponSwordmanList[2];
            else if (_weaponName == "Broad Sword") return weaponSwordmanList[3];
            else if (_weaponName == "Rapier") return weaponSwordmanList[4];
            else if (_weaponName == "Katana") return weaponSwordmanList[5];
            else if (_weaponName == "Kris") return weaponSwordmanList[6];
            else if (_weaponName == "Crusader Sword") return weaponSwordmanList[7];
            else if (_weaponName == "Adamantite Scimitar") return weaponSwordmanList[8];
            else if (_weaponName == "Endbringer") return weaponSwordmanList[9];
            else if (_weaponName == "Excalibur") return weaponSwordmanList[10];
        } else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer"){
            // Archer weapon names use indexes 0 to 10 in weaponArcherList, in the same way as the
            // swordman list above.
            if (_weaponName == "Training Bow") return weaponArcherList[0];
            else if (_weaponName == "Ashwood") return weaponArcherList[1];
            else if (_weaponName == "Hunting Bow") return weaponArcherList[2];
            else if (_weaponName == "Long Bow") return weaponArcherList[3];
            else if (_weaponName == "Azure Bow") return weaponArcherList[4];
            else if (_weaponName == "WindStalker") return weaponArcherList[5];
            else if (_weaponName == "Valkyrie") return weaponArcherList[6];
            else if (_weaponName == "Skyfire Bow") return weaponArcherList[7];
            else if (_weaponName == "Sagittarius") return weaponArcherList[8];
            else if (_weaponName == "NovaPiercer") return weaponArcherList[9];
            else if (_weaponName == "Night Stripe") return weaponArcherList[10];
        }
        return null;
    }

    /// <summary>
    /// Works like PlayerWeaponSprite, but uses one armorList for every class. The name order here
    /// must match the order of the sprites in armorList.
    /// </summary>
    private Sprite PlayerArmorSprite(string _armorName) {
        if (_armorName.Length != 0) {
            playerArmor.enabled = true;
        } else {
            playerArmor.enabled = false;
        }
        if (_armorName == "Protective Vest") return armorList[0];
        else if (_armorName == "Leather Armor") return armorList[1];
        else if (_armorName == "Brigandine") return armorList[2];
        else if (_armorName == "Cuirass") return armorList[3];
        else if (_armorName == "Chainmail") return armorList[4];
        else if (_armorName == "Scale Armor") return armorList[5];
        else if (_armorName == "Plate Mail") return armorList[6];
        else if (_armorName == "Defender's Armor") return armorList[7];
        else if (_armorName == "Orichalcum Chestplate") return armorList[8];
        else if (_armorName == "Retribution") return armorList[9];
        else if (_armorName == "Victor's Protector") return armorList[10];
        return null;
    }

    /// <summary>
    /// Builds one row per entry in TotalTowerID. TotalTowerType and TotalTowerHealth are read at
    /// the same index, so both lists must be at least as long as TotalTowerID.
    /// </summary>
    private void SetTowerUIInPlayerStatus() {
        CharacterClass    _char  = InGameManager.manager.Player.CharacterInfo;
        for (int x = 0; x < _char.TotalTowerID.Count; x++) {
            GameObject towerUIPlayerStatus = 
                Instantiate(TowerUIPlayerStatus, transform.position, Quaternion.identity);
            // SetParent keeps the world position by default, so the local position, scale and
            // rotation are reset below to place the row inside the list.
            towerUIPlayerStatus.transform.SetParent(parentTowersPlayerStatus);
            Vector3 _towerPos = towerUIPlayerStatus.transform.localPosition;
            _towerPos.x = 0; _towerPos.z = 0;
            // Rows stack downward 150 units apart: row 0 sits at y 0, row 1 at y -150 and row 2 at
            // y -300.
            _towerPos.y = x*(-150);
            towerUIPlayerStatus.transform.localPosition = _towerPos;
            towerUIPlayerStatus.transform.localScale = new Vector3(1, 1, 1);
            towerUIPlayerStatus.transform.localEulerAngles = Vector3.zero;

            TowerPlayerStatusUserInterfaceScript _towerUIPlayerStatus = towerUIPlayerStatus.GetComponent<TowerPlayerStatusUserInterfaceScript>();
            _towerUIPlayerStatus.TowerName.text    = DatabaseManager.manager.GetTowerName(_char.TotalTowerType[x]);
            // Current health comes from the character, while the maximum and all the other stats
            // are looked up in DatabaseManager by tower type.
            _towerUIPlayerStatus.TowerHealth.text  = _char.TotalTowerHealth[x] + " / " + DatabaseManager.manager.GetTowerMaxHealth(_char.TotalTowerType[x]);
            _towerUIPlayerStatus.TowerDamage.text  = DatabaseManager.manager.GetTowerDamage(_char.TotalTowerType[x]).ToString();
            _towerUIPlayerStatus.TowerAttackSpeed.text = DatabaseManager.manager.GetTowerAttackSpeed(_char.TotalTowerType[x]).ToString();
            _towerUIPlayerStatus.TowerType.text    = DatabaseManager.manager.GetTowerType(_char.TotalTowerType[x]);
            _towerUIPlayerStatus.TowerImg.sprite   = DatabaseManager.manager.GetTowerImage(_char.TotalTowerType[x]);
        }
    }

    /// <summary>
    /// Copies the current CharacterInfo into every text, bar and equipment image on the status
    /// screen. It reads the values once, so it must be called again for changes to show.
    /// </summary>
    private void SetPlayerStatusText() {
        CharacterClass _char = InGameManager.manager.Player.CharacterInfo;
        playerNameText.text = _char.PlayerName;
        if (_char.PlayerClass == "Swordman") {
            // The Swordman class is shown as "Swordfighter". A class other than the two handled
            // here leaves the previous label text unchanged.
            playerClassAndLevelText.text = "Swordfighter Level: " + _char.Level;
        } else if(_char.PlayerClass == "Archer"){
            playerClassAndLevelText.text = "Archer Level: " + _char.Level;
        }
        playerCommonHealthText.text   = _char.Health + " / " + _char.MaxHealth;
        // The "P" format multiplies the ratio by 100. For example, 30 of 120 experience gives
        // 0.25, which common cultures show as 25.00 %. These are float divisions, so a zero
        // maximum gives NaN or infinity instead of an exception.
        playerExpText.text            = ((float)_char.Experience/(float)_char.MaxExperience).ToString("P");
        // Image.fillAmount is clamped to the range 0 to 1. For example, 45 of 60 health fills
        // three quarters of the bar.
        playerHealthBar.fillAmount    = (float)_char.Health / (float)_char.MaxHealth;
        playerExperienceBar.fillAmount= (float)_char.Experience / (float)_char.MaxExperience;
        playerCharacterSprite.sprite  = PlayerSprite(_char.PlayerClass, _char.PlayerGender);
        // Besides returning the sprite, the lookup also turns the weapon Image on or off depending
        // on whether the name is empty.
        playerWeapon.sprite           = PlayerWeaponSprite(_char.Weapon);
        playerArmor.sprite            = PlayerArmorSprite(_char.Armor);

        playerWeaponName.text         = _char.Weapon;
        playerArmorName.text          = _char.Armor;

        // Weapon damage is looked up together with the class because the weapon names are split
        // into separate lists for each class.
        playerWeaponStatusText.text   = "DMG + " + DatabaseManager.manager.WeaponDamage(_char.Weapon, _char.PlayerClass);
        playerArmorStatusText.text    = "DEF + " + DatabaseManager.manager.ArmorDefense(_char.Armor);

        playerHealthText.text         = _char.Health + " / " + _char.MaxHealth;
        // Shows the damage range as minimum and maximum, for example "12~18".
        playerDamageText.text         = _char.Damage + "~" +  _char.MaxDamage;
        playerDefenseText.text        = _char.Defense.ToString();
        // The "F" format gives two decimals by default, so an attack speed of 1.5 is shown as
        // "1.50s".
        playerAttackSpeedText.text    = _char.AttackSpeed.ToString("F") + "s";

        playerPointText.text          = _char.Point.ToString();
        playerStrengthText.text       = _char.Strength.ToString();
        playerAgilityText.text        = _char.Agility.ToString();
        
        // The tower count here is read from TotalTowerType, while the rows above are built from
        // the length of TotalTowerID.
        playerTotalTowerText.text     = _char.TotalTowerType.Count.ToString();
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount does not shrink during the loop
    /// and every child is visited.
    /// </summary>
    private void UnsetTowerUIInPlayerStatus() {
        for (int x = 0; x < parentTowersPlayerStatus.childCount; x++) {
            Destroy(parentTowersPlayerStatus.GetChild(x).gameObject);
        }
    }

    private void HideAllStatusAilment() {
        for (int x = 0; x < statusAilmentsUI.Length; x++) {
            statusAilmentsUI[x].SetActive(false);
        }
    }

    private void HideAllBuff() {
        for (int x = 0; x < buffUI.Length; x++) {
            buffUI[x].SetActive(false);
        }
    }

    /// <summary>
    /// Fills the five shortcut slots from the unlocked skills. Slot 0 takes skill 0, slot 1 takes
    /// skill 1, slot 2 takes skill 2 or 3, slot 3 takes skill 4 or 5, and slot 4 takes skill 6, 7
    /// or 8, with the first unlocked one winning. Each choice puts the same sprite on four images
    /// and sets isSkillJoystickActive. Slots with no unlocked skill, and any index above 4, are
    /// left unchanged.
    /// </summary>
    private void SetSkillShortcutUI() {
        for (int x = 0; x < imgSkillShortcut.Length; x++) {
            if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
                switch (x) {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0]) {
                            imgSkillShortcut[0].sprite          = spriteSwordmanSkillList[0];
                            imgAimShortcutSkill[0].sprite       = spriteSwordmanSkillList[0];
                            // Every swordman skill sets isSkillJoystickActive to false.
                            isSkillJoystickActive[0]             = false;
                            imgSkillAimJoystick[0].sprite       = spriteSwordmanSkillList[0];
                            imgSkillAimJoystickBackside[0].sprite= spriteSwordmanSkillList[0];
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1]) {
                            imgSkillShortcut[1].sprite          = spriteSwordmanSkillList[1];
                            isSkillJoystickActive[1]            = false;
                            imgAimShortcutSkill[1].sprite       = spriteSwordmanSkillList[1];
                            imgSkillAimJoystick[1].sprite       = spriteSwordmanSkillList[1];
                            imgSkillAimJoystickBackside[1].sprite= spriteSwordmanSkillList[1];
                        }
                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2]) {
                            imgSkillShortcut[2].sprite          = spriteSwordmanSkillList[2];
                            isSkillJoystickActive[2]            = false;
                            imgAimShortcutSkill[2].sprite       = spriteSwordmanSkillList[2];
                            imgSkillAimJoystick[2].sprite       = spriteSwordmanSkillList[2];
                            imgSkillAimJoystickBackside[2].sprite= spriteSwordmanSkillList[2];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3]) {
                            imgSkillShortcut[2].sprite          = spriteSwordmanSkillList[3];
                            isSkillJoystickActive[2]            = false;
                            imgAimShortcutSkill[2].sprite       = spriteSwordmanSkillList[3];
                            imgSkillAimJoystick[2].sprite       = spriteSwordmanSkillList[3];
                            imgSkillAimJoystickBackside[2].sprite= spriteSwordmanSkillList[3];
                        }
                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4]) {
                            imgSkillShortcut[3].sprite          = spriteSwordmanSkillList[4];
                            isSkillJoystickActive[3]            = false;
                            imgAimShortcutSkill[3].sprite       = spriteSwordmanSkillList[4];
                            imgSkillAimJoystick[3].sprite       = spriteSwordmanSkillList[4];
                            imgSkillAimJoystickBackside[3].sprite= spriteSwordmanSkillList[4];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5]) {
                            imgSkillShortcut[3].sprite          = spriteSwordmanSkillList[5];
                            isSkillJoystickActive[3]            = false;
                            imgAimShortcutSkill[3].sprite       = spriteSwordmanSkillList[5];
                            imgSkillAimJoystick[3].sprite       = spriteSwordmanSkillList[5];
                            imgSkillAimJoystickBackside[3].sprite= spriteSwordmanSkillList[5];
                        }
                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6]) {
                            imgSkillShortcut[4].sprite          = spriteSwordmanSkillList[6];
                            isSkillJoystickActive[4]            = false;
                            imgAimShortcutSkill[4].sprite       = spriteSwordmanSkillList[6];
                            imgSkillAimJoystick[4].sprite       = spriteSwordmanSkillList[6];
                            imgSkillAimJoystickBackside[4].sprite= spriteSwordmanSkillList[6];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7]) {
                            imgSkillShortcut[4].sprite          = spriteSwordmanSkillList[7];
                            isSkillJoystickActive[4]            = false;
                            imgAimShortcutSkill[4].sprite       = spriteSwordmanSkillList[7];
                            imgSkillAimJoystick[4].sprite       = spriteSwordmanSkillList[7];
                            imgSkillAimJoystickBackside[4].sprite= spriteSwordmanSkillList[7];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8]) {
                            imgSkillShortcut[4].sprite          = spriteSwordmanSkillList[8];
                            isSkillJoystickActive[4]            = false;
                            imgAimShortcutSkill[4].sprite       = spriteSwordmanSkillList[8];
                            imgSkillAimJoystick[4].sprite       = spriteSwordmanSkillList[8];
                            imgSkillAimJoystickBackside[4].sprite= spriteSwordmanSkillList[8];
                        }
                        break;
                }
            } else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
                switch (x) {
                    case 0:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0]) {
                            imgSkillShortcut[0].sprite          = spriteArcherSkillList[0];
                            isSkillJoystickActive[0]            = false;
                            imgAimShortcutSkill[0].sprite       = spriteArcherSkillList[0];
                            imgSkillAimJoystick[0].sprite       = spriteArcherSkillList[0];
                            imgSkillAimJoystickBackside[0].sprite= spriteArcherSkillList[0];
                        }
                        break;
                    case 1:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1]) {
                            imgSkillShortcut[1].sprite          = spriteArcherSkillList[1];
                            // Archer skills 1, 2, 3, 5, 6 and 7 set isSkillJoystickActive to true,
                            // while skills 0, 4 and 8 set it to false.
                            isSkillJoystickActive[1]            = true;
                            imgAimShortcutSkill[1].sprite       = spriteArcherSkillList[1];
                            imgSkillAimJoystick[1].sprite       = spriteArcherSkillList[1];
                            imgSkillAimJoystickBackside[1].sprite= spriteArcherSkillList[1];
                        }
                        break;
                    case 2:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2]) {
                            imgSkillShortcut[2].sprite          = spriteArcherSkillList[2];
                            isSkillJoystickActive[2]            = true;
                            imgAimShortcutSkill[2].sprite       = spriteArcherSkillList[2];
                            imgSkillAimJoystick[2].sprite       = spriteArcherSkillList[2];
                            imgSkillAimJoystickBackside[2].sprite= spriteArcherSkillList[2];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3]) {
                            imgSkillShortcut[2].sprite          = spriteArcherSkillList[3];
                            isSkillJoystickActive[2]            = true;
                            imgAimShortcutSkill[2].sprite       = spriteArcherSkillList[3];
                            imgSkillAimJoystick[2].sprite       = spriteArcherSkillList[3];
                            imgSkillAimJoystickBackside[2].sprite= spriteArcherSkillList[3];
                        }
                        break;
                    case 3:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4]) {
                            imgSkillShortcut[3].sprite          = spriteArcherSkillList[4];
                            // Skill 4 sets the flag to false, while skill 5 in the branch below
                            // sets it to true.
                            isSkillJoystickActive[3]            = false;
                            imgAimShortcutSkill[3].sprite       = spriteArcherSkillList[4];
                            imgSkillAimJoystick[3].sprite       = spriteArcherSkillList[4];
                            imgSkillAimJoystickBackside[3].sprite= spriteArcherSkillList[4];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5]) {
                            imgSkillShortcut[3].sprite          = spriteArcherSkillList[5];
                            isSkillJoystickActive[3]            = true;
                            imgAimShortcutSkill[3].sprite       = spriteArcherSkillList[5];
                            imgSkillAimJoystick[3].sprite       = spriteArcherSkillList[5];
                            imgSkillAimJoystickBackside[3].sprite= spriteArcherSkillList[5];
                        }
                        break;
                    case 4:
                        if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6]) {
                            imgSkillShortcut[4].sprite          = spriteArcherSkillList[6];
                            isSkillJoystickActive[4]            = true;
                            imgAimShortcutSkill[4].sprite       = spriteArcherSkillList[6];
                            imgSkillAimJoystick[4].sprite       = spriteArcherSkillList[6];
                            imgSkillAimJoystickBackside[4].sprite= spriteArcherSkillList[6];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7]) {
                            imgSkillShortcut[4].sprite          = spriteArcherSkillList[7];
                            isSkillJoystickActive[4]            = true;
                            imgAimShortcutSkill[4].sprite       = spriteArcherSkillList[7];
                            imgSkillAimJoystick[4].sprite       = spriteArcherSkillList[7];
                            imgSkillAimJoystickBackside[4].sprite= spriteArcherSkillList[7];
                        } else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8]) {
                            imgSkillShortcut[4].sprite          = spriteArcherSkillList[8];
                            imgAimShortcutSkill[4].sprite       = spriteArcherSkillList[8];
                            // Skill 8 sets the flag to false, unlike skills 6 and 7 in the same
                            // slot.
                            isSkillJoystickActive[4]             = false;
                            imgSkillAimJoystick[4].sprite       = spriteArcherSkillList[8];
                            imgSkillAimJoystickBackside[4].sprite= spriteArcherSkillList[8];
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Marks node _index as taken and turns off its Button component. When skill points remain, it
    /// then recomputes which nodes can be chosen next, starting from this node.
    /// </summary>
    private void SetSkillTreeBtnUI(int _index) {
        imgSkillTree[_index].GetComponent<Animator>().SetBool("IsActive", true);
        imgSkillTree[_index].GetComponent<Button>().enabled = false;
        if (InGameManager.manager.Player.CharacterInfo.SkillPoint > 0) {
            SetSkillAvailableBtnUI(_index);
        }
    }

    /// <summary>
    /// First, every unlocked node gets its Button component turned off and its "IsActive" animation
    /// set, and every locked node is made non-interactable. Then, if points remain, only the
    /// children of _index are opened. The loop reads SkillUnlocked at each imgSkillTree index, so
    /// that array must be at least as long as imgSkillTree.
    /// </summary>
    private void SetSkillAvailableBtnUI(int _index) {
        // Start Availability
        isSkillTreeAvailable = true;
        for (int x = 0; x < imgSkillTree.Length; x++) {
            if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[x]) {
                imgSkillTree[x].GetComponent<Button>().enabled = false;
                imgSkillTree[x].GetComponent<Animator>().SetBool("IsActive", true);
            } else {
                imgSkillTree[x].GetComponent<Button>().interactable = false;
            }
        }
        if (InGameManager.manager.Player.CharacterInfo.SkillPoint > 0) {
            // The tree edges are: -1 opens 0, 0 opens 1, 1 opens 2 and 3, 2 opens 4, 3 opens 5, 4
            // opens 6 and 7, and 5 opens 7 and 8. For example, if the last unlocked node is 4,
            // nodes 6 and 7 light up.
            switch (_index) {
                case -1:
                    imgSkillTree[0].GetComponent<Button>().interactable = true;
                    imgSkillTree[0].GetComponent<Animator>().SetBool("IsAvailable", true);
                    break;
                case 0:
                    imgSkillTree[1].GetComponent<Button>().interactable = true;
                    imgSkillTree[1].GetComponent<Animator>().SetBool("IsAvailable", true);
                    break;
                case 1:
                    imgSkillTree[2].GetComponent<Button>().interactable = true;
                    imgSkillTree[2].GetComponent<Animator>().SetBool("IsAvailable", true);
                    imgSkillTree[3].GetComponent<Button>().interactable = true;
                    imgSkillTree[3].GetComponent<Animator>().SetBool("IsAvailable", true);
                    break;
                case 2:
                    imgSkillTree[4].GetComponent<Button>().interactable = true;
                    imgSkillTree[4].GetComponent<Animator>().SetBool("IsAvailable", true);
                    // Choosing 2 closes its sibling 3 again, so only one of the two can be taken.
                    imgSkillTree[3].GetComponent<Button>().interactable = false;
                    imgSkillTree[3].GetComponent<Animator>().SetBool("IsAvailable", false);
                    break;
                case 3:
                    imgSkillTree[5].GetComponent<Button>().interactable = true;
                    imgSkillTree[5].GetComponent<Animator>().SetBool("IsAvailable", true);
                    imgSkillTree[2].GetComponent<Button>().interactable = false;
                    imgSkillTree[2].GetComponent<Animator>().SetBool("IsAvailable", false);
                    break;
                case 4:
                    imgSkillTree[6].GetComponent<Button>().interactable = true;
                    imgSkillTree[6].GetComponent<Animator>().SetBool("IsAvailable", true);
                    imgSkillTree[7].GetComponent<Button>().interactable = true;
                    imgSkillTree[7].GetComponent<Animator>().SetBool("IsAvailable", true);
                    break;
                case 5:
                    imgSkillTree[7].GetComponent<Button>().interactable = true;
                    imgSkillTree[7].GetComponent<Animator>().SetBool("IsAvailable", true);
                    imgSkillTree[8].GetComponent<Button>().interactable = true;
                    imgSkillTree[8].GetComponent<Animator>().SetBool("IsAvailable", true);
                    break;
                // Nodes 6, 7 and 8 are the last tier and open nothing further. Taking one of them
                // closes its neighbours, so only one final node can be chosen.
                case 6:
                    imgSkillTree[7].GetComponent<Button>().interactable = false;
                    imgSkillTree[7].GetComponent<Animator>().SetBool("IsAvailable", false);
                    break;
                case 7:
                    imgSkillTree[6].GetComponent<Button>().interactable = false;
                    imgSkillTree[6].GetComponent<Animator>().SetBool("IsAvailable", false);
                    imgSkillTree[8].GetComponent<Button>().interactable = false;
                    imgSkillTree[8].GetComponent<Animator>().SetBool("IsAvailable", false);
                    break;
                case 8:
                    imgSkillTree[7].GetComponent<Button>().interactable = false;
                    imgSkillTree[7].GetComponent<Animator>().SetBool("IsAvailable", false);
                    break;
            }
        }
    }

    /// <summary>
    /// Takes the highest-index unlocked skill as the point to grow from. For example, unlocked {0,
    /// 1, 3, 5} gives 5, which opens 7 and 8. If no skill is unlocked, lastSkillTreeAvailable keeps
    /// its previous value, and a value of -1 is what opens node 0.
    /// </summary>
    private void SetSkillTreeUIAtPlayerStatus() {
        for (int x = InGameManager.manager.Player.CharacterInfo.SkillUnlocked.Length-1; x >= 0; x--) {
            if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[x]) {
                lastSkillTreeAvailable = x;
                break;
            }
        }
        SetSkillAvailableBtnUI(lastSkillTreeAvailable);
    }

    private void ShowBuildMenu() {
        // The build menu opens only from normal play, and only when the player's current placeable
        // position is tagged "PlaceableTower". Only the "Tower" list is ever requested here.
        if (InGameManager.manager.MenuStatus == "Play-Normal") {
            if (InGameManager.manager.Player.PlayerBuild.PlaceableBuildingPos.tag == "PlaceableTower") {
                StartCoroutine(IeShowBuildMenu("Tower"));
            }
        }
    }

    private void HideBuildMenu(bool _isResumeGame) {
        // Only acts while the status is "Pause", which is the value IeShowBuildMenu sets.
        if (InGameManager.manager.MenuStatus == "Pause") {
            StartCoroutine(IeHideBuildMenu(_isResumeGame));
        }
    }

    private IEnumerator IeShowBuildMenu(string type) {
        InGameManager.manager.MenuStatus = "Pause";
        // Buttons stay disabled for the 0.5 s the open animation takes, so a tap cannot start a
        // second transition.
        isBtnEnable = false;
        // Set Player Status
        tempPlayerStatus = InGameManager.manager.Player.Status;
        InGameManager.manager.Player.Status = "PutTower";
        // Show Default Menu
        buildUIObj.SetActive(true);
        // Set Type list building
        typeListBuilding = type;
        ShowTypeBuildingList(typeListBuilding);

        buildUIObj.GetComponent<Animator>().SetBool("IsShow", true);
        // Clears any "Feedback" trigger still pending from an earlier use, so it does not fire as
        // soon as the menu opens.
        buildUIObj.GetComponent<Animator>().ResetTrigger("Feedback");
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
    }

    private IEnumerator IeHideBuildMenu(bool _isResumeGame) {
        isBtnEnable = false;
        buildUIObj.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        // The building lists are hidden only after the close animation's 0.5 s, so they stay
        // visible while the panel slides out.
        HideTypeBuildingList();
        isBtnEnable = true;

        // When _isResumeGame is false, MenuStatus stays "Pause" and the player status stays
        // "PutTower", and the caller must move on from there.
        if (_isResumeGame) {
            InGameManager.manager.Player.Status = tempPlayerStatus;
            InGameManager.manager.MenuStatus = "Play-Normal";
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        }
    }

    private void HideTypeBuildingList() {
        for (int x = 0; x < TypeBuildingList.Length; x++) {
            TypeBuildingList[x].SetActive(false);
        }
    }

    /// <summary>
    /// Reads the resource names and amounts as parallel arrays and returns false at the first
    /// shortfall. A stock equal to the cost passes, names that are not listed are skipped, and an
    /// empty list returns true. For example, ["Wood","Gold"] with [50,10] and 60 wood but 5 gold
    /// fails at the second entry.
    /// </summary>
    private bool CheckAvailableResource(string[] resourceList, int[] resourceAmount) {
        for(int i = 0; i < resourceList.Length; i++) {
            if (resourceList[i] == "Wood") {
                if(InGameManager.manager.Player.CharacterInfo.Wood < resourceAmount[i]) {
                    return false;
                }
            } else if (resourceList[i] == "Stone") {
                if(InGameManager.manager.Player.CharacterInfo.Stone < resourceAmount[i]) {
                    return false;
                }
            } else if (resourceList[i] == "Metal") {
                if(InGameManager.manager.Player.CharacterInfo.Metal < resourceAmount[i]) {
                    return false;
                }
            } else if (resourceList[i] == "Gold") {
                if(InGameManager.manager.Player.CharacterInfo.Gold < resourceAmount[i]) {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Maps a resource name to a fixed slot in resourceIconList: Wood 0, Stone 1, Metal 2 and Gold
    /// 3. Any other name returns null.
    /// </summary>
    private Sprite SetResourceIcon(string _resourceName) {
        if (_resourceName == "Wood") {
            return resourceIconList[0];
        } else if (_resourceName == "Stone") {
            return resourceIconList[1];
        } else if (_resourceName == "Metal") {
            return resourceIconList[2];
        } else if (_resourceName == "Gold") {
            return resourceIconList[3];
        }
        return null;
    }

    /// <summary>
    /// Fills and opens the building status panel, and sets both the menu status and the player
    /// status so that normal play input is held while the panel is up. IeHideBuildStatusUI undoes
    /// these two values.
    /// </summary>
    private IEnumerator IeShowBuildStatusUI(Sprite _buildIcon, string[] _resourceIcon, int[] _resourceAmount, string _buildName, int _health, int _maxHealth, int _damage, string _repairResourceIcon, int _repairResourceAmount) {
        // Show default UI
        buildStatusUIObj.SetActive(true);
        // Change menu status and player status
        InGameManager.manager.MenuStatus = "Pause";
        InGameManager.manager.Player.Status = "BuildStatus";
        // Disable Button
        isBtnEnable = false;
        // Set Build Icon
        buildingIcon.sprite = _buildIcon;
        // Set Resource Cost
        for (int x = 0; x < resourceIcon.Length; x++) {
            // One cost slot is used per resourceIcon entry, so _resourceIcon and _resourceAmount
            // must be at least that long. A null name hides the slot's parent object, so ["Wood",
            // null, null] shows a single cost.
            if (_resourceIcon[x] != null) {
                resourceIcon[x].transform.parent.gameObject.SetActive(true);
                resourceIcon[x].sprite = SetResourceIcon(_resourceIcon[x]);
                resourceAmountTxt[x].text = _resourceAmount[x].ToString();
            } else {
                resourceIcon[x].transform.parent.gameObject.SetActive(false);
            }
        }
        // Set Building Status
        buildingNameTxt.text = _buildName.ToString();
        buildingHealthTxt.text = _health  + " / " + _maxHealth;
        // For example, 40 of 80 health fills half the bar. A zero maximum gives NaN instead of an
        // exception.
        buildingHealthBar.fillAmount = (float)_health / (float)_maxHealth;
        buildingDamageTxt.text = _damage.ToString();

        // Set repair cost
        repairResourceIcon.sprite = SetResourceIcon(_repairResourceIcon);
        repairResourceText.text = _repairResourceAmount.ToString();
        // Show UI
        buildStatusUIObj.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
    }

    /// <summary>
    /// Unlike the build menu, this sets the player status straight to "Normal" instead of restoring
    /// a saved value. It also always returns to "Play-Normal" and points the camera back at the
    /// player.
    /// </summary>
    private IEnumerator IeHideBuildStatusUI() {
        isBtnEnable = false;
        buildStatusUIObj.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true; 
        InGameManager.manager.MenuStatus = "Play-Normal";
        InGameManager.manager.Player.Status = "Normal";
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
    }
}
