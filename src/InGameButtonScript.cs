/*
 * Routes Unity button callbacks and raw mouse and keyboard input to InGameUIScript, gating each
 * action on uiManager.IsBtnEnable and on the menu-status string held by InGameManager.manager.
 * Play-time buttons accept any status containing "Play" (for example "Play-Normal" or
 * "Play-Attack"), while most pause-panel buttons require the status to equal "Pause" exactly, and
 * exit-dialog buttons require "ExitMenu". ShowInteractArea stores the interact kind and type,
 * HideInteractArea clears them to null, and Update and ClickInteractButton read them to decide
 * what a click opens. Start must cache the required InGameUIScript before any handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

// InGame(Play, Pause)에서 버튼을 제어하는 스크립트
[RequireComponent(typeof(InGameUIScript))]
public class InGameButtonScript : MonoBehaviour
{
    /// <summary>
    /// Null until Start fills it, so a handler or Update call before the first frame would hit a
    /// null reference.
    /// </summary>
    private InGameUIScript uiManager; // 일반적인 UI 제어 컨트롤러

    private string interactButtonKind; // 캐릭터 앞 상호작용 버튼이 보여줄 상호작용 종류
    private string interactButtonType; // 캐릭터 앞 상호작용 버튼이 보여줄 상호작용 타입

    // 상호작용 버튼의 종류를 받아 오는 프로퍼티
    public string InteractButtonKind
    {
        // Write-only, and it changes just the kind, leaving interactButtonType with whatever
        // ShowInteractArea last stored.
        set {
            interactButtonKind = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        uiManager = GetComponent<InGameUIScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Esc 버튼을 누르면 게임에서 종료할 건지 물어본다.
        if (Input.GetKeyDown(KeyCode.Escape)
            && uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            // Contains("Play") lets Escape open the exit menu from both normal and attack play
            // states, but not from Pause or ExitMenu.
            uiManager.ShowExitMenu();
        }

        // 마우스 왼쪽 버튼을 누르면 UI를 치운다.
        if (Input.GetMouseButtonUp(0)
            && InGameManager.manager.MenuStatus.Contains("Pause")
            && uiManager.IsBtnEnable
            )
        {
            // An open dialog takes priority over the tutorial, and the stored interact kind picks
            // the close routine; with any other kind, including null after HideInteractArea, the
            // click leaves the dialog open.
            if (uiManager.DialogUIAnim.GetBool("IsShow")) {
                if(interactButtonKind=="Sign") {
                    uiManager.ClickSignUI();
                }
                else if (interactButtonKind=="Story") {
                    uiManager.ClickStoryUI();
                }
            }
            else if (uiManager.TutorialAnim.GetBool("IsShow")) {
                uiManager.HideTutorial();
            }
        }

        // 마우스 왼쪽 버튼을 누르면 프롤로그를 스킵하는 UI 보여 줌
        if (Input.GetMouseButtonUp(0)
            && InGameManager.manager.MenuStatus.Contains("Pause") 
            && uiManager.IsBtnEnable
            )
        {
            // The same mouse release that closed a dialog or tutorial above also reaches this
            // block, because both blocks test the same conditions in the same frame;
            // IsSkipPrologue decides whether it asks to skip or actually skips.
            if(!uiManager.IsSkipPrologue) {
                uiManager.WantToSkipPrologue();
            }
            else {
                // 프롤로그 스킵
                uiManager.SkipPrologue();
            }
        }
    }

    // =========================================================
    // 버튼에 넣을 수 있는 함수 모음
    // =========================================================

    /* ===============Play 씬에 있을 때만 눌러도 되는 버튼=================== */
    public void ClickBuildBtn()
    {
        if (uiManager.IsBtnEnable)
        {
            // Exact comparison: the build menu opens in "Play-Normal" or "Pause" but not in
            // "Play-Attack".
            if (InGameManager.manager.MenuStatus == "Play-Normal" || InGameManager.manager.MenuStatus == "Pause")
            {
                uiManager.BuildMenu();
            }
        }
    }

    /// <summary>
    /// _name comes from the button's inspector argument and is passed to UsePotion unchanged.
    /// </summary>
    public void ClickPotionBtn(string _name)
    {
        if(uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Play")
            ) 
        {
            uiManager.UsePotion(_name);
        }
    }

    public void ClickPauseBtn() {
        if (uiManager.IsBtnEnable)
        {
            uiManager.PauseInGame();
        }
    }

    public void ClickCharacterStatus() {
        if (uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            uiManager.ShowPlayerStatusUI();
        }
    }

    public void ClickPlayerModeBtn() {
        if (uiManager.IsBtnEnable)
        {
            // Mode switching is only allowed between the two play states, not while paused.
            if (InGameManager.manager.MenuStatus == "Play-Normal" || InGameManager.manager.MenuStatus == "Play-Attack")
            {
                uiManager.ChangeMode();
            }
        }
    }

    // 미니맵 버튼 누르면 미니맵을 보여 주고, 미니맵 보면서 또 누르면 숨김 처리
    public void ClickMinimapBtn() {
        // While playing, the minimap toggles freely; while paused, the toggle runs only if the
        // minimap is already showing, so in Pause it can be closed but not opened.
        if ((uiManager.IsBtnEnable 
             && InGameManager.manager.MenuStatus.Contains("Play"))
            || (uiManager.IsBtnEnable 
                && InGameManager.manager.MenuStatus.Contains("Pause")
                && uiManager.IsShowMinimap)
            )
        {
            uiManager.ShowHideMinimap();
        }
    }

    // 지금 선택한 아이템이 무엇인지 보여 줌
    public void ClickResourceType() {
        // Only shows the current resource text; nothing here changes the selection.
        if (uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            uiManager.ShowResourceText();
        }
    }

    // 공격 버튼
    public void ClickAttack() {
        if(uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Play")
            ) 
        {
            uiManager.PlayerAttack();
        }
    }
    /// <summary>
    /// Pointer down shows the aim arrow, and the following click (ClickAttack) performs the attack,
    /// so both handlers use the same gate.
    /// </summary>
    public void PointerDownAttack() {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            uiManager.ShowAttackArrow();
        }
    }

    /// <summary>
    /// No IsBtnEnable or status check here, so the stored kind and type update even while buttons
    /// are disabled, and a later click uses the newest values.
    /// </summary>
    public void ShowInteractArea(string _kind, string _type)
    {
        interactButtonKind = _kind;
        interactButtonType = _type;
        uiManager.ShowInteractButton();
    }
    public void HideInteractArea() {
        // Clearing both fields makes the Update dialog branch and ClickInteractButton ignore
        // clicks until a new area is shown.
        interactButtonKind = null;
        interactButtonType = null;
        uiManager.HideInteractButton();
    }

    // 장착되어 있는 스킬 버튼을 누르면
    public void ClickSkillShortcut(int _number) {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            // _number is the shortcut slot index set on the button; PointerDownSkillShortcut with
            // the same number shows the joystick first.
            uiManager.SkillShortcut(_number);
        }
    }

    public void ClickInteractButton() {
        if (uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            // Only the "Sign" kind acts here; ClickAtSign checks the same gate again and passes
            // the stored type to ShowSign.
            if(interactButtonKind=="Sign") {
                ClickAtSign(interactButtonType);
            }
        }
    }

    public void PointerDownSkillShortcut(int _number)
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus.Contains("Play")
            )
        {
            uiManager.ShowSkillJoystick(_number);
        }
    }

    /* ===============Pause 씬이 보이는 상태에서만 눌러도 되는 버튼=================== */

    // 건물 build 메뉴에서 건물 선택
    public void ClickBuildingImage(int type) {
        // Uses ==, so only the exact "Pause" status matches; ClickResumeBtn instead uses
        // Contains("Pause").
        if (uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus == "Pause"
            ) 
        {
            uiManager.GetChosenBuilding(type);
        }

    }

    public void ClickCloseBuildStatusUI()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            // The button sound plays here before the panel hides, and only after the gate passes.
            AudioScript.audio.PlayBtnSound();
            uiManager.HideBuildStatusUI();
        }
    }

    public void ClickRepairBuilding() {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.RepairBuilding();
        }
    }

    public void ClickDestroyBuilding()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.DestroyBuilding();
        }
    }

    public void ClickResumeBtn()
    {
        if (uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus.Contains("Pause"))
        {
            uiManager.ResumeInGame();
        }
    }

    public void ClickHidePlayerStatus() {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.HidePlayerStatusUI();
        }
    }

    // 스탯 시트에서 포인트 추가하기
    public void ClickAddStrengthPointBtn()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            // Strength and agility points stay pending until ClickApplyPointBtn applies them or
            // ClickCancelPointBtn discards them.
            uiManager.AddPointToStrength();
        }
    }

    public void ClickAddAgilityPointBtn()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.AddPointToAgility();
        }
    }

    // 포인트 추가된 것 적용하기
    public void ClickApplyPointBtn()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.ApplyPoint();
        }
    }

    // 포인트 추가된 것 취소하기
    public void ClickCancelPointBtn()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.CancelPoint();
        }
    }

    // 우측 사이드바의 버튼을 눌렀을 때
    public void ClickRightsideBtn(string _name)
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.ClickRightsideBtn(_name);
        }
    }

    public void ClickSkillTreeBtn(int _index)
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
        )
        {
            uiManager.UnlockSkill(_index);
        }
    }

    public void ClickYesExitButton()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "ExitMenu"
        )
        {
            // "ExitMenu" is the status these two buttons expect; the Escape branch in Update opens
            // this menu from a play state.
            uiManager.YesBackToMainMenu();
        }
    }

    public void ClickNoExitButton()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "ExitMenu"
        )
        {
            uiManager.HideExitMenu();
        }
    }

    // 표지판에 상호작용 했을 때
    public void ClickAtSign(string _type)
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus.Contains("Play")
        )
        {
            uiManager.ShowSign(_type);
        }
    }

    public void ClickAtStory() {
        if (uiManager.IsBtnEnable)
        {
        }
    }

    public void ClickIconInformation(int _index) {
        if(uiManager.IsBtnEnable 
            && InGameManager.manager.MenuStatus == "Pause"
            )
        {
            // _index selects which icon's information is shown and is passed to
            // ShowIconInformation unchanged.
            uiManager.ShowIconInformation(_index);
        }
    }

    // help button press
    public void ClickHelpButton()
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
            )
        {
            // A single call both opens and closes the help UI, so repeated presses toggle it.
            uiManager.ShowOrHideHelpUI();
        }
    }

    // help content button press
    public void ClickHelpContentButton(int _index)
    {
        if (uiManager.IsBtnEnable
            && InGameManager.manager.MenuStatus == "Pause"
            )
        {
            uiManager.ShowHelpContentDetail(_index);
        }
    }
}
