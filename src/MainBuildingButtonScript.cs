using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button handlers for MainBuilding scenes
/// </summary>
[RequireComponent(typeof(MainBuildingUIScript))]
public class MainBuildingButtonScript : MonoBehaviour
{
    /// <summary>
    /// Resolved in Start, so calls that arrive before Start meet a null reference.
    /// </summary>
    private MainBuildingUIScript uiManager;
    private string interactButtonKind;
    private string interactButtonType;

    /// <summary>
    /// Write-only, so another script can set the dialog kind without going through
    /// ShowInteractArea.
    /// </summary>
    public string InteractButtonKind { set { interactButtonKind = value; } }

    // Use this for initialization
    void Start()
    {
        // RequireComponent makes sure this component exists on the same GameObject.
        uiManager = GetComponent<MainBuildingUIScript>();
    }

    public void Update()
    {
        // Escape opens the exit menu in any menu state; only IsBtnEnable gates it, unlike the
        // buttons below, which also check MenuStatus.
        if (Input.GetKeyDown(KeyCode.Escape) && uiManager.IsBtnEnable)
        {
            uiManager.ShowExitMenu();
        }
        // A left mouse release anywhere while any "Pause" state is active advances an open dialog
        // first; the tutorial is hidden only when no dialog is showing.
        if (Input.GetMouseButtonUp(0) && MainBuildingManager.manager.MenuStatus.Contains("Pause") && uiManager.IsBtnEnable)
        {
            if (uiManager.DialogUIAnim.GetBool("IsShow"))
            {
                // interactButtonKind is the kind stored by ShowInteractArea, or by the
                // InteractButtonKind setter, and is null after HideInteractArea, so no branch runs
                // then.
                if(interactButtonKind == "Sign")
                {
                    uiManager.ClickSignUI();
                }
                else if(interactButtonKind == "Story")
                {
                    uiManager.ClickStoryUI();
                }
            }
            else if (uiManager.TutorialAnim.GetBool("IsShow"))
            {
                uiManager.HideTutorial();
            }
        }
    }

    /// <summary>
    /// MainController: Called to check if potion player usable
    /// </summary>
    /// <param name="_name">Name of the potion</param>
    public void ClickPotionBtn(string _name)
    {
        // Contains("Play") accepts both "Play-Normal" and "Play-Attack", and any other status that
        // holds "Play".
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.UsePotion(_name);
        }
    }

    /// <summary>
    /// MainController: Called to when player want to pausing the game
    /// </summary>
    public void ClickPauseBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            uiManager.PauseInGame();
        }
    }

    /// <summary>
    /// MainController: Called when player want to open status UI
    /// </summary>
    public void ClickCharacterStatus()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.ShowPlayerStatusUI();
        }
    }

    /// <summary>
    /// MainController: Called when player want to change mode player between "Normal" and "Attack" mode
    /// </summary>
    public void ClickPlayerModeBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            // Exact matches are used here, so a status that only contains "Play" does not toggle
            // the mode.
            if (MainBuildingManager.manager.MenuStatus == "Play-Normal"
                || MainBuildingManager.manager.MenuStatus == "Play-Attack")
            {
                uiManager.ChangeMode();
            }
        }
    }

    /// <summary>
    /// MainController: Called to show or hide minimap at top corner
    /// </summary>
    public void ClickMinimapBtn()
    {
        // && binds tighter than ||, so the toggle runs in any "Play" state, or in a "Pause" state
        // only while the minimap is showing; during pause it can hide the minimap but never show
        // it.
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play") 
            || uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Pause") && uiManager.IsShowMinimap)
        {
            uiManager.ShowHideMinimap();
        }
    }

    /// <summary>
    /// MainController: Called to show resource type text in "Zero" mode
    /// </summary>
    public void ClickResourceType()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.ShowResourceText();
        }
    }

    /// <summary>
    /// MainController: Called to make player attack
    /// </summary>
    public void ClickAttack()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.PlayerAttack();
        }
    }

    /// <summary>
    /// MainController: Called when player down attack button for Attack Joystick
    /// </summary>
    public void PointerDownAttack()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.ShowAttackArrow();
        }
    }

    /// <summary>
    /// MainController: Called when player entered interact area
    /// </summary>
    /// <param name="_kind"></param>
    /// <param name="_type"></param>
    public void ShowInteractArea(string _kind, string _type)
    {
        // Kind and type are stored until HideInteractArea clears them, so ClickInteractButton acts
        // on the last area entered.
        interactButtonKind = _kind;
        interactButtonType = _type;
        // Shown without checking IsBtnEnable or MenuStatus, so entering an area always shows the
        // button.
        uiManager.ShowInteractButton();
    }

    /// <summary>
    /// MainController: Called when player leaved interact area
    /// </summary>
    public void HideInteractArea()
    {
        interactButtonKind = null;
        interactButtonType = null;
        uiManager.HideInteractButton();
    }

    /// <summary>
    /// MainController: Called when player want to used skill by shortcut
    /// </summary>
    /// <param name="_number"></param>
    public void ClickSkillShortcut(int _number)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.SkillShortcut(_number);
        }
    }

    /// <summary>
    /// MainController: Called to take action in interaction
    /// </summary>
    public void ClickInteractButton()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            // Only "Sign" has an action; any other kind, or null, makes the click do nothing.
            switch (interactButtonKind)
            {
                case "Sign":
                    // ClickAtSign checks the same conditions again before showing the sign.
                    ClickAtSign(interactButtonType);
                    break;
            }
        }
    }

    /// <summary>
    /// MainController: Called to show skill description
    /// </summary>
    /// <param name="_number"></param>
    public void PointerDownSkillShortcut(int _number)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.ShowSkillJoystick(_number);
        }
    }

    /// <summary>
    /// MainController: Called to resume game after game paused
    /// </summary>
    public void ClickResumeBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Pause"))
        {
            uiManager.ResumeInGame();
        }
    }

    /// <summary>
    /// MainController: Called to hide player status
    /// </summary>
    public void ClickHidePlayerStatus()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Pause"))
        {
            uiManager.HidePlayerStatusUI();
        }
    }

    /// <summary>
    /// MainController: Called to add strength point into character status
    /// </summary>
    public void ClickAddStrengthPointBtn()
    {
        // The stat point buttons check only IsBtnEnable, not MenuStatus.
        if (uiManager.IsBtnEnable)
        {
            uiManager.AddPointToStrength();
        }
    }

    /// <summary>
    /// MainController: Called to add agility point into character status
    /// </summary>
    public void ClickAddAgilityPointBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            uiManager.AddPointToAgility();
        }
    }

    /// <summary>
    /// MainController: Called to apply point into character status
    /// </summary>
    public void ClickApplyPointBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            uiManager.ApplyPoint();
        }
    }

    /// <summary>
    /// MainController: Called to cancel point into character status
    /// </summary>
    public void ClickCancelPointBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            uiManager.CancelPoint();
        }
    }

    /// <summary>
    /// MainController: Called when player click rightside button in pause screen (Skill, Status, Setting)
    /// </summary>
    /// <param name="_name"></param>
    public void ClickRightsideBtn(string _name)
    {
        // An exact "Pause" match is needed, so these pause screen buttons do nothing in longer
        // statuses that contain "Pause".
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Pause")
        {
            uiManager.ClickRightsideBtn(_name);
        }
    }

    /// <summary>
    /// MainController: To unlock skill by skill tree
    /// </summary>
    /// <param name="_index"></param>
    public void ClickSkillTreeBtn(int _index)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Pause")
        {
            uiManager.UnlockSkill(_index);
        }
    }

    /// <summary>
    /// MainController: Called to close shop
    /// </summary>
    public void ClickCloseShop()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.CloseShop();
        }
    }

    /// <summary>
    /// MainController: Called to open items from shop
    /// </summary>
    public void ClickOpenItemsList()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.ShowBuyItems();
        }
    }

    /// <summary>
    /// MainController: Called to close items from shop
    /// </summary>
    public void ClickCloseItemsList()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.HideBuyItems();
        }
    }

    /// <summary>
    /// MainController: To buy item from shop
    /// </summary>
    public void ClickBuyItem()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.BuyItem();
        }
    }

    /// <summary>
    /// MainController: To cancel buy item from shop
    /// </summary>
    public void ClickCancelBuyItem()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.CancelBuyItem();
        }
    }

    /// <summary>
    /// MainController: To open weapon shop
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickWeaponShop(Vector3 _pos)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenShop("Weapon", _pos);
        }
    }

    /// <summary>
    /// MainController: To choose weapon in weapon shop
    /// </summary>
    /// <param name="_list"></param>
    public void ClickChooseWeapon(int _list)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            // The player's class is passed so that ChooseWeapon can pick from the list for that
            // class.
            uiManager.ChooseWeapon(MainBuildingManager.manager.Player.CharacterInfo.PlayerClass, _list);
        }
    }

    /// <summary>
    /// MainController: To open armor shop
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickArmorShop(Vector3 _pos)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenShop("Armor", _pos);
        }
    }

    /// <summary>
    /// MainController: To choose armor in armor shop
    /// </summary>
    /// <param name="_list"></param>
    public void ClickChooseArmor(int _list)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.ChooseArmor(MainBuildingManager.manager.Player.CharacterInfo.PlayerClass, _list);
        }
    }

    /// <summary>
    /// MainController: To open potion shop
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickPotionShop(Vector3 _pos)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenShop("Potion", _pos);
        }
    }

    /// <summary>
    /// MainController: Called to buy potion in shop
    /// </summary>
    /// <param name="_list"></param>
    public void ClickBuyPotion(int _list)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.BuyPotion(_list);
        }
    }

    /// <summary>
    /// MainController: To open resource shop
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickResourceShop(Vector3 _pos)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenShop("Resource", _pos);
        }
    }

    /// <summary>
    /// MainController: Called to buy resource in shop
    /// </summary>
    /// <param name="_list"></param>
    public void ClickBuyResource(int _list)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.BuyResource(_list);
        }
    }

    /// <summary>
    /// MainController: Called to change resource player want to buy in shop
    /// </summary>
    /// <param name="_list"></param>
    public void SliderResourceShopList(int _list)
    {
        // _list is passed on as is; any range checks are left to ChangeResourceShopSlider.
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Shop")
        {
            uiManager.ChangeResourceShopSlider(_list);
        }
    }

    /// <summary>
    /// MainController: Called to show save game UI
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickOpenSaveGame(Vector3 _pos, Animator _castleGate)
    {
        // Opened only from a "Play" state; the buttons below expect the UI to have set "SaveGame"
        // or "SaveGame-Confirmation".
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenSaveGame(_pos, _castleGate);
        }
    }

    /// <summary>
    /// MainController: Called to close save game UI
    /// </summary>
    public void ClickCloseSaveGame()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame")
        {
            uiManager.CloseSaveGame();
        }
    }

    /// <summary>
    /// MainController: Called to show slots in save game UI
    /// </summary>
    public void ClickShowSlotSaveGameBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame")
        {
            uiManager.ShowSlotSaveGame();
        }
    }

    /// <summary>
    /// MainController: Called to hide slots in save game UI
    /// </summary>
    public void ClickBackSlotSaveGameBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame")
        {
            uiManager.HideSlotSaveGame();
        }
    }

    /// <summary>
    /// MainController: Called when player click one slot in save game UI
    /// </summary>
    /// <param name="_slot"></param>
    public void ClickSlotSaveGameBtn(int _slot)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame")
        {
            uiManager.ChooseSlotSaveGame(_slot);
        }
    }

    /// <summary>
    /// Maincontroller: Called when player click button confirm to save game
    /// </summary>
    public void ClickConfirmSaveGameBtn()
    {
        // The confirm, overwrite and cancel buttons act only once the status is exactly
        // "SaveGame-Confirmation", so they do nothing in the slot list state "SaveGame".
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame-Confirmation")
        {
            uiManager.ConfirmSaveGame();
        }
    }

    /// <summary>
    /// Maincontroller: Called when player click button overwrite to save game
    /// </summary>
    public void ClickOverwriteSaveGameBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame-Confirmation")
        {
            uiManager.OverwriteSaveGame();
        }
    }

    /// <summary>
    /// Maincontroller: Called when player click button cancel to save game
    /// </summary>
    public void ClickCancelSaveGameBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "SaveGame-Confirmation")
        {
            uiManager.CancelSaveGame();
        }
    }

    /// <summary>
    /// Maincontroller: Called when player click button interact in innGame
    /// </summary>
    /// <param name="_pos"></param>
    public void ClickOpenInn(Vector3 _pos)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.OpenInnGame(_pos);
        }
    }

    /// <summary>
    /// Maincontroller: Called when player click button close in InnGame
    /// </summary>
    public void ClickCloseInnGame()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "InnGame")
        {
            uiManager.CloseInnGame();
        }
    }

    /// <summary>
    /// Maincontroller: To make player rest in InnGame
    /// </summary>
    public void ClickRestGameBtn()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "InnGame")
        {
            uiManager.RestInInnGame();
        }
    }

    /// <summary>
    /// Maincontroller: For Pause UI when player want quit from game, change scene to Main Menu
    /// </summary>
    public void ClickYesExitButton()
    {
        // Only in "ExitMenu", the state that Escape leads to by way of ShowExitMenu.
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "ExitMenu")
        {
            uiManager.BackToMainMenu();
        }
    }

    /// <summary>
    /// Maincontroller: For Pause UI when player want to not to quit
    /// </summary>
    public void ClickNoExitButton()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "ExitMenu")
        {
            uiManager.HideExitMenu();
        }
    }

    /// <summary>
    /// Maincontroller: Called to show sign dialog when player interact with a sign
    /// </summary>
    /// <param name="_type"></param>
    public void ClickAtSign(string _type)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            uiManager.ShowSign(_type);
        }
    }

    /// <summary>
    /// Maincontroller: Called when player interact with a story point
    /// </summary>
    public void ClickAtStory()
    {
        if (uiManager.IsBtnEnable)
        {
        }
    }

    /// <summary>
    /// Maincontroller: Called to show information detail at pausescreen by click icon player or enemy 
    /// </summary>
    /// <param name="_index"></param>
    public void ClickIconInformation(int _index)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Pause")
        {
            uiManager.ShowIconInformation(_index);
        }
    }

    /// <summary>
    /// Maincontroller: Open or close help UI at pause screen
    /// </summary>
    public void ClickHelpButton()
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Pause")
        {
            uiManager.ShowOrHideHelpUI();
        }
    }

    /// <summary>
    /// Maincontroller: To show help content detail at pause screen
    /// </summary>
    /// <param name="_index"></param>
    public void ClickHelpContentButton(int _index)
    {
        if (uiManager.IsBtnEnable && MainBuildingManager.manager.MenuStatus == "Pause")
        {
            uiManager.ShowHelpContentDetail(_index);
        }
    }
    
}
