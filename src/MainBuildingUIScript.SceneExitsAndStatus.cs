/*
 * Runs the main-building UI's scene exits, in-scene floor changes, music phase switches and the
 * player status panel. Exits to other areas share one pattern: set Fade to 2 on whiteScreenAnim,
 * wait half a second, then ask MainBuildingManager.manager to move. The two floor changes stay in
 * the scene instead, pausing MenuStatus behind a black-screen fade while the player and camera are
 * moved. The status panel is filled from the player's CharacterInfo and DatabaseManager, using
 * sprite lookups that map fixed class, gender, weapon and armor names to list indices and return
 * null for anything else. The tempMenuStatus field is shared: the floor coroutines save and
 * restore it around their pause, and IeHidePlayerStatus reads it to pick the status to return to.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Shows the next story user interface scene.
    /// </summary>
    public void ShowNextStoryUIScene()
    {
        // Chapter and scene come from the player's saved progress, so the story screen shown
        // follows wherever the character currently is in the story.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
    }

    /// <summary>
    /// Shows the tutorial.
    /// </summary>
    /// <param name="_tutorialType">Tutorial type.</param>
    public void ShowTutorial(int _tutorialType)
    {
        // HideTutorial stores its coroutine in enumTutorial, so a hide that is still running is
        // stopped before the new show begins. The show coroutine itself is not stored here, so a
        // later ShowTutorial does not stop an earlier show.
        if (enumTutorial != null)
        {
            StopCoroutine(enumTutorial);
        }

        StartCoroutine(IeShowTutorial(_tutorialType));
    }

    /// <summary>
    /// Hides the tutorial.
    /// </summary>
    public void HideTutorial()
    {
        // The hide coroutine is kept in enumTutorial so that ShowTutorial can stop it if a new
        // tutorial is requested before the hide finishes.
        enumTutorial = IeHideTutorial();
        StartCoroutine(enumTutorial);
    }

    /// <summary>
    /// Sets the character in HP bar sprite.
    /// </summary>
    /// <returns>The character in HP bar sprite.</returns>
    /// <param name="_className">Class name.</param>
    /// <param name="_genderName">Gender name.</param>
    private Sprite SetCharacterInHPBarSprite(string _className, string _genderName)
    {
        // Maps class and gender to a fixed slot in characterPlayerInHPBarList: Swordman Male 0,
        // Swordman Female 1, Archer Male 2, Archer Female 3. The comparisons are exact and
        // case-sensitive, so any other class or gender, including "archer", falls through to null.
        if (_className == "Swordman")
        {
            if (_genderName == "Male")
            {
                return characterPlayerInHPBarList[0];
            }
            else if (_genderName == "Female")
            {
                return characterPlayerInHPBarList[1];
            }
        }
        else if (_className == "Archer")
        {
            if (_genderName == "Male")
            {
                return characterPlayerInHPBarList[2];
            }
            else if (_genderName == "Female")
            {
                return characterPlayerInHPBarList[3];
            }
        }

        return null;
    }

    /// <summary>
    /// Enters the world game.
    /// </summary>
    /// <returns>The enter world game.</returns>
    private IEnumerator IeEnterWorldGame()
    {
        // Setting Fade to 2 and then waiting half a second gives the white-screen animation time
        // to play before the area changes. The other exit coroutines below follow the same order.
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToGreenland();
    }

    /// <summary>
    /// Same fade-then-move sequence as IeEnterWorldGame, ending with the move to the second
    /// building's shop.
    /// </summary>
    private IEnumerator IeEnterShopMainBuilding2()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToShopMainBuilding2();
    }

    private IEnumerator IeEnterMainBuilding2()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToMainBuilding2();
    }

    private IEnumerator IeEnterMainBuilding1()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToMainBuilding1();
    }

    private IEnumerator IeEnterMainBuilding1Inn()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToMainBuilding1Inn();
    }

    private IEnumerator IeEnterMainBuilding1NadyaRosheHouse()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToMainBuilding1NadyaRosheHouse();
    }

    private IEnumerator IeEnterMainBuilding1AbrahamHouse()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToMainBuilding1AbrahamHouse();
    }

    /// <summary>
    /// Uses the same fade-then-move sequence, but the final call takes the player to the game-over
    /// screen instead of another area.
    /// </summary>
    private IEnumerator IeShowGameOver()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToGameOverScreen();
    }

    private IEnumerator IeEnterSecondFloorNadyaRosheHouse()
    {
        // Buttons are disabled and MenuStatus is forced to "Pause" for the whole transition. The
        // previous status is saved first in tempMenuStatus so it can be put back at the end.
        isBtnEnable = false;
        tempMenuStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "Pause";
        storyBlackScreenAnim.gameObject.SetActive(true);
        // Fade is set to -1 and held for one frame before it becomes 2. This lets the animator see
        // a separate value first, so the change to 2 is picked up as a new transition.
        storyBlackScreenAnim.SetInteger("Fade", -1);
        yield return new WaitForEndOfFrame();
        storyBlackScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        // The player is moved only after the 0.5 s wait, while the screen is covered.
        MainBuildingManager.manager.SetPlayerPosition("SecondFloor-NadyaRosheHouse");
        storyBlackScreenAnim.SetInteger("Fade", 0);
        // The camera keeps its own height (y) and copies only the player's x and z. This
        // re-centres it over the new floor position without changing its vertical offset.
        Vector3 tempPos = MainBuildingManager.manager.CameraManager.transform.position;
        tempPos.x = MainBuildingManager.manager.Player.transform.position.x;
        tempPos.z = MainBuildingManager.manager.Player.transform.position.z;
        MainBuildingManager.manager.CameraManager.transform.position = tempPos;
        // Plays the backward-walk animation on arrival upstairs; the first-floor version plays the
        // forward one instead.
        MainBuildingManager.manager.Player.CharacterAnimation("MoveBackward");
        yield return new WaitForSeconds(0.5f);
        storyBlackScreenAnim.gameObject.SetActive(false);
        isBtnEnable = true;
        // Restores whatever status was saved at the start. If another routine overwrote
        // tempMenuStatus in the meantime, that newer value is restored instead.
        MainBuildingManager.manager.MenuStatus = tempMenuStatus;
    }

    /// <summary>
    /// Mirror of IeEnterSecondFloorNadyaRosheHouse: the same pause, fade and camera steps, with the
    /// first-floor position and the forward-walk animation.
    /// </summary>
    private IEnumerator IeEnterFirstFloorNadyaRosheHouse()
    {
        isBtnEnable = false;
        tempMenuStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "Pause";
        storyBlackScreenAnim.gameObject.SetActive(true);
        storyBlackScreenAnim.SetInteger("Fade", -1);
        yield return new WaitForEndOfFrame();
        storyBlackScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.SetPlayerPosition("FirstFloor-NadyaRosheHouse");

        storyBlackScreenAnim.SetInteger("Fade", 0);
        Vector3 tempPos = MainBuildingManager.manager.CameraManager.transform.position;
        tempPos.x = MainBuildingManager.manager.Player.transform.position.x;
        tempPos.z = MainBuildingManager.manager.Player.transform.position.z;
        MainBuildingManager.manager.CameraManager.transform.position = tempPos;
        MainBuildingManager.manager.Player.CharacterAnimation("MoveForward");
        yield return new WaitForSeconds(0.5f);
        storyBlackScreenAnim.gameObject.SetActive(false);
        isBtnEnable = true;
        MainBuildingManager.manager.MenuStatus = tempMenuStatus;
    }

    /// <summary>
    /// Changes the phase.
    /// </summary>
    /// <param name="_menuStatus">Menu status.</param>
    private void ChangePhase(string _menuStatus)
    {
        // if the wave is activated, play fight mode BGM.
        if (_menuStatus == "Play-Defense")
        {
            // When the defense wave starts, a victory-music coroutine that may still be running
            // from the last "Play-Normal" is stopped so it cannot cut in over the battle track.
            if (enumBGM != null)
            {
                StopCoroutine(enumBGM);
            }
            AudioScript.audio.PlayBattleBGM();
        }

        // When the wave ends, play victory BGM.
        else if (_menuStatus == "Play-Normal")
        {
            // The victory coroutine is stored in enumBGM so a following "Play-Defense" phase can
            // stop it. Any status other than these two leaves the music as it is.
            enumBGM = IeVictoryBGM();
            StartCoroutine(enumBGM);
        }
        
        // MenuStatus is written after the music is handled, whatever value was passed, including
        // statuses that matched neither branch.
        MainBuildingManager.manager.MenuStatus = _menuStatus;
    }

    /// <summary>
    /// Sets the in game UI.
    /// </summary>
    private void SetInGameUI()
    {
        // Resets the in-game overlay: potion UI first, then every ailment and buff icon is hidden.
        // After that, the attack-mode and right-stick sprites are swapped to match the class. A
        // class other than Swordman or Archer keeps whatever sprites were there before.
        SetPotionUI();
        HideAllStatusAliment();
        HideAllBuff();

        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            modeAttackButton.sprite = imgSwordmanModeAttackTypeButton;
            rightstickButtonBackground.sprite = swordmanRightstickButtonBackground;
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            modeAttackButton.sprite = imgArcherModeAttackTypeButton;
            rightstickButtonBackground.sprite = archerRightstickButtonBackground;
        }
    }

    /// <summary>
    /// Sets the player health bar.
    /// </summary>
    private void SetPlayerHealthBar()
    {
        // Eases the bar toward Health / MaxHealth instead of jumping to it, so this must be called
        // every frame for the bar to catch up. Example at 60 fps: fill 1.0, health 50/100 gives a
        // target of 0.5, t ≈ 0.0167 × 10 ≈ 0.167, so the new fill ≈ 1 − 0.167 × 0.5 ≈ 0.917. If a
        // frame takes over 0.1 s, Lerp clamps t to 1 and the bar snaps to the target. The float
        // casts keep the ratio fractional; with integers, 50/100 would be 0.
        healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount, (float)MainBuildingManager.manager.Player.CharacterInfo.Health / (float)MainBuildingManager.manager.Player.CharacterInfo.MaxHealth, Time.deltaTime * 10f);
    }

    public void ShakeHealthBar()
    {
        // Fires the animator's one-shot "Shake" trigger; it does not change the fill amount.
        healthBarAnim.SetTrigger("Shake");
    }

    /// <summary>
    /// Shows the common status.
    /// </summary>
    private void ShowCommonStatus(int _level, float _exp, float maxExp)
    {
        // Updates the eased health bar and rewrites the level and experience line in the same
        // call.
        SetPlayerHealthBar();
        // The "P" format multiplies by 100 and shows two decimals, so exp 30 of max 120 shows as
        // about "25.00%" (spacing depends on culture). The level and percentage are separated by a
        // tab.
        CommonStatusTxt.text = "Lv. " + _level + "\tExp. " + (_exp / maxExp).ToString("P");
    }

    /// <summary>
    /// Shows the player status tutorial.
    /// </summary>
    /// <returns>The show player status tutorial.</returns>
    private IEnumerator IeShowPlayerStatusTutorial()
    {
        // Shows tutorial pages 20 to 23 one after another. Each page after the first waits until
        // the previous one is no longer shown, plus a 0.5 s gap.
        yield return new WaitForSeconds(0.5f);
        ShowTutorial(20);
        // The 0.1 s pause after each ShowTutorial comes before the IsShow polling, so the loop
        // only reads the flag once the show has had time to start.
        yield return new WaitForSeconds(0.1f);
        // Checks once per physics step until the player closes the page (IsShow turns false), then
        // goes on to the next page.
        while (tutorialAnim.GetBool("IsShow"))
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.5f);
        ShowTutorial(21);
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow"))
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.5f);
        ShowTutorial(22);
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow"))
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.5f);
        // The last page is only shown; the coroutine ends without waiting for it to close.
        ShowTutorial(23);
    }

    /// <summary>
    /// Hides the player status.
    /// </summary>
    /// <returns>The hide player status.</returns>
    private IEnumerator IeHidePlayerStatus()
    {
        AudioScript.audio.PlayBtnSound();
        // Starts closing the panel and sets Fade to 0 on the black screen. Pending point changes
        // are cancelled before anything else runs.
        playerStatusUI.SetBool("IsShow", false);
        blackScreenAnim.SetInteger("Fade", 0);

        CancelPoint();

        // The 1 s wait lets the close animation finish. Only after that are the status restored
        // and the panel object deactivated.
        yield return new WaitForSeconds(1f);

        // Any saved status containing "Play" (for example "Play-Defense") is restored as-is.
        // Otherwise the shortcut bar decides: if it is showing, the status becomes "Play-Attack",
        // and if not, "Play-Normal". The last two checks are opposites, so one of the three
        // branches always runs.
        if (tempMenuStatus.Contains("Play"))
        {
            MainBuildingManager.manager.MenuStatus = tempMenuStatus;
        }
        else if (shortcutAnim.GetBool("IsShow"))
        {
            MainBuildingManager.manager.MenuStatus = "Play-Attack";
        }
        else if (!shortcutAnim.GetBool("IsShow"))
        {
            MainBuildingManager.manager.MenuStatus = "Play-Normal";
        }

        // Removes the tower rows built by SetTowerUIInPlayerStatus, so the next time the panel is
        // filled they are not added on top of the old ones.
        UnsetTowerUIInPlayerStatus();

        playerStatusUIObj.SetActive(false);
    }

    /// <summary>
    /// Gets the player sprite.
    /// </summary>
    /// <returns>The sprite.</returns>
    /// <param name="_class">Class.</param>
    /// <param name="_gender">Gender.</param>
    private Sprite PlayerSprite(string _class, string _gender)
    {
        // Same class and gender to index mapping as SetCharacterInHPBarSprite (0 to 3), but
        // reading characterSprite. Any other pair gives null.
        if (_class == "Swordman")
        {
            if (_gender == "Male")
            {
                return characterSprite[0];
            }
            else if (_gender == "Female")
            {
                return characterSprite[1];
            }
        }
        else if (_class == "Archer")
        {
            if (_gender == "Male")
            {
                return characterSprite[2];
            }
            else if (_gender == "Female")
            {
                return characterSprite[3];
            }
        }

        return null;
    }    

    /// <summary>
    /// Sets the player weapon sprite.
    /// </summary>
    /// <returns>The player weapon sprite.</returns>
    /// <param name="_weaponName">Weapon name.</param>
    private Sprite PlayerWeaponSprite(string _weaponName)
    {
        // Side effect: the weapon image is hidden when no weapon name is given. In that case the
        // lookup below also finds no match and returns null.
        if (_weaponName.Length != 0)
        {
            playerWeapon.enabled = true;
        }
        else
        {
            playerWeapon.enabled = false;
        }

        // The lookup is chosen by the player's current class, so only names from that class's list
        // can match. For example, an Archer with "Long Bow" gets weaponArcherList[3], but an
        // Archer with "Long Sword" gets null.
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            if (_weaponName == "Iron Sword")
            {
                return weaponSwordmanList[0];
            }
            else if (_weaponName == "Long Sword")
            {
                return weaponSwordmanList[1];
            }
            else if (_weaponName == "Claymore")
            {
                return weaponSwordmanList[2];
            }
            else if (_weaponName == "Broad Sword")
            {
                return weaponSwordmanList[3];
            }
            else if (_weaponName == "Rapier")
            {
                return weaponSwordmanList[4];
            }
            else if (_weaponName == "Katana")
            {
                return weaponSwordmanList[5];
            }
            else if (_weaponName == "Kris")
            {
                return weaponSwordmanList[6];
            }
            else if (_weaponName == "Crusader Sword")
            {
                return weaponSwordmanList[7];
            }
            else if (_weaponName == "Adamantite Scimitar")
            {
                return weaponSwordmanList[8];
            }
            else if (_weaponName == "Endbringer")
            {
                return weaponSwordmanList[9];
            }
            else if (_weaponName == "Excalibur")
            {
                return weaponSwordmanList[10];
            }
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            if (_weaponName == "Training Bow")
            {
                return weaponArcherList[0];
            }
            else if (_weaponName == "Ashwood")
            {
                return weaponArcherList[1];
            }
            else if (_weaponName == "Hunting Bow")
            {
                return weaponArcherList[2];
            }
            else if (_weaponName == "Long Bow")
            {
                return weaponArcherList[3];
            }
            else if (_weaponName == "Azure Bow")
            {
                return weaponArcherList[4];
            }
            else if (_weaponName == "WindStalker")
            {
                return weaponArcherList[5];
            }
            else if (_weaponName == "Valkyrie")
            {
                return weaponArcherList[6];
            }
            else if (_weaponName == "Skyfire Bow")
            {
                return weaponArcherList[7];
            }
            else if (_weaponName == "Sagittarius")
            {
                return weaponArcherList[8];
            }
            else if (_weaponName == "NovaPiercer")
            {
                return weaponArcherList[9];
            }
            else if (_weaponName == "Night Stripe")
            {
                return weaponArcherList[10];
            }
        }

        return null;
    }

    /// <summary>
    /// Sets the player armor sprite.
    /// </summary>
    /// <returns>The player armor sprite.</returns>
    /// <param name="_armorName">Armor name.</param>
    private Sprite PlayerArmorSprite(string _armorName)
    {
        // Side effect: the armor image is enabled only for a non-empty armor name. Unlike weapons,
        // armor uses one list for every class.
        if (_armorName.Length != 0)
        {
            playerArmor.enabled = true;
        }
        else
        {
            playerArmor.enabled = false;
        }

        // Exact, case-sensitive name match to armorList slots 0 to 10. An unknown name returns
        // null, which clears the image sprite when the caller assigns it.
        if (_armorName == "Protective Vest")
        {
            return armorList[0];
        }
        else if (_armorName == "Leather Armor")
        {
            return armorList[1];
        }
        else if (_armorName == "Brigandine")
        {
            return armorList[2];
        }
        else if (_armorName == "Cuirass")
        {
            return armorList[3];
        }
        else if (_armorName == "Chainmail")
        {
            return armorList[4];
        }
        else if (_armorName == "Scale Armor")
        {
            return armorList[5];
        }
        else if (_armorName == "Plate Mail")
        {
            return armorList[6];
        }
        else if (_armorName == "Defender's Armor")
        {
            return armorList[7];
        }
        else if (_armorName == "Orichalcum Chestplate")
        {
            return armorList[8];
        }
        else if (_armorName == "Retribution")
        {
            return armorList[9];
        }
        else if (_armorName == "Victor's Protector")
        {
            return armorList[10];
        }

        return null;
    }

    /// <summary>
    /// Sets the tower UI in player status.
    /// </summary>
    private void SetTowerUIInPlayerStatus()
    {
        CharacterClass tempClass = MainBuildingManager.manager.Player.CharacterInfo;

        // Builds one row per tower. The loop count comes from TotalTowerID, but TotalTowerType and
        // TotalTowerHealth are read with the same index, so each must have at least as many
        // entries.
        for (int i = 0; i < tempClass.TotalTowerID.Count; i++)
        {
            // The spawn position does not matter here, because the local position is overwritten
            // right after parenting.
            GameObject tempObj = (GameObject)Instantiate(TowerUIPlayerStatus, this.transform.position, Quaternion.identity);
            tempObj.transform.SetParent(parentTowersPlayerStatus);
            Vector3 tempTowerUIPosition = tempObj.transform.localPosition;
            tempTowerUIPosition.x = 0;
            tempTowerUIPosition.z = 0;
            // Rows stack downward 150 units apart: row 0 at y 0, row 1 at −150, row 2 at −300.
            tempTowerUIPosition.y = i * -150;
            tempObj.transform.localPosition = tempTowerUIPosition;
            // SetParent keeps the world transform by default, which can leave the row scaled or
            // rotated relative to the panel. Resetting local scale and rotation here undoes that.
            tempObj.transform.localScale = new Vector3(1f, 1f, 1f);
            tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);

            TowerPlayerStatusUserInterfaceScript tUI = tempObj.GetComponent<TowerPlayerStatusUserInterfaceScript>();

            // Every field except current health is looked up in DatabaseManager by the tower's
            // type. Current health comes from the saved per-tower list and is shown against the
            // type's maximum.
            tUI.TowerName.text = DatabaseManager.manager.GetTowerName(tempClass.TotalTowerType[i]);
            tUI.TowerHealth.text = tempClass.TotalTowerHealth[i] + " / " + DatabaseManager.manager.GetTowerMaxHealth(tempClass.TotalTowerType[i]);
            tUI.TowerDamage.text = DatabaseManager.manager.GetTowerDamage(tempClass.TotalTowerType[i]).ToString();
            tUI.TowerAttackSpeed.text = DatabaseManager.manager.GetTowerAttackSpeed(tempClass.TotalTowerType[i]).ToString();
            tUI.TowerType.text = DatabaseManager.manager.GetTowerType(tempClass.TotalTowerType[i]);
            tUI.TowerImg.sprite = DatabaseManager.manager.GetTowerImage(tempClass.TotalTowerType[i]);
        }
    }

    /// <summary>
    /// Sets the player status text.
    /// </summary>
    private void SetPlayerStatusText()
    {
        CharacterClass tempClass = MainBuildingManager.manager.Player.CharacterInfo;

        // Fills every text and image on the status panel from the current CharacterInfo. Call this
        // after the character data changes so the panel shows the new values.
        playerNameText.text = tempClass.PlayerName;

        // The display label differs from the class key: "Swordman" is shown as "Swordfighter". Any
        // other class leaves the previous label in place.
        if (tempClass.PlayerClass == "Swordman")
        {
            playerClassAndLevelText.text = "Swordfighter Level: " + tempClass.Level;
        }
        else if (tempClass.PlayerClass == "Archer")
        {
            playerClassAndLevelText.text = "Archer Level: " + tempClass.Level;
        }
        playerCommonHealthText.text = tempClass.Health + " / " + tempClass.MaxHealth;
        playerExpText.text = ((float)tempClass.Experience / (float)tempClass.MaxExperience).ToString("P");
        playerHealthBar.fillAmount = (float)tempClass.Health / (float)tempClass.MaxHealth;
        playerExperienceBar.fillAmount = (float)tempClass.Experience / (float)tempClass.MaxExperience;
        // Each sprite lookup below also turns its image on or off, depending on whether a name is
        // set.
        playerCharacterSprite.sprite = PlayerSprite(tempClass.PlayerClass, tempClass.PlayerGender);
        playerWeapon.sprite = PlayerWeaponSprite(tempClass.Weapon);
        playerArmor.sprite = PlayerArmorSprite(tempClass.Armor);

        playerWeaponName.text = tempClass.Weapon;
        playerArmorName.text = tempClass.Armor;
        playerWeaponStatusText.text = "DMG + " + DatabaseManager.manager.WeaponDamage(tempClass.Weapon, tempClass.PlayerClass).ToString();
        playerArmorStatusText.text = "DEF + " + DatabaseManager.manager.ArmorDefense(tempClass.Armor).ToString();

        playerHealthText.text = tempClass.Health + " / " + tempClass.MaxHealth;
        // The damage range adds the weapon bonus to both ends. For example, Damage 10, MaxDamage
        // 15 and a weapon bonus of 5 shows "15~20".
        playerDamageText.text = (tempClass.Damage + DatabaseManager.manager.WeaponDamage(tempClass.Weapon, tempClass.PlayerClass)) + "~" + (tempClass.MaxDamage + DatabaseManager.manager.WeaponDamage(tempClass.Weapon, tempClass.PlayerClass));
        playerDefenseText.text = (tempClass.Defense + DatabaseManager.manager.ArmorDefense(tempClass.Armor)).ToString();
        // "F" uses two decimals by default, so an attack speed of 1.5 shows as "1.50s".
        playerAttackSpeedText.text = tempClass.AttackSpeed.ToString("F") + "s";
        playerPointText.text = tempClass.Point.ToString();
        playerStrengthText.text = tempClass.Strength.ToString();
        playerAgilityText.text = tempClass.Agility.ToString();
        // The tower count is taken from TotalTowerType, while the rows built in
        // SetTowerUIInPlayerStatus are counted from TotalTowerID.
        playerTotalTowerText.text = tempClass.TotalTowerType.Count.ToString();
    }

    /// <summary>
    /// Unsets the tower UI in player status.
    /// </summary>
    private void UnsetTowerUIInPlayerStatus()
    {
        // Destroy takes effect at the end of the frame, so childCount does not change during the
        // loop and every child is visited.
        for (int i = 0; i < parentTowersPlayerStatus.childCount; i++)
        {
            Destroy(parentTowersPlayerStatus.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Hides the all status aliment.
    /// </summary>
    private void HideAllStatusAliment()
    {
        // Deactivates every ailment icon in the array; an empty array does nothing.
        for (int i = 0; i < statusAilmentsUI.Length; i++)
        {
            statusAilmentsUI[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides the all buff.
    /// </summary>
    private void HideAllBuff()
    {
        for (int i = 0; i < buffUI.Length; i++)
        {
            buffUI[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the skill shortcut user interface image.
    /// </summary>
    private void SetSkillShortcutUI()
    {
        // Fills shortcut slots 0 to 4 from the unlocked skills. Slot 0 takes skill 0 and slot 1
        // takes skill 1. Slot 2 takes skill 2, or else 3. Slot 3 takes 4, or else 5. Slot 4 takes
        // 6, else 7, else 8. The first unlocked skill in each group wins, and a slot with nothing
        // unlocked keeps its previous sprite and flag.
        for (int i = 0; i < imgSkillShortcut.Length; i++)
        {
            // Each slot writes the same skill sprite to four images: the shortcut, the aim
            // shortcut, the aim joystick and its back side. It also sets isSkillJoystickActive for
            // that slot. For Swordman the flag is always false.
            if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
            {
                switch (i)
                {
                    case 0:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            imgSkillShortcut[0].sprite = spriteSwordmanSkillList[0];
                            imgAimShortcutSkill[0].sprite = spriteSwordmanSkillList[0];
                            isSkillJoystickActive[0] = false;
                            imgSkillAimJoystick[0].sprite = spriteSwordmanSkillList[0];
                            imgSkillAimJoystickBackside[0].sprite = spriteSwordmanSkillList[0];
                        }
                        break;
                    case 1:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            imgSkillShortcut[1].sprite = spriteSwordmanSkillList[1];
                            isSkillJoystickActive[1] = false;
                            imgAimShortcutSkill[1].sprite = spriteSwordmanSkillList[1];
                            imgSkillAimJoystick[1].sprite = spriteSwordmanSkillList[1];
                            imgSkillAimJoystickBackside[1].sprite = spriteSwordmanSkillList[1];
                        }
                        break;
                    case 2:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            imgSkillShortcut[2].sprite = spriteSwordmanSkillList[2];
                            isSkillJoystickActive[2] = false;
                            imgAimShortcutSkill[2].sprite = spriteSwordmanSkillList[2];
                            imgSkillAimJoystick[2].sprite = spriteSwordmanSkillList[2];
                            imgSkillAimJoystickBackside[2].sprite = spriteSwordmanSkillList[2];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            imgSkillShortcut[2].sprite = spriteSwordmanSkillList[3];
                            isSkillJoystickActive[2] = false;
                            imgAimShortcutSkill[2].sprite = spriteSwordmanSkillList[3];
                            imgSkillAimJoystick[2].sprite = spriteSwordmanSkillList[3];
                            imgSkillAimJoystickBackside[2].sprite = spriteSwordmanSkillList[3];
                        }
                        break;
                    case 3:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            imgSkillShortcut[3].sprite = spriteSwordmanSkillList[4];
                            isSkillJoystickActive[3] = false;
                            imgAimShortcutSkill[3].sprite = spriteSwordmanSkillList[4];
                            imgSkillAimJoystick[3].sprite = spriteSwordmanSkillList[4];
                            imgSkillAimJoystickBackside[3].sprite = spriteSwordmanSkillList[4];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            imgSkillShortcut[3].sprite = spriteSwordmanSkillList[5];
                            isSkillJoystickActive[3] = false;
                            imgAimShortcutSkill[3].sprite = spriteSwordmanSkillList[5];
                            imgSkillAimJoystick[3].sprite = spriteSwordmanSkillList[5];
                            imgSkillAimJoystickBackside[3].sprite = spriteSwordmanSkillList[5];
                        }
                        break;
                    case 4:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            imgSkillShortcut[4].sprite = spriteSwordmanSkillList[6];
                            isSkillJoystickActive[4] = false;
                            imgAimShortcutSkill[4].sprite = spriteSwordmanSkillList[6];
                            imgSkillAimJoystick[4].sprite = spriteSwordmanSkillList[6];
                            imgSkillAimJoystickBackside[4].sprite = spriteSwordmanSkillList[6];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            imgSkillShortcut[4].sprite = spriteSwordmanSkillList[7];
                            isSkillJoystickActive[4] = false;
                            imgAimShortcutSkill[4].sprite = spriteSwordmanSkillList[7];
                            imgSkillAimJoystick[4].sprite = spriteSwordmanSkillList[7];
                            imgSkillAimJoystickBackside[4].sprite = spriteSwordmanSkillList[7];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            imgSkillShortcut[4].sprite = spriteSwordmanSkillList[8];
                            isSkillJoystickActive[4] = false;
                            imgAimShortcutSkill[4].sprite = spriteSwordmanSkillList[8];
                            imgSkillAimJoystick[4].sprite = spriteSwordmanSkillList[8];
                            imgSkillAimJoystickBackside[4].sprite = spriteSwordmanSkillList[8];
                        }
                        break;
                }
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
            {
                switch (i)
                {
                    case 0:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[0])
                        {
                            imgSkillShortcut[0].sprite = spriteArcherSkillList[0];
                            isSkillJoystickActive[0] = false;
                            imgAimShortcutSkill[0].sprite = spriteArcherSkillList[0];
                            imgSkillAimJoystick[0].sprite = spriteArcherSkillList[0];
                            imgSkillAimJoystickBackside[0].sprite = spriteArcherSkillList[0];
                        }
                        break;
                    case 1:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[1])
                        {
                            imgSkillShortcut[1].sprite = spriteArcherSkillList[1];
                            // For Archer, the joystick flag is set per skill, not per slot. Skills
                            // 1, 2, 3, 5, 6 and 7 set it true; skills 0, 4 and 8 set it false.
                            isSkillJoystickActive[1] = true;
                            imgAimShortcutSkill[1].sprite = spriteArcherSkillList[1];
                            imgSkillAimJoystick[1].sprite = spriteArcherSkillList[1];
                            imgSkillAimJoystickBackside[1].sprite = spriteArcherSkillList[1];
                        }
                        break;
                    case 2:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[2])
                        {
                            imgSkillShortcut[2].sprite = spriteArcherSkillList[2];
                            isSkillJoystickActive[2] = true;
                            imgAimShortcutSkill[2].sprite = spriteArcherSkillList[2];
                            imgSkillAimJoystick[2].sprite = spriteArcherSkillList[2];
                            imgSkillAimJoystickBackside[2].sprite = spriteArcherSkillList[2];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[3])
                        {
                            imgSkillShortcut[2].sprite = spriteArcherSkillList[3];
                            isSkillJoystickActive[2] = true;
                            imgAimShortcutSkill[2].sprite = spriteArcherSkillList[3];
                            imgSkillAimJoystick[2].sprite = spriteArcherSkillList[3];
                            imgSkillAimJoystickBackside[2].sprite = spriteArcherSkillList[3];
                        }
                        break;
                    case 3:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[4])
                        {
                            imgSkillShortcut[3].sprite = spriteArcherSkillList[4];
                            isSkillJoystickActive[3] = false;
                            imgAimShortcutSkill[3].sprite = spriteArcherSkillList[4];
                            imgSkillAimJoystick[3].sprite = spriteArcherSkillList[4];
                            imgSkillAimJoystickBackside[3].sprite = spriteArcherSkillList[4];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[5])
                        {
                            imgSkillShortcut[3].sprite = spriteArcherSkillList[5];
                            isSkillJoystickActive[3] = true;
                            imgAimShortcutSkill[3].sprite = spriteArcherSkillList[5];
                            imgSkillAimJoystick[3].sprite = spriteArcherSkillList[5];
                            imgSkillAimJoystickBackside[3].sprite = spriteArcherSkillList[5];
                        }
                        break;
                    case 4:
                        if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[6])
                        {
                            imgSkillShortcut[4].sprite = spriteArcherSkillList[6];
                            isSkillJoystickActive[4] = true;
                            imgAimShortcutSkill[4].sprite = spriteArcherSkillList[6];
                            imgSkillAimJoystick[4].sprite = spriteArcherSkillList[6];
                            imgSkillAimJoystickBackside[4].sprite = spriteArcherSkillList[6];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[7])
                        {
                            imgSkillShortcut[4].sprite = spriteArcherSkillList[7];
                            isSkillJoystickActive[4] = true;
                            imgAimShortcutSkill[4].sprite = spriteArcherSkillList[7];
                            imgSkillAimJoystick[4].sprite = spriteArcherSkillList[7];
                            imgSkillAimJoystickBackside[4].sprite = spriteArcherSkillList[7];
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[8])
                        {
                            imgSkillShortcut[4].sprite = spriteArcherSkillList[8];
                            imgAimShortcutSkill[4].sprite = spriteArcherSkillList[8];
                            isSkillJoystickActive[4] = false;
                            imgSkillAimJoystick[4].sprite = spriteArcherSkillList[8];
                            imgSkillAimJoystickBackside[4].sprite = spriteArcherSkillList[8];
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the skill tree button user interface.
    /// </summary>
    /// <param name="_index">Index.</param>
    private void SetSkillTreeBtnUI(int _index)
    {
        // Marks the tree entry as active and disables its button so it cannot be pressed again.
        // SetSkillAvailableBtnUI runs only while the player still has at least one skill point.
        imgSkillTree[_index].GetComponent<Animator>().SetBool("IsActive", true);
        imgSkillTree[_index].GetComponent<Button>().enabled = false;
        if (MainBuildingManager.manager.Player.CharacterInfo.SkillPoint > 0)
        {
            SetSkillAvailableBtnUI(_index);
        }
    }
}
