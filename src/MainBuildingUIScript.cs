/*
 * Drives the HUD and menus of a building scene through the shared game state in
 * MainBuildingManager.manager. Start hides the panels and sets the right stick by player class,
 * then builds the HP bar, skill, shortcut and story UI. FixedUpdate then refreshes status,
 * resources, skill and attack timers, the skill tree and the minimap icon. The public entry points
 * check the manager's MenuStatus string before acting: scene moves run a coroutine only when it
 * contains "Play" and the manager allows moving scenes. Pause and the status panel save MenuStatus
 * before setting it to "Pause", and isBtnEnable stays false until setup is done.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public partial class MainBuildingUIScript : MonoBehaviour
{

    [SerializeField] Canvas thisCanvas;
    /// <summary>
    /// Read and write access to buttonScript; Start overwrites whatever the inspector assigned with
    /// the MainBuildingButtonScript found on this same GameObject.
    /// </summary>
    public MainBuildingButtonScript ButtonScript { get { return buttonScript; } set { buttonScript = value; } }
    [SerializeField] MainBuildingButtonScript buttonScript;
    [SerializeField] GameObject pauseUIObj;
    [SerializeField] GameObject playerStatusUIObj;
    [SerializeField] GameObject dialogUIObj;
    [SerializeField] GameObject minimapUIObj;
    [SerializeField] GameObject tutorialUIObj;
    [SerializeField] Animator whiteScreenAnim;
    [SerializeField] Animator blackScreenAnim;
    [SerializeField] Animator cameraEffectAnim;
    /// <summary>
    /// MenuStatus saved by PauseInGame and written back by ResumeInGame, so the game returns to the
    /// exact state it was paused from.
    /// </summary>
    string tempStatus;
    /// <summary>
    /// MenuStatus saved by ShowPlayerStatusUI just before it switches the status to "Pause" for the
    /// status panel.
    /// </summary>
    string tempMenuStatus;
    /// <summary>
    /// False while Start is setting up and for half a second after, then true; outside code reads
    /// it through IsBtnEnable to tell whether buttons should respond yet.
    /// </summary>
    bool isBtnEnable;
    public bool IsBtnEnable { get { return isBtnEnable; } }


    //UI IN GAME//
    [SerializeField] Sprite[] characterPlayerInHPBarList;
    [SerializeField] GameObject[] statusAilmentsUI;
    [SerializeField] Image[] imgSkillShortcut;
    [SerializeField] Image[] imgSkillAimJoystick;
    [SerializeField] Image[] imgSkillAimJoystickBackside;
    [SerializeField] Sprite[] spriteSwordmanSkillList;
    [SerializeField] Sprite[] spriteArcherSkillList;
    [SerializeField] GameObject[] buffUI;

    //HP bar & character sprite in game scene//
    [SerializeField] Text CommonStatusTxt;
    [SerializeField] Image characterPlayerInHPBar;
    [SerializeField] Image healthBar;
    [SerializeField] Animator healthBarAnim;


    //Weapon switch//
    [SerializeField] Image[] imgAttackImageIcon;
    [SerializeField] Sprite swordmanAttackIcon;
    [SerializeField] Sprite archerAttackIcon;


    //Common player status UI//
    [SerializeField] Animator playerStatusUI;
    [SerializeField] Text playerNameText;
    [SerializeField] Text playerClassAndLevelText;
    [SerializeField] Text playerCommonHealthText;
    [SerializeField] Text playerExpText;
    [SerializeField] Text playerWeaponName;
    [SerializeField] Text playerWeaponStatusText;
    [SerializeField] Text playerArmorName;
    [SerializeField] Text playerArmorStatusText;
    [SerializeField] Text playerHealthText;
    [SerializeField] Text playerDamageText;
    [SerializeField] Text playerDefenseText;
    [SerializeField] Text playerAttackSpeedText;
    [SerializeField] Text playerPointText;
    [SerializeField] Text playerStrengthText;
    [SerializeField] Text playerAgilityText;
    [SerializeField] Text playerTotalTowerText;
    [SerializeField] Image playerHealthBar;
    [SerializeField] Image playerExperienceBar;
    [SerializeField] Sprite[] characterSprite;
    [SerializeField] Image playerCharacterSprite;
    [SerializeField] Sprite[] weaponSwordmanList;
    [SerializeField] Sprite[] weaponArcherList;
    [SerializeField] Sprite[] armorList;
    [SerializeField] Image playerWeapon;
    [SerializeField] Image playerArmor;
    /// <summary>
    /// Counts strength points spent through AddPointToStrength; each successful click adds one here
    /// as well as to the character's Strength.
    /// </summary>
    int tempStrPoint;
    int tempAgiPoint;

    //Tower UI//
    [SerializeField] Transform parentTowersPlayerStatus;
    [SerializeField] GameObject TowerUIPlayerStatus;
    [SerializeField] Text healthPotionTxt;


    //Skill UI//
    [SerializeField] GameObject characterTowersUI;
    [SerializeField] GameObject playerSkillTreeUI;
    [SerializeField] Image imgSkillUIBtn;
    [SerializeField] Image imgTowerUIBtn;
    [SerializeField] Text txtSkillUIBtn;
    [SerializeField] Text txtTowerUIBtn;
    [SerializeField] Sprite[] listImageRightsideUIBtn;
    int lastSkillTreeAvailable = -1;

	[SerializeField] Image[] imgSkillTree;

    [SerializeField] Text txtSkillTreeAvailablePoint;
    [SerializeField] GameObject objSignSkillAvailableText;


    //Resource UI//
    [SerializeField] Text woodTxt;
    [SerializeField] Text stoneTxt;
    [SerializeField] Text metalTxt;
    [SerializeField] Text goldTxt;
    [SerializeField] Image woodAmount;
    [SerializeField] Image stoneAmount;
    [SerializeField] Image metalAmount;
    [SerializeField] Image goldAmount;
    [SerializeField] Animator woodTxtAnim;
    [SerializeField] Animator stoneTxtAnim;
    [SerializeField] Animator metalTxtAnim;
    [SerializeField] Animator goldTxtAnim;
    IEnumerator woodTxtEnum;
    IEnumerator stoneTxtEnum;
    IEnumerator metalTxtEnum;
    IEnumerator goldTxtEnum;

    //Effect for player when bleeding or poison status//
    IEnumerator enumBGM;
    [SerializeField] Animator DyingEffectAnim;
    [SerializeField] Animator PoisonEffectAnim;
    [SerializeField] Animator HitEffectAnim;

    //Show money for shop & inn//
    [SerializeField] Text txtShopMoney;
    [SerializeField] Text txtShopLossMoney;
    [SerializeField] Animator shopLossMoneyAnim;

    //SHOP//

    //Common components//
    [SerializeField] Sprite[] shopBackgroundList;
    [SerializeField] Sprite[] shopCharacterList;
    [SerializeField] string[] shopCharacterName;
    string shopType;
    [SerializeField] GameObject shopUI;
    [SerializeField] GameObject shopInterface;
    [SerializeField] GameObject[] itemsList;
    [SerializeField] GameObject[] weaponTypeList;
    [SerializeField] Animator shopUIAnim;
    [SerializeField] Animator shopBlackScreenAnim;
    [SerializeField] Animator mainButtonAnim;
    [SerializeField] Animator buyItemsAnim;
    [SerializeField] Animator itemRequestAnim;
    [SerializeField] Animator shopCharacterAnim;
    [SerializeField] Animator dialogBoxAnim;
    [SerializeField] Animator dialogNameAnim;
    [SerializeField] Animator dialogTextAnim;
    [SerializeField] Text txtDialogName;
    [SerializeField] Text txtDialogText;
    [SerializeField] Text txtPrevWeaponName;
    [SerializeField] Text txtNextWeaponName;
    [SerializeField] Text txtShopPlayerHealth;
    [SerializeField] Text txtShopPlayerDamage;
    [SerializeField] Text txtShopPlayerDefense;
    [SerializeField] Text txtShopPlayerStrength;
    [SerializeField] Text txtShopPlayerAgility;
    [SerializeField] Text txtShopPlayerAddHealth;
    [SerializeField] Text txtShopPlayerAddDamage;
    [SerializeField] Text txtShopPlayerAddDefense;
    [SerializeField] Text txtShopPlayerAddStrength;
    [SerializeField] Text txtShopPlayerAddAgility;
    [SerializeField] Text txtItemReviewName;
    [SerializeField] Text txtItemReviewStatus;
    [SerializeField] Text txtItemReviewDescription;
    [SerializeField] Image imgShopNPCCharacter;
    [SerializeField] Image imgShopPlayerCharacterSprite;
    [SerializeField] Image imgPrevItem;
    [SerializeField] Image imgNextItem;
    [SerializeField] Image imgItemReview;
    [SerializeField] Image imgShopBackgroundSprite;
    Vector3 tempSourcePos;
    IEnumerator enumShopDialogTalk;
    string chosenItemName;
    int tempPrice;
    string tempShopNPCName;

    //Resource temporary//
    [SerializeField] Animator[] robeSackAnim;
    [SerializeField] Text[] txtRobeSack;
    [SerializeField] Animator[] resourceShopRobeSackAnim;
    [SerializeField] Text[] txtResourceShopRobeSack;
    [SerializeField] Text[] txtResourceShopSliderValue;
    [SerializeField] Text[] txtResourceShopPriceValue;
    [SerializeField] Slider[] sliderResourceShop;
    /// <summary>
    /// Fixed at three entries each, so any index above 2 into these arrays throws.
    /// </summary>
    int[] tempResourcePrice = new int[3];
    int[] tempResourceAmount = new int[3];


    //SAVE GAME//
    [SerializeField] string saveGameNPCName;
    [SerializeField] Sprite saveGameNPCSprite;
    [SerializeField] GameObject saveGameUI;
    [SerializeField] GameObject saveGameInterface;
    [SerializeField] GameObject saveGameConfirmationUI;
    [SerializeField] Animator saveGameUIAnim;
    [SerializeField] Animator saveGameMainButtonAnim;
    [SerializeField] Animator saveGameSlotAnim;
    [SerializeField] Animator saveGameBlackScreenAnim;
    [SerializeField] Animator saveGameCharacterAnim;
    [SerializeField] Animator saveGameDialogBoxAnim;
    [SerializeField] Animator saveGameDialogNameAnim;
    [SerializeField] Animator saveGameDialogTextAnim;
    [SerializeField] Animator saveGameQuestionTextAnim;
    [SerializeField] Animator saveGameTipsTextAnim;
    [SerializeField] Animator saveGameConfirmationButtonsAnim;
    [SerializeField] Animator saveGameOkButtonAnim;
    [SerializeField] Animator saveGameBackgroundConfirm;
    [SerializeField] Image imgSaveGameNPCCharacter;
    [SerializeField] Text txtSaveGameDialogName;
    [SerializeField] Text txtSaveGameDialogText;
    [SerializeField] Text txtSaveGameQuestionText;
    IEnumerator enumSaveGameDialogTalk;
    /// <summary>
    /// When Unity loads the object, the serialized size set in the inspector replaces these initial
    /// lengths of three, so the real slot count comes from the scene.
    /// </summary>
    [SerializeField] GameObject[] objSaveData = new GameObject[3];
    [SerializeField] Image[] imgSaveGameCharacterSprite = new Image[3];
    [SerializeField] Text[] txtSaveGameCharacterName = new Text[3];
    [SerializeField] Text[] txtSaveGameCharacterChapter = new Text[3];
    [SerializeField] Text[] txtSaveGameCharacterLevel = new Text[3];
    [SerializeField] Text[] txtSaveGameCharacterDate = new Text[3];
    Animator tempSaveGameGateAnim;
    int tempSlot;


    //INN//
    [SerializeField] string innGameNPCName;
    [SerializeField] Sprite innGameNPCSprite;
    [SerializeField] GameObject innGameUI;
    [SerializeField] GameObject innGameInterface;
    [SerializeField] Animator innGameUIAnim;
    [SerializeField] Animator innGameMainButtonAnim;
    [SerializeField] Animator innGameBlackScreenAnim;
    [SerializeField] Animator innGameCharacterAnim;
    [SerializeField] Animator innGameDialogBoxAnim;
    [SerializeField] Animator innGameDialogNameAnim;
    [SerializeField] Animator innGameDialogTextAnim;
    [SerializeField] Animator innLossMoneyAnim;
    [SerializeField] Image imgInnGameNPCCharacter;
    [SerializeField] Text txtInnGameDialogName;
    [SerializeField] Text txtInnGameDialogText;
    [SerializeField] Text txtInnMoney;
    [SerializeField] Text txtInnLossMoney;
    IEnumerator enumInnGameDialogTalk;


	[SerializeField] Animator shortcutAnim;
	[SerializeField] GameObject rightStick;
    [SerializeField] Sprite swordmanAttackButtonIcon;
    [SerializeField] Sprite archerAttackButtonIcon;
	[SerializeField] Image modeAttackButton;
    [SerializeField] Sprite imgSwordmanModeAttackTypeButton;
    [SerializeField] Sprite imgArcherModeAttackTypeButton;
    [SerializeField] Transform parentRightStick;
    [SerializeField] GameObject directionKeyInfo;
    [SerializeField] Image[] imgAimShortcutSkill;
    [SerializeField] Image[] imgAimShortcutIcon;
    [SerializeField] GameObject[] shortcutJoystick;
    [SerializeField] Transform[] parentShortcutJoystick;
    [SerializeField] Image rightstickButtonBackground;
    [SerializeField] Sprite swordmanRightstickButtonBackground;
    [SerializeField] Sprite archerRightstickButtonBackground;
    /// <summary>
    /// Five flags, one per skill joystick slot; they start false and any index past 4 throws.
    /// </summary>
    bool[] isSkillJoystickActive = new bool[5];

    //EXIT GAME MENU//
    [SerializeField] GameObject ExitObj;
    [SerializeField] Animator ExitMenuAnim;


    //DIALOG UI//
    [SerializeField] Text txtInteractDialogName;
    [SerializeField] Text txtInteractDialogText;
    [SerializeField] Animator dialogUIAnim;
    public Animator DialogUIAnim { get { return dialogUIAnim; } }
    /// <summary>
    /// Two flags for the interaction dialog, one for skipping the text and one for whether the text
    /// is done; both start false.
    /// </summary>
    bool isSkipDialogText, isDoneDialogText;

    //MINI MAP UI in GAME//
    [SerializeField] Animator minimapUIAnim;
    [SerializeField] Transform minimapPos;
    [SerializeField] Transform playerIconPosMinimap;
    [SerializeField] Transform playerIconPosMinimapV2;
    /// <summary>
    /// Tracks whether the minimap is open; ShowPlayerStatusUI reads it and closes the minimap
    /// before showing the status panel.
    /// </summary>
    bool isShowMinimap;
    public bool IsShowMinimap { get { return isShowMinimap; } }


    [SerializeField] Joystick analogJoystick;
    public Joystick AnalogJoystick { get { return analogJoystick; } }
    [SerializeField] Animator[] iconInformationAnim;

    //MINIMAPV1
    [SerializeField] Transform questIconMapV1;
    //MINIMAPV2
    [SerializeField] Transform questIconMapV2;
    [SerializeField] Text txtQuestInfoMapV2;

    [SerializeField] QuestIconScript questIconMapV1Script;
    [SerializeField] GameObject questNavigator;

    //HELP UI//
    [SerializeField] Animator helpUIAnim;
    [SerializeField] GameObject[] helpContentDetail;

    //STORY UI//
    [SerializeField] Text txtPrologue;
    [SerializeField] Animator storyBlackScreenAnim;
    IEnumerator enumLarryDie;

    //Tutorial in game//
    [SerializeField] GameObject[] tutorialUIList = new GameObject[6];
    [SerializeField] Animator tutorialAnim;
    [SerializeField] Text txtTutorial;
    [SerializeField] Image imgTutorial;
    [SerializeField] Sprite[] tutorialImageList;
    public Animator TutorialAnim { get { return tutorialAnim; } }
    IEnumerator enumTutorial;

    /// <summary>
    /// Runs as a coroutine, so setup is spread over frames: a wait to the end of the first frame,
    /// the synchronous configuration, then a half-second delay before buttons are enabled.
    /// </summary>
    IEnumerator Start()
    {
        whiteScreenAnim.SetInteger("Fade", 0);
        // Everything below runs only after the first frame has finished rendering with the white
        // screen set to fade value 0.
        yield return new WaitForEndOfFrame();

        // GetComponent returns null if this GameObject has no MainBuildingButtonScript, so the
        // inspector reference is lost in that case.
        buttonScript = GetComponent<MainBuildingButtonScript>();
        // Blocks button handling that checks IsBtnEnable until the last line of Start.
        isBtnEnable = false;
        pauseUIObj.SetActive(false);
        ExitObj.SetActive(false);
        playerStatusUIObj.SetActive(false);
        dialogUIObj.SetActive(false);

        tutorialUIObj.SetActive(false);
        // Hides the image on the right stick's first child even for archers; the class check below
        // only turns that child's GameObject on or off.
        rightStick.transform.GetChild(0).GetComponent<Image>().enabled = false;

        // The loop is bounded by shortcutJoystick.Length but indexes imgAimShortcutSkill and
        // imgAimShortcutIcon, so both arrays need at least that many entries.
        for (int index = 0; index < shortcutJoystick.Length; index++)
        {
            imgAimShortcutSkill[index].transform.parent.gameObject.SetActive(false);
            imgAimShortcutIcon[index].gameObject.SetActive(false);
        }


        // On platforms without touch input the direction key hint is shown; on touch devices it is
        // hidden.
        if (!Input.touchSupported)
        {
            directionKeyInfo.SetActive(true);
        }
        else { directionKeyInfo.SetActive(false); }

        // Exact string match on the class: "Swordman" disables the right-stick Joystick and hides
        // its child, "Archer" enables both, and any other value leaves the stick as the scene set
        // it.
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            rightStick.GetComponent<Joystick>().enabled = false;
            rightStick.transform.GetChild(0).gameObject.SetActive(false);
        }
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            rightStick.GetComponent<Joystick>().enabled = true;
            rightStick.transform.GetChild(0).gameObject.SetActive(true);
        }

        // Sets the black screen to fade value -1.
        blackScreenAnim.SetInteger("Fade", -1);

        // Shop, save and inn panels are optional per scene, so each block runs only if its root
        // object is assigned; the child objects inside a block are then used without their own
        // null checks.
        if (shopUI != null)
        {
            shopInterface.SetActive(false);
            shopUI.SetActive(false);
            for (int index = 0; index < weaponTypeList.Length; index++)
            {
                weaponTypeList[index].SetActive(false);
            }
            for (int index = 0; index < itemsList.Length; index++)
            {
                itemsList[index].SetActive(false);
            }
        }

        if (saveGameUI != null)
        {
            saveGameConfirmationUI.SetActive(false);
            saveGameInterface.SetActive(false);
            saveGameUI.SetActive(false);
        }

        if (innGameUI != null)
        {
            innGameInterface.SetActive(false);
            innGameUI.SetActive(false);
        }

        // Setup order: the resource enumerators first, then the HP-bar portrait chosen from class
        // and gender, then the in-game UI, mode, skill panels, shortcuts, and finally the story UI
        // for the character's chapter and scene.
        SetResourceEnum();
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        characterPlayerInHPBar.sprite = SetCharacterInHPBarSprite(tempPlayer.PlayerClass, tempPlayer.PlayerGender);
        SetInGameUI();
        SetModeDependOnStatus();
        SetSkillUI();
        SetSkillShortcutUI();
        StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter,
            MainBuildingManager.manager.Player.CharacterInfo.Scene);
        // Half a second after setup, isBtnEnable turns true and buttons start responding.
        yield return new WaitForSeconds(0.5f);
        
        isBtnEnable = true;
    }

    /// <summary>
    /// Runs at the physics rate; PauseInGame sets Time.timeScale to 0, which stops FixedUpdate
    /// calls, so this refresh freezes while paused, but not while the status panel is open because
    /// that only changes MenuStatus.
    /// </summary>
    void FixedUpdate()
    {
        ShowCommonStatus(MainBuildingManager.manager.Player.CharacterInfo.Level,
            MainBuildingManager.manager.Player.CharacterInfo.Experience,
            MainBuildingManager.manager.Player.CharacterInfo.MaxExperience);
         SetResourceUI();
         DyingEffectControl();
         ShowSkillUI();
         ShowAttackDelayUI();
         ShowSkillTreeUI();
         SetPlayerIconPositionInMinimap();
    }

    /// <summary>
    /// SetPlayerAttackRotation runs only when MenuStatus contains "Play" and is not exactly
    /// "Play-Normal"; for example, "Pause" and "Play-Normal" both skip it.
    /// </summary>
    void Update()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play") && MainBuildingManager.manager.MenuStatus != "Play-Normal")
        {
            SetPlayerAttackRotation();
        }
    }

    /// <summary>
    /// Each scene-entry method below starts its coroutine only when MenuStatus contains "Play" and
    /// the manager reports IsAvailableMoveScene; otherwise the call does nothing.
    /// </summary>
    public void EnterWorldGame()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play") && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterWorldGame());
        }
    }

    public void EnterShopMainBuilding2()
    {

        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterShopMainBuilding2());
        }
    }

    public void EnterMainBuilding2()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterMainBuilding2());
        }
    }

    /// <summary>
    /// Needs MenuStatus to be exactly "GameOver", unlike the entry points, which accept any status
    /// containing "Play".
    /// </summary>
    public void ShowGameOver()
    {
        if (MainBuildingManager.manager.MenuStatus == "GameOver")
        {
            StartCoroutine(IeShowGameOver());
        }
    }

    public void EnterMainBuilding1()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterMainBuilding1());
        }
    }

    public void EnterMainBuilding1Inn()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterMainBuilding1Inn());
        }
    }

    public void EnterMainBuilding1NadyaRosheHouse()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterMainBuilding1NadyaRosheHouse());
        }
    }

    public void EnterMainBuilding1AbrahamHouse()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play")
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterMainBuilding1AbrahamHouse());
        }
    }

    /// <summary>
    /// Checks only that MenuStatus contains "Play"; IsAvailableMoveScene is not consulted here,
    /// unlike the other entry points.
    /// </summary>
    public void EnterSecondFloorNadyaRosheHouse()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play"))
        {
            StartCoroutine(IeEnterSecondFloorNadyaRosheHouse());
        }
    }

    public void EnterFirstFloorNadyaRosheHouse()
    {
        if (MainBuildingManager.manager.MenuStatus.Contains("Play") 
            && MainBuildingManager.manager.IsAvailableMoveScene)
        {
            StartCoroutine(IeEnterFirstFloorNadyaRosheHouse());
        }
    }

    /// <summary>
    /// The button sound plays before the audio is paused. The current status is saved before it is
    /// overwritten with "Pause", and timeScale 0 stops scaled time and FixedUpdate. A second call
    /// while already paused would store "Pause" as the saved status.
    /// </summary>
    public void PauseInGame()
    {
        AudioScript.audio.PlayBtnSound();
        AudioScript.audio.PauseAudio();
        pauseUIObj.SetActive(true);
        tempStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "Pause";
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Restores timeScale first, resumes audio, then plays the button sound and writes back the
    /// status saved by PauseInGame before hiding the pause panel.
    /// </summary>
    public void ResumeInGame()
    {
        Time.timeScale = 1f;
        AudioScript.audio.ResumeAudio();
        AudioScript.audio.PlayBtnSound();
        MainBuildingManager.manager.MenuStatus = tempStatus;
        pauseUIObj.SetActive(false);
    }

    /// <summary>
    /// Opens the status panel with the black screen set to fade value 1. It sets MenuStatus to
    /// "Pause" without touching Time.timeScale, so the game clock and FixedUpdate keep running
    /// behind the panel. The status text, tower list and skill tree are filled in each time the
    /// panel opens.
    /// </summary>
    public void ShowPlayerStatusUI()
    {
        AudioScript.audio.PlayBtnSound();
        playerStatusUIObj.SetActive(true);
        playerStatusUI.SetBool("IsShow", true);
        blackScreenAnim.SetInteger("Fade", 1);

        tempMenuStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "Pause";
        SetPlayerStatusText();
        SetTowerUIInPlayerStatus();
        SetSkillTreeUIAtPlayerStatus();

        if (isShowMinimap)
        {
            CloseMinimap();
        }

        // The status tutorial coroutine starts only when CountOpenPlayerStatus is exactly 1; any
        // other count opens the panel without it.
        if(MainBuildingManager.manager.Player.CharacterInfo.CountOpenPlayerStatus == 1)
        {
            StartCoroutine(IeShowPlayerStatusTutorial());
        }
    }

    /// <summary>
    /// Closing is handed to a coroutine, so the hide happens over time rather than within this
    /// call.
    /// </summary>
    public void HidePlayerStatusUI()
    {
        StartCoroutine(IeHidePlayerStatus());
    }

    /// <summary>
    /// Spends one unspent point on strength. For example, with Point 3 and Strength 10, a click
    /// gives Strength 11, Point 2 and one more in tempStrPoint. Max health is then recomputed from
    /// strength, and the panel text is redrawn. With Point 0 nothing happens, not even the button
    /// sound.
    /// </summary>
    public void AddPointToStrength()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.Point > 0)
        {
            AudioScript.audio.PlayBtnSound();
            tempStrPoint++;
            MainBuildingManager.manager.Player.CharacterInfo.Strength++;
            MainBuildingManager.manager.Player.CharacterInfo.Point--;
            MainBuildingManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength();
            SetPlayerStatusText();
        }
    }
}
