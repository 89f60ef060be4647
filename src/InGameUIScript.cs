/*
 * Runs the in-game HUD for the player, driven by the shared InGameManager.manager state. Start
 * hides every panel behind the fade screens, applies class-specific controls and builds the skill,
 * mode and story UI, then enables buttons after a short delay. FixedUpdate redraws the level and
 * experience readout, resource bars, skill cooldown fills, skill-tree badge and minimap icon.
 * Update turns the attack aim only in non-normal "Play" states. Button handlers open and close the
 * pause and player-status panels by saving MenuStatus, switching it to "Pause" and restoring it
 * later, and they stage stat points so they can be applied or cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour {

	#region Panel UI

	/// <summary>
	/// Start replaces whatever is assigned here with the InGameButtonScript found on this same
	/// GameObject, one frame after the scene starts.
	/// </summary>
	[SerializeField] private InGameButtonScript buttonScript;

	[SerializeField] private GameObject buildUIObj;
	[SerializeField] private GameObject pauseUIObj;
	[SerializeField] private GameObject buildStatusUIObj;
	[SerializeField] private GameObject playerStatusUIObj;
	[SerializeField] private GameObject dialogUIObj;
	[SerializeField] private GameObject minimapUIObj;
	[SerializeField] private GameObject tutorialUIObj;

	[SerializeField] private Animator whiteScreenAnim;
	[SerializeField] private Animator blackScreenAnim;
	[SerializeField] private Animator cameraEffectAnim;

	/// <summary>
	/// PauseInGame saves the MenuStatus it replaces with "Pause" here, so the status can be put
	/// back when the game resumes.
	/// </summary>
	private string tempStatus;
	/// <summary>
	/// ShowPlayerStatusUI saves the MenuStatus it replaces here. It is kept apart from tempStatus
	/// so that pausing and the status panel do not overwrite each other's saved value.
	/// </summary>
	private string tempMenuStatus;

	/// <summary>
	/// Stays false while Start sets up the UI and becomes true 0.5 seconds after setup ends;
	/// IsBtnEnable exposes it to callers.
	/// </summary>
	private bool isBtnEnable;

	public InGameButtonScript ButtonScript {
		get { return buttonScript; }
	}

	public bool IsBtnEnable {
		get { return isBtnEnable; }
	}

	public Animator DialogUIAnim {
		get {
			return dialogUIAnim;
		}
	}

	public bool IsShowMinimap {
		get {
			return isShowMinimap;
		}
	}

	public Joystick AnalogJoystick {
		get {
			return analogJoystick;
		}
	}

	public bool IsSkipPrologue {
		get {
			return isSkipPrologue;
		}
	}

	public Animator TutorialAnim {
		get {
			return tutorialAnim;
		}
	}


	#endregion

	#region Unit Status

	[SerializeField] private Sprite[] characterPlayerInHPBarList;

	/// <summary>
	/// Index 0 is the Stun icon and index 1 is the Poison icon, matching ShowStatusAilment and
	/// HideStatusAilment.
	/// </summary>
	[SerializeField] private GameObject[] statusAilmentsUI;

	/// <summary>
	/// Five shortcut slots, 0 to 4, whose radial fill ShowSkillUI updates from each skill's
	/// duration value.
	/// </summary>
	[SerializeField] private Image[] imgSkillShortcut;

	[SerializeField] private Image[] imgSkillAimJoystick;
	[SerializeField] private Image[] imgSkillAimJoystickBackside;
	[SerializeField] private Sprite[] spriteSwordmanSkillList;
	[SerializeField] private Sprite[] spriteArcherSkillList;

	/// <summary>
	/// Index 0 is the WindAura icon, the only buff that ShowBuff and HideBuff handle.
	/// </summary>
	[SerializeField] private GameObject[] buffUI;

	/// <summary>
	/// Any name other than "Stun" or "Poison" is ignored, and no icon changes.
	/// </summary>
	public void ShowStatusAilment(string _statusName) {
		if(_statusName == "Stun") {
			statusAilmentsUI[0].SetActive(true);
		}
		else if(_statusName == "Poison") {
			statusAilmentsUI[1].SetActive(true);
		}
	}

	public void HideStatusAilment(string _statusName) {
		if (_statusName == "Stun") {
			statusAilmentsUI[0].gameObject.SetActive(false);
		} else if (_statusName == "Poison") {
			statusAilmentsUI[1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Maps unlocked skills onto the five shortcut slots for the player's class. Slots 0 and 1 each
	/// hold one skill, slots 2 and 3 each pick from a pair, and slot 4 picks from a triple.
	/// </summary>
	private void ShowSkillUI () {
		if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
			if(InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0]) {
				imgSkillShortcut [0].fillAmount = InGameManager.manager.Player.SwordmanSkill.SlashDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1]) {
				imgSkillShortcut [1].fillAmount = InGameManager.manager.Player.SwordmanSkill.StabDuration();
			}
			// Within a group, the first unlocked index wins. For example, if SkillUnlocked[2] and
			// [3] are both true, slot 2 shows the Stun fill and the WarCry fill is never read.
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2]) {
				imgSkillShortcut [2].fillAmount = InGameManager.manager.Player.SwordmanSkill.StunDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3]) {
				imgSkillShortcut [2].fillAmount = InGameManager.manager.Player.SwordmanSkill.WarCryDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4]) {
				imgSkillShortcut [3].fillAmount = InGameManager.manager.Player.SwordmanSkill.DancingSwordDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5]) {
				imgSkillShortcut [3].fillAmount = InGameManager.manager.Player.SwordmanSkill.RainingSwordDuration();
			}
			// Slot 4 checks indices 6, 7 and 8 in order and stops at the first one unlocked. If
			// none are unlocked, the slot's fill keeps its last value.
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.SwordmanSkill.HookDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.SwordmanSkill.AngleChaosDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.SwordmanSkill.WarSpikeDuration();
			}
		} else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[0]) {
				imgSkillShortcut [0].fillAmount = InGameManager.manager.Player.ArcherSkill.WindAuraDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[1]) {
				imgSkillShortcut [1].fillAmount = InGameManager.manager.Player.ArcherSkill.LongshotDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[2]) {
				imgSkillShortcut [2].fillAmount = InGameManager.manager.Player.ArcherSkill.WebArrowDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[3]) {
				imgSkillShortcut [2].fillAmount = InGameManager.manager.Player.ArcherSkill.FearBombDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[4]) {
				imgSkillShortcut [3].fillAmount = InGameManager.manager.Player.ArcherSkill.SelfReflectionDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[5]) {
				imgSkillShortcut [3].fillAmount = InGameManager.manager.Player.ArcherSkill.ArrowShowerDuration();
			}
			if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[6]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.ArcherSkill.ExplotionShotDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[7]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.ArcherSkill.VenomArrowDuration();
			} else if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[8]) {
				imgSkillShortcut [4].fillAmount = InGameManager.manager.Player.ArcherSkill.MultiShotDuration();
			}
		}
	}

	public void ShowBuff(string _buffName) {
		if(_buffName == "WindAura") {
			buffUI[0].SetActive(true);
		}
	}

	public void HideBuff(string _buffName) {
		if (_buffName == "WindAura") {
			buffUI[0].SetActive(false);
		}
	}

	#endregion

	#region Player Status UI

	[SerializeField] private Animator playerStatusUI;

	[SerializeField] private Text playerNameText;
	[SerializeField] private Text playerClassAndLevelText;
	[SerializeField] private Text playerCommonHealthText;
	[SerializeField] private Text playerExpText;
	[SerializeField] private Text playerWeaponName;
	[SerializeField] private Text playerWeaponStatusText;
	[SerializeField] private Text playerArmorName;
	[SerializeField] private Text playerArmorStatusText;
	[SerializeField] private Text playerHealthText;
	[SerializeField] private Text playerDamageText;
	[SerializeField] private Text playerDefenseText;
	[SerializeField] private Text playerAttackSpeedText;
	[SerializeField] private Text playerPointText;
	[SerializeField] private Text playerStrengthText;
	[SerializeField] private Text playerAgilityText;
	[SerializeField] private Text playerTotalTowerText;

	[SerializeField] private Image playerHealthBar;
	[SerializeField] private Image playerExperienceBar;

	[SerializeField] private Sprite[] characterSprite;
	[SerializeField] private Image playerCharacterSprite;

	[SerializeField] private Sprite[] weaponSwordmanList;
	[SerializeField] private Sprite[] weaponArcherList;
	[SerializeField] private Sprite[] armorList;

	[SerializeField] private Image playerWeapon;
	[SerializeField] private Image playerArmor;

	private int tempStrPoint;
	private int tempAgiPoint;

	[SerializeField] private Transform parentTowersPlayerStatus;
	[SerializeField] private GameObject TowerUIPlayerStatus;

	[SerializeField] private Text healthPotionTxt;

	#endregion

	#region Skill & Tower GroupUI

	[SerializeField]
	private GameObject characterTowersUI;

	[SerializeField]
	private GameObject playerSkillTreeUI;

	[SerializeField]
	private Image imgSkillUIBtn;
	[SerializeField]
	private Image imgTowerUIBtn;
	[SerializeField]
	private Text txtSkillUIBtn;
	[SerializeField]
	private Text txtTowerUIBtn;

	[SerializeField]
	private Sprite[] listImageRightsideUIBtn;

	[SerializeField]
	private Image[] imgSkillTree;

	[SerializeField]
	private Text txtSkillTreeAvailablePoint;
	[SerializeField]
	private GameObject objSignSkillAvailableText;
	private int lastSkillTreeAvailable = -1;

	private bool isSkillTreeAvailable;

	/// <summary>
	/// Switches the right-hand panel between the skill tree and the tower list. The shown panel's
	/// button gets sprite 0 and the hidden one's gets sprite 1, and the two fixed label colours
	/// swap the same way. Any other name changes nothing.
	/// </summary>
	public void ClickRightsideBtn (string _name) {
		if (_name == "Skill") {
			playerSkillTreeUI.SetActive (true);
			characterTowersUI.SetActive (false);
			imgSkillUIBtn.sprite = listImageRightsideUIBtn [0];
			imgTowerUIBtn.sprite = listImageRightsideUIBtn [1];
			txtSkillUIBtn.color = new Color (104.0f / 255f, 62.0f / 255f, 12.0f / 255f);
			txtTowerUIBtn.color = new Color (255.0f / 255f, 176.0f / 255f, 0.0f / 255f);
		} else if (_name == "Tower") {
			characterTowersUI.SetActive (true);
			playerSkillTreeUI.SetActive (false);
			imgSkillUIBtn.sprite = listImageRightsideUIBtn [1];
			imgTowerUIBtn.sprite = listImageRightsideUIBtn [0];
			txtSkillUIBtn.color = new Color (255.0f / 255f, 176.0f / 255f, 0.0f / 255f);
			txtTowerUIBtn.color = new Color (104.0f / 255f, 62.0f / 255f, 12.0f / 255f);
		}
	}

	/// <summary>
	/// Called every fixed step. It writes the remaining skill points and shows the "skill
	/// available" sign while at least one point is left.
	/// </summary>
	private void ShowSkillTreeUI () {
		txtSkillTreeAvailablePoint.text = InGameManager.manager.Player.CharacterInfo.SkillPoint.ToString ();

		// Each branch also checks the sign's current state, so SetActive runs only when the sign
		// must change, not on every fixed step.
		if (InGameManager.manager.Player.CharacterInfo.SkillPoint > 0 && !objSignSkillAvailableText.activeInHierarchy) {
			objSignSkillAvailableText.SetActive (true);
		} else if (InGameManager.manager.Player.CharacterInfo.SkillPoint <= 0 && objSignSkillAvailableText.activeInHierarchy) {
			objSignSkillAvailableText.SetActive (false);
		}
	}

	/// <summary>
	/// Spends one skill point to unlock the skill at _index. With no points left, or when the skill
	/// is already unlocked, nothing happens and no point is spent, so a repeated click is harmless.
	/// </summary>
	public void UnlockSkill (int _index) {
		if (InGameManager.manager.Player.CharacterInfo.SkillPoint > 0 && !InGameManager.manager.Player.CharacterInfo.SkillUnlocked [_index]) {
			InGameManager.manager.Player.CharacterInfo.SkillUnlocked [_index] = true;
			InGameManager.manager.Player.CharacterInfo.SkillPoint--;
			// The flag and the point count are updated first, so the tree button, shortcut slots
			// and control mode then refresh from the new unlock state.
			SetSkillTreeBtnUI (_index);
			SetSkillShortcutUI ();
			RefreshMode ();
		}
	}

	#endregion

	#region Resource UI

	[SerializeField] private Text woodTxt, stoneTxt, metalTxt, goldTxt;
	[SerializeField] private Image woodAmount, stoneAmount, metalAmount, goldAmount;
	[SerializeField] private Animator woodTxtAnim, stoneTxtAnim, metalTxtAnim, goldTxtAnim;

	private IEnumerator woodTxtEnum;
	private IEnumerator stoneTxtEnum;
	private IEnumerator metalTxtEnum;
	private IEnumerator goldTxtEnum;

	/// <summary>
	/// Runs every fixed step. Wood, stone and metal show "current / max", while gold shows only its
	/// amount.
	/// </summary>
	public void SetResourceUI() {
		woodTxt.text = InGameManager.manager.Player.CharacterInfo.Wood + " / " + InGameManager.manager.Player.CharacterInfo.MaxWood;
		stoneTxt.text = InGameManager.manager.Player.CharacterInfo.Stone + " / " + InGameManager.manager.Player.CharacterInfo.MaxStone;
		metalTxt.text = InGameManager.manager.Player.CharacterInfo.Metal + " / " + InGameManager.manager.Player.CharacterInfo.MaxMetal;
		goldTxt.text = InGameManager.manager.Player.CharacterInfo.Gold.ToString();

		// Each bar moves a fixed fraction of the way toward its target each step. Inside
		// FixedUpdate, Time.deltaTime returns the fixed step; at 0.02 s, t is 0.2, so a bar at 0.5
		// heading for 1.0 reaches 0.6 after one step.
		woodAmount.fillAmount = Mathf.Lerp(woodAmount.fillAmount, (float) InGameManager.manager.Player.CharacterInfo.Wood / (float) InGameManager.manager.Player.CharacterInfo.MaxWood, Time.deltaTime * 10f);
		stoneAmount.fillAmount = Mathf.Lerp(stoneAmount.fillAmount, (float) InGameManager.manager.Player.CharacterInfo.Stone / (float) InGameManager.manager.Player.CharacterInfo.MaxStone, Time.deltaTime * 10f);
		metalAmount.fillAmount = Mathf.Lerp(metalAmount.fillAmount, (float) InGameManager.manager.Player.CharacterInfo.Metal / (float) InGameManager.manager.Player.CharacterInfo.MaxMetal, Time.deltaTime * 10f);
		// Gold has no stored maximum, so it fills against a fixed 9999. Gold of 5000 targets about
		// 0.5, and anything from 9999 up fills the bar completely.
		goldAmount.fillAmount = Mathf.Lerp(goldAmount.fillAmount, (InGameManager.manager.Player.CharacterInfo.Gold / 9999f), Time.deltaTime * 10f);
	}

	/// <summary>
	/// Plays the text animation for all four resources. When an enumerator is already stored, it is
	/// stopped and replaced by a new one, so a repeat call starts the animation over instead of
	/// resuming a half-used enumerator.
	/// </summary>
	public void ShowResourceText() {
		if (woodTxtEnum != null) {
			StopCoroutine(woodTxtEnum);
			woodTxtEnum = IeShowResourceText("Wood");
		}
		StartCoroutine(woodTxtEnum);

		if (stoneTxtEnum != null) {
			StopCoroutine(stoneTxtEnum);
			stoneTxtEnum = IeShowResourceText("Stone");
		}
		StartCoroutine(stoneTxtEnum);

		if (metalTxtEnum != null) {
			StopCoroutine(metalTxtEnum);
			metalTxtEnum = IeShowResourceText("Metal");
		}
		StartCoroutine(metalTxtEnum);

		if (goldTxtEnum != null) {
			StopCoroutine(goldTxtEnum);
			goldTxtEnum = IeShowResourceText("Gold");
		}
		StartCoroutine(goldTxtEnum);
	}

	#endregion

	#region Pickaxe & Building UI

	[SerializeField] private GameObject[] TypeBuildingList;

	private string typeListBuilding;
	private string tempPlayerStatus;

	[SerializeField] private Image buildingIcon;
	[SerializeField] private Image[] resourceIcon;
	[SerializeField] private Text[] resourceAmountTxt;
	[SerializeField] private Text buildingNameTxt;
	[SerializeField] private Text buildingHealthTxt;
	[SerializeField] private Image buildingHealthBar;
	[SerializeField] private Text buildingDamageTxt;

	[SerializeField] private Image repairResourceIcon;
	[SerializeField] private Text repairResourceText;

	[SerializeField] private Sprite[] resourceIconList;

	private GameObject tempBuild;

	#endregion

	[SerializeField] private Text CommonStatusTxt;

	[SerializeField]private Image characterPlayerInHPBar;
	[SerializeField]private Image healthBar;
	[SerializeField]private Animator healthBarAnim;

	/// <summary>
	/// Shows the potion count as, for example, "x 3".
	/// </summary>
	public void SetPotionUI() {
		healthPotionTxt.text = "x " + InGameManager.manager.Player.CharacterInfo.PotionHealth;
	}

	#region Audio Setting

	private IEnumerator enumBGM;

	#endregion

	#region Dying Effect

	[SerializeField] private Animator DyingEffectAnim;
	[SerializeField] private Animator PoisonEffectAnim;
	[SerializeField] private Animator HitEffectAnim;
	[SerializeField] private Image[] imgAttackImageIcon;

	#endregion

	#region Control Mode (Shortcut Mode & Directional Key Mode)

	[SerializeField] private Animator shortcutAnim;

	[SerializeField] private GameObject rightStick;

	[SerializeField] private Sprite swordmanAttackIcon;
	[SerializeField] private Sprite archerAttackIcon;

	[SerializeField] private Sprite swordmanAttackButtonIcon;
	[SerializeField] private Sprite archerAttackButtonIcon;

	[SerializeField] private Image modeAttackButton;

	[SerializeField] private Transform parentRightStick;

	#endregion

	#region Directional Key Mode

	[SerializeField] private GameObject directionKeyInfo;

	#endregion

	#region Shortcut Mode

	[SerializeField] private Image[] imgAimShortcutSkill;
	[SerializeField] private Image[] imgAimShortcutIcon;
	[SerializeField] private GameObject[] shortcutJoystick;
	[SerializeField] private Transform[] parentShortcutJoystick;

	[SerializeField] private Image rightstickButtonBackground;
	[SerializeField] private Sprite swordmanRightstickButtonBackground;
	[SerializeField] private Sprite archerRightstickButtonBackground;

	#endregion

	[SerializeField] private GameObject ExitObj;
	[SerializeField] private Animator ExitMenuAnim;

	[SerializeField] private Text txtDialogName;
	[SerializeField] private Text txtDialogText;
	[SerializeField] private Animator dialogUIAnim;

	private bool isSkipDialogText;
	private bool isDoneDialogText;

	[SerializeField] private Animator minimapUIAnim;
	[SerializeField] private Transform minimapPos;
	[SerializeField] private Transform playerIconPosMinimap;
	[SerializeField] private Transform playerIconPosMinimapV2;

	private bool isShowMinimap;

	[SerializeField] private Joystick analogJoystick;

	[SerializeField] private Animator[] iconInformationAnim;

	[SerializeField] private Transform questIconMapV1;
	[SerializeField] private Transform questIconMapV2;
	[SerializeField] private Text txtQuestInfoMapV2;
	[SerializeField] private QuestIconScript questIconMapV1Script;

	[SerializeField] private GameObject questNavigator;

	[SerializeField] private Animator helpUIAnim;
	[SerializeField] private GameObject[] helpContentDetail;

	[SerializeField] private Text txtPrologue;
	[SerializeField] private Animator storyBlackScreenAnim;

	private IEnumerator enumPrologStory;
	private IEnumerator enumHideSkipPrologue;
	private IEnumerator enumRondoDie;

	[SerializeField] private GameObject bullet;
	[SerializeField] private GameObject smoke;
	[SerializeField] private Animator txtTouchAgainToSkip;
	private bool isSkipPrologue;

	[SerializeField] private Animator tutorialAnim;
	/// <summary>
	/// The six-element initializer only sets the default size; a size serialized in the scene or
	/// prefab takes precedence.
	/// </summary>
	[SerializeField] private GameObject[] tutorialUIList = new GameObject[6];
	[SerializeField] private Text txtTutorial;
	[SerializeField] private Image imgTutorial;
	[SerializeField] private Sprite[] tutorialImageList;

	private IEnumerator enumTutorial;

	#region MonoBehaviour & Crtl

	#region Variable

	/// <summary>
	/// One flag for each of the five skill slots, matching the size of imgSkillShortcut.
	/// </summary>
	private bool[] isSkillJoystickActive = new bool[5];
	#endregion

	/// <summary>
	/// Runs as a coroutine, so setup can wait across frames. Both fade screens are switched on
	/// first, so the panels being hidden and rebuilt below stay covered.
	/// </summary>
	private IEnumerator Start() {
		whiteScreenAnim.gameObject.SetActive (true);
		blackScreenAnim.gameObject.SetActive (true);

		whiteScreenAnim.SetInteger ("Fade", 0);

		// Waiting one frame lets other components finish starting before this object looks up its
		// button script and reads player data.
		yield return new WaitForEndOfFrame ();
		buttonScript = GetComponent<InGameButtonScript>();

		isBtnEnable = false;

		buildUIObj.SetActive (false);
		pauseUIObj.SetActive (false);
		buildStatusUIObj.SetActive (false);
		playerStatusUIObj.SetActive (false);
		dialogUIObj.SetActive (false);

		ExitObj.SetActive (false);
		tutorialUIObj.SetActive (false);


		rightStick.transform.GetChild (0).GetComponent<Image> ().enabled = false;

		// The loop is bounded by shortcutJoystick.Length, so imgAimShortcutSkill and
		// imgAimShortcutIcon must be at least that long.
		for (int a = 0; a < shortcutJoystick.Length; a++) {
			imgAimShortcutSkill [a].transform.parent.gameObject.SetActive (false);
			imgAimShortcutIcon [a].gameObject.SetActive (false);
		}

		// Direction-key help is shown only on devices that report no touch support.
		if (!Input.touchSupported) {
			directionKeyInfo.SetActive (true);
		} else {
			directionKeyInfo.SetActive (false);
		}

		// A Swordman gets no working right-hand aim stick, while an Archer gets an enabled one
		// with its first child visible. Any other class keeps the scene defaults.
		if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
			rightStick.GetComponent<Joystick> ().enabled = false;
			rightStick.transform.GetChild (0).gameObject.SetActive (false);
		} else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
			rightStick.GetComponent<Joystick> ().enabled = true;
			rightStick.transform.GetChild (0).gameObject.SetActive (true);
		}

		// After the class-specific controls are set, the resource, in-game, mode, skill and story
		// UI are built in this order from the same player data.
		SetResourceEnum();

		CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
		characterPlayerInHPBar.sprite = SetCharacterInHPBarSprite(tempPlayer.PlayerClass, tempPlayer.PlayerGender);

		SetInGameUI ();
		SetModeDependOnStatus ();
		SetSkillUI ();
		SetSkillShortcutUI ();
		StoryUIRepresentativeScene(InGameManager.manager.Player.CharacterInfo.Chapter, InGameManager.manager.Player.CharacterInfo.Scene);
		// Buttons stay disabled for half a second after setup. This is scaled time, so it is
		// longer if Time.timeScale is below 1.
		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
	}

	/// <summary>
	/// Because this runs on the physics step, it stops while PauseInGame holds Time.timeScale at 0,
	/// which freezes these HUD readouts during a pause.
	/// </summary>
	private void FixedUpdate() {
		ShowCommonStatus (InGameManager.manager.Player.CharacterInfo.Level, InGameManager.manager.Player.CharacterInfo.Experience, InGameManager.manager.Player.CharacterInfo.MaxExperience);

		SetResourceUI();
		DyingEffectControl();

		ShowSkillUI();
		ShowAttackDelayUI();
		ShowSkillTreeUI();

		SetPlayerIconPositionInMinimap();
	}

	/// <summary>
	/// Attack aim rotation runs for any MenuStatus containing "Play" except exactly "Play-Normal";
	/// pause and menu states are skipped.
	/// </summary>
	private void Update () {
		if (InGameManager.manager.MenuStatus.Contains("Play") && InGameManager.manager.MenuStatus != "Play-Normal") {
			SetPlayerAttackRotation ();
		}
	}

	#endregion

	#region ButtonUI Ctrl

	/// <summary>
	/// Entry into a main building is allowed only during a "Play" status and while the manager
	/// allows a scene change; otherwise the call is ignored.
	/// </summary>
	public void EnterMainBuilding(int _pos) {
		if (InGameManager.manager.MenuStatus.Contains("Play") && InGameManager.manager.IsAvailableMoveScene) {
			StartCoroutine (IeEnterMainBuilding(_pos));
		}
	}

	/// <summary>
	/// Acts only while the exit menu is open, so a stray call from another state does nothing.
	/// </summary>
	private void BackToMainMenu() {
		if (InGameManager.manager.MenuStatus == "ExitMenu") {
			AudioScript.audio.PlayBtnSound ();

			StartCoroutine (IeBackToMainMenu ());
		}
	}

	#endregion

	#region Animation Ctrl

	/// <summary>
	/// The game-over sequence starts only when MenuStatus is already "GameOver".
	/// </summary>
	public void ShowGameOver () {
		if (InGameManager.manager.MenuStatus == "GameOver") {
			StartCoroutine (IeShowGameOver ());
		}
	}

	#endregion

	#region Pause In-Game

	/// <summary>
	/// Saves the current MenuStatus in tempStatus before setting "Pause", so a later resume knows
	/// which state to restore.
	/// </summary>
	public void PauseInGame () {
		AudioScript.audio.PlayBtnSound ();
		AudioScript.audio.PauseAudio ();

		pauseUIObj.SetActive (true);
		tempStatus = InGameManager.manager.MenuStatus;
		InGameManager.manager.MenuStatus = "Pause";

		// A time scale of 0 stops FixedUpdate and all scaled-time animation and waits until
		// ResumeInGame sets it back to 1.
		Time.timeScale = 0f;
	}

	/// <summary>
	/// If the help panel is open, its pages are reset to the first one and it is hidden, so the
	/// next opening starts on page one.
	/// </summary>
	public void ResumeInGame () {
		if (helpUIAnim.GetBool ("IsShow"))
		{
			for (int a = 0; a < helpContentDetail.Length; a++)
			{
				if (a == 0)
				{
					helpContentDetail[a].SetActive(true);
				}
				else
				{
					helpContentDetail[a].SetActive(false);
				}
			}
			helpUIAnim.SetBool("IsShow", false);
		}

		// Time is restored before the resume coroutine starts, so the coroutine runs at normal
		// speed.
		Time.timeScale = 1f;
		StartCoroutine (IeResumeInGame ());
	}

	#endregion

	#region Player Status UI Ctrl

	/// <summary>
	/// Counts each opening, freezes gameplay input by saving MenuStatus in tempMenuStatus and
	/// setting "Pause", refreshes every section and always opens on the skill tab.
	/// </summary>
	public void ShowPlayerStatusUI() {
		InGameManager.manager.Player.CharacterInfo.CountOpenPlayerStatus++;

		AudioScript.audio.PlayBtnSound ();

		playerStatusUIObj.SetActive (true);
		playerStatusUI.SetBool ("IsShow", true);

		blackScreenAnim.SetInteger ("Fade", 1);

		tempMenuStatus = InGameManager.manager.MenuStatus;
		InGameManager.manager.MenuStatus = "Pause";

		SetPlayerStatusText();

		SetTowerUIInPlayerStatus();
		SetSkillTreeUIAtPlayerStatus();
		ClickRightsideBtn ("Skill");

		if (isShowMinimap) {
			CloseMinimap();
		}

		// The status tutorial plays only on the first opening, when the counter has just gone from
		// 0 to 1.
		if (InGameManager.manager.Player.CharacterInfo.CountOpenPlayerStatus == 1) {
			StartCoroutine (IeShowPlayerStatusTutorial ());
		}
	}

	public void HidePlayerStatusUI() {
		StartCoroutine (IeHidePlayerStatus ());
	}

	/// <summary>
	/// The point is spent at once, but tempStrPoint records it as pending so CancelPoint can refund
	/// it. With no points left, nothing changes.
	/// </summary>
	public void AddPointToStrength() {
		if (InGameManager.manager.Player.CharacterInfo.Point > 0) {
			tempStrPoint++;
			InGameManager.manager.Player.CharacterInfo.Strength++;
			InGameManager.manager.Player.CharacterInfo.Point--;
			// Maximum health is recalculated right away, so the panel shows the new value before
			// the point is applied.
			InGameManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength ();

			SetPlayerStatusText ();
		}
	}

	public void AddPointToAgility() {
		if (InGameManager.manager.Player.CharacterInfo.Point > 0) {
			tempAgiPoint++;
			InGameManager.manager.Player.CharacterInfo.Agility++;
			InGameManager.manager.Player.CharacterInfo.Point--;

			SetPlayerStatusText ();
		}
	}

	/// <summary>
	/// Commits pending points by clearing the pending counters. The stats were already raised, so
	/// after this CancelPoint has nothing to undo.
	/// </summary>
	public void ApplyPoint() {
		if (tempStrPoint > 0) {
			tempStrPoint = 0;
			InGameManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength ();
		}
		if (tempAgiPoint > 0) {
			tempAgiPoint = 0;
		}
		SetPlayerStatusText ();
	}

	/// <summary>
	/// Reverses only pending points. For example, with 3 points, two strength adds leave Point at 1
	/// and tempStrPoint at 2; cancelling restores both strength and Point to 3 and recalculates
	/// maximum health.
	/// </summary>
	public void CancelPoint() {
		if (tempStrPoint > 0) {
			InGameManager.manager.Player.CharacterInfo.Strength -= tempStrPoint;
			InGameManager.manager.Player.CharacterInfo.Point += tempStrPoint;
			tempStrPoint = 0;
			InGameManager.manager.Player.CharacterInfo.ChangeMaxHealthDependOnStrength ();
		}
		if (tempAgiPoint > 0) {
			InGameManager.manager.Player.CharacterInfo.Agility -= tempAgiPoint;
			InGameManager.manager.Player.CharacterInfo.Point += tempAgiPoint;
			tempAgiPoint = 0;
		}

		SetPlayerStatusText ();
	}

	#endregion
}
