using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class InGameUIScript : MonoBehaviour {
    #region IEnumerator of ResourceTxt Script
    /// <summary>
    /// Set all resources IEnumerator by calling their their functions.
    /// </summary>
    private void SetResourceEnum(){
        // Each call builds a new, unstarted enumerator. An enumerator runs only once, so these are
        // rebuilt here for the caller to start again.
        woodTxtEnum = IeShowResourceText("Wood");
        stoneTxtEnum = IeShowResourceText("Stone");
        metalTxtEnum = IeShowResourceText("Metal");
        goldTxtEnum = IeShowResourceText("Gold");
    }

    /// <summary>
    /// The recource text IEnumerator.
    /// </summary>
    /// <param name="_resourceName">Resource name.</param>
    IEnumerator IeShowResourceText(string _resourceName){
        // The animator is chosen by matching the exact resource name, so the names passed in must
        // match these four strings.
        Animator tempAnim = null;
        if (_resourceName == "Wood") {
            tempAnim = woodTxtAnim;
        }else if (_resourceName == "Stone") {
            tempAnim = stoneTxtAnim;
        }else if (_resourceName == "Metal") {
            tempAnim = metalTxtAnim;
        }else if (_resourceName == "Gold") {
            tempAnim = goldTxtAnim;
        }
        // The resource text stays flagged as shown for 5 seconds, then is hidden again.
        tempAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(5f);
        tempAnim.SetBool("IsShow", false);
    }
    #endregion

    #region IEnumerator of toggle RefreshMode
    /// <summary>
    /// Changes the phase between "normal" and "attack" mode.
    /// </summary>
    /// <param name="_menuStatus">Menu status.</param>
    private void ChangePhase(string _menuStatus){
        // Entering defense closes the build menu first, so the build and combat controls are never
        // up together.
        if (_menuStatus == "Play-Defense") {
            //Ensure the building UI not shown.
            if (buildUIObj.GetComponent<Animator>().GetBool("IsShow")) {
                HideBuildMenu(true);
            }

            //Change bgm into battle bgm.
            if (enumBGM != null) {
                // The victory music coroutine is stopped before the battle music starts, so its
                // later steps cannot override the battle track.
                StopCoroutine(enumBGM);
            }
            // IeChangeMode runs up to its first yield before the MenuStatus assignment below. Its
            // later check for "Play-Normal" therefore sees "Play-Defense" and leaves it unchanged.
            StartCoroutine(IeChangeMode("Play-Attack"));
            AudioScript.audio.PlayBattleBGM();
        }else if (_menuStatus == "Play-Normal") {
            // The enumerator is kept in enumBGM so a later switch to defense can stop it.
            enumBGM = IeVictoryBGM();
            StartCoroutine(enumBGM);
        }
        //Manually changing the menu status to prevent error.
        InGameManager.manager.MenuStatus = _menuStatus;
    }

    /// <summary>
    /// The change mode IEnumerator.
    /// </summary>
    /// <param name="_menuStatus">(string) Menu Status</param>
    private IEnumerator IeChangeMode(string _menuStatus){
        //Toggle ChangeMode "normal" <-> "attack"
        if (_menuStatus == "Play-Attack") {
            //Shortcut skill
            int countSkillUnlocked = 0;
            // This counts the unlocked skills for the animator. For example, [true, false, true]
            // gives 2.
            for (int i = 0; i < InGameManager.manager.Player.CharacterInfo.SkillUnlocked.Length; i++) {
                if (InGameManager.manager.Player.CharacterInfo.SkillUnlocked[i]) {
                    countSkillUnlocked++;
                }
            }
            shortcutAnim.SetInteger("SkillUnlocked", countSkillUnlocked);
            shortcutAnim.SetBool("IsShow", true);

            //Disable interaction dialog.
            bool isInteract = shortcutAnim.GetBool("IsInteract");
            // An open interaction prompt is hidden for 0.25 seconds while the controls swap, and
            // brought back after the 0.75 second wait below.
            if (isInteract) {
                shortcutAnim.SetBool("IsInteract", false);
                yield return new WaitForSeconds(0.25f);
            }

            //Hide dialog.
            if (dialogUIObj.activeInHierarchy) {
                StartCoroutine(HideDialogUI());
            }

            //Character change mode to attack
            InGameManager.manager.Player.PlayerAttackScript.EnablePlayerAttack();
            // Build placement is turned off while attacking and back on in normal mode, so only
            // one of the two is active at a time.
            InGameManager.manager.Player.PlayerBuild.SetBuildPlace(false);

            //Set UI to represent attack or build.
            if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
                rightStick.GetComponent<Image>().sprite = swordmanAttackIcon;
                for (int i = 0; i < imgAttackImageIcon.Length; i++) {
                    imgAttackImageIcon[i].sprite = swordmanAttackIcon;
                }
            }else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
                rightStick.GetComponent<Image>().sprite = archerAttackIcon;
                for (int i = 0; i < imgAttackImageIcon.Length; i++) {
                    imgAttackImageIcon[i].sprite = archerAttackIcon;
                }
            }
            // This loop uses shortcutJoystick.Length as the bound for imgAimShortcutSkill and
            // imgAimShortcutIcon, so all three arrays must be at least that long.
            rightStick.transform.GetChild(0).GetComponent<Image>().enabled = false;
            for (int i = 0; i < shortcutJoystick.Length; i++) {
                imgAimShortcutSkill[i].transform.parent.gameObject.SetActive(false);
                imgAimShortcutIcon[i].gameObject.SetActive(false);
            }

            //Wait for 0.75 seconds.
            yield return new WaitForSeconds(0.75f);
            // IsInteract is restored only if it was set before the swap began.
            if (isInteract) {
                shortcutAnim.SetBool("IsInteract", true);
            }
            // The status is raised to "Play-Attack" only if it is still "Play-Normal". Any status
            // set during the 0.75 second wait, such as "Pause" or "Play-Defense", is kept.
            if (InGameManager.manager.MenuStatus == "Play-Normal") {
                InGameManager.manager.MenuStatus = "Play-Attack";
            }
            // Each shortcut joystick's rotation is reset so the aim left from the last fight does
            // not carry over.
            for (int i = 0; i < shortcutJoystick.Length; i++) {
                shortcutJoystick[i].transform.localEulerAngles = Vector3.zero;
            }
        }else if (_menuStatus == "Play-Normal") {
            //Shortcut skill
            shortcutAnim.SetBool("IsShow", false);
            InGameManager.manager.Player.PlayerAttackScript.DisablePlayerAttack();
            InGameManager.manager.Player.PlayerBuild.SetBuildPlace(true);

            //Wait for 0.5 seconds.
            yield return new WaitForSeconds(0.5f);
            // The status goes back to "Play-Normal" only if nothing else changed it during the 0.5
            // second wait.
            if (InGameManager.manager.MenuStatus == "Play-Attack") {
                InGameManager.manager.MenuStatus = "Play-Normal";
            }
        }
        yield return null;
    }

    /// <summary>
    /// The refresh mode IEnumerator.
    /// </summary>
    IEnumerator IeRefreshMode(){
        // A refresh only happens while the attack shortcuts are showing. It goes to normal, waits
        // the same 0.5 seconds that the normal switch uses, then goes back to attack.
        if (shortcutAnim.GetBool("IsShow")) {
            ChangeMode("Play-Normal");
            yield return new WaitForSeconds(0.5f);
            ChangeMode("Play-Attack");
        }
        yield return null;
    }
    #endregion

    #region IEnumerator of ExitMenu Script
    /// <summary>
    /// IEnumerator of show exit menu UI.
    /// </summary>
    IEnumerator IeShowExitMenu(){
        // The minimap is closed first so the two overlays never stack. A magnified map paused
        // the game, so the status it saved is put back first.
        if (isShowMinimap) {
            if (minimapUIAnim.GetBool("IsMinimapV2")) InGameManager.manager.MenuStatus = tempMenuStatus;
            CloseMinimap();
        }

        // Buttons are ignored for the 1 second fade so a second tap cannot start hide before show
        // is done.
        isBtnEnable = false;
        ExitObj.SetActive(true);
        blackScreenAnim.SetInteger("Fade", 1);
        ExitMenuAnim.SetBool("IsShow", true);

        yield return new WaitForSeconds(1f);
        // The status is saved only after the fade ends. IeHideExitMenu puts back whatever status
        // was current when the menu finished opening.
        tempStatus = InGameManager.manager.MenuStatus;
        InGameManager.manager.MenuStatus = "ExitMenu";
        isBtnEnable = true;
    }

    /// <summary>
    /// IEnumerator of hide exit menu UI.
    /// </summary>
    IEnumerator IeHideExitMenu(){
        // Buttons stay disabled until the panel is deactivated and the saved status is restored.
        isBtnEnable = false;
        ExitMenuAnim.SetBool("IsShow", false);
        blackScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(1f);
        ExitObj.SetActive(false);
        InGameManager.manager.MenuStatus = tempStatus;
        isBtnEnable = true;
    }
    #endregion

    #region IEnumerator of dialog script
    /// <summary>
    ///  IEnumerator of showing dialog UI.
    /// </summary>
    /// <returns>The dialog UI.</returns>
    /// <param name="_isShowDialogName">Show dialog name bool.</param>
    /// <param name="_text">Dialog text.</param>
    IEnumerator ShowDialogUI(bool _isShowDialogName, string _name, string _text){
        // Callers poll isDoneDialogText, so it is cleared before any typing starts.
        isDoneDialogText = false;
        txtDialogText.text = "";

        //Mengecek apakah dialog object sedang aktif atau tidak
        if (!dialogUIObj.activeInHierarchy) {
            // The panel, name and pause are set up only when the panel is not already open. Later
            // lines of the same conversation reuse the open panel and keep its name.
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsTextOnly", !_isShowDialogName);
            txtDialogName.text = _name;
            dialogUIAnim.SetBool("IsShow", true);

            //Membuat karakter berhenti.
            InGameManager.manager.MenuStatus = "Pause";

            //Disable the button for 0.25.
            isBtnEnable = false;
            // The camera focuses on the player with a fixed offset of (0, -1). The overload below
            // takes the offset as arguments.
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0f, -1f);

            //Menunggu 0.25 detik.
            yield return new WaitForSeconds(0.25f);
            isBtnEnable = true;
        }

        //Loop untuk character-character di dalam dialog text variable.
        for (int i = 0; i < _text.Length; i++) {
            // Sentence-ending punctuation gets a 0.05 second pause and other characters get 0.01
            // seconds. For example, "Hi." takes at least 0.01 + 0.01 + 0.05 = 0.07 seconds.
            txtDialogText.text += _text[i];

            //Membuat ada jeda pada ketika pengetikan text.
            if (_text[i] == '.' ||_text[i] == '?' || _text[i] == '!') {
                yield return new WaitForSeconds(0.05f);
            }else{
                yield return new WaitForSeconds(0.01f);
            }

            //Apabila tombol skip dialog ditekan ketika dialog text sedang berjalan. 
            if (isSkipDialogText) {
                // The skip flag is used up here so it does not also skip the next line. The full
                // text is shown right away.
                isSkipDialogText = false;
                txtDialogText.text = _text;
                break;
            }
        }

        //Menandakan bawha dialog sudah selesai.
        isDoneDialogText = true;
        yield return null;
    }

    /// <summary>
    ///  IEnumerator of showing dialog UI with a camera offset.
    /// </summary>
    /// <param name="_isShowDialogName">Show dialogg name bool...</param>
    /// <param name="_name">Dialog name.</param>
    /// <param name="_text">Dialog text.</param>
    /// <param name="_xPos">Camera offset X.</param>
    /// <param name="_yPos">Camera offset Y.</param>
    IEnumerator ShowDialogUI(bool _isShowDialogName, string _name, string _text, float _xPos, float _yPos){
        // Same as the overload above, except the camera offset comes from _xPos and _yPos.
        isDoneDialogText = false;
        txtDialogText.text = "";

        //Mengecek apakah dialog object sedang aktif atau tidak
        if (!dialogUIObj.activeInHierarchy) {
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsTextOnly", !_isShowDialogName);
            txtDialogName.text = _name;
            dialogUIAnim.SetBool("IsShow", true);

            //Membuat karakter berhenti.
            InGameManager.manager.MenuStatus = "Pause";

            //Disable the button for 0.25.
            isBtnEnable = false;
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, _xPos, _yPos);

            //Menunggu 0.25 detik.
            yield return new WaitForSeconds(0.25f);
            isBtnEnable = true;
        }

        //Loop untuk character-character di dalam dialog text variable.
        for (int i = 0; i < _text.Length; i++) {
            txtDialogText.text += _text[i];

            //Membuat ada jeda pada ketika pengetikan text.
            if (_text[i] == '.' ||_text[i] == '?' || _text[i] == '!') {
                yield return new WaitForSeconds(0.05f);
            }else{
                yield return new WaitForSeconds(0.01f);
            }

            //Apabila tombol skip dialog ditekan ketika dialog text sedang berjalan. 
            if (isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = _text;
                break;
            }
        }

        //Menandakan bawha dialog sudah selesai.
        isDoneDialogText = true;
        yield return null;
    }

    /// <summary>
    ///  IEnumerator of destroying/hidding dialog UI.
    /// </summary>
    IEnumerator HideDialogUI(){
        dialogUIAnim.SetBool("IsShow", false);
        // The camera goes back to following the player with its default offset.
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        yield return new WaitForSeconds(0.25f);
        // The panel is deactivated only after the 0.25 second hide animation has played.
        dialogUIObj.SetActive(false);
        // The status is always set to "Play-Normal", whatever it was before the dialog opened.
        InGameManager.manager.MenuStatus = "Play-Normal";
    }
    #endregion

    #region IEnumerator of Minimap
    /// <summary>
    ///  IEnumerator of open/close minimap (full map).
    /// </summary>
    IEnumerator IeShowMinimap(){
        // Each call moves one step through a cycle: closed, then open, then magnified, then closed
        // again.
        if (!isShowMinimap) {
            //Open full map.
            minimapUIObj.SetActive(true);
            minimapUIAnim.SetBool("IsMinimap", true);
            isShowMinimap = true;
        }else if (isShowMinimap) {
            if (minimapUIAnim.GetBool("IsMinimap") && !minimapUIAnim.GetBool("IsMinimapV2")) {
                //Magnify the clock map
                minimapUIAnim.SetBool("IsMinimapV2", true);
                isBtnEnable = false;
                // The status is saved before pausing so that closing from the magnified view can
                // put it back.
                tempMenuStatus = InGameManager.manager.MenuStatus;
                InGameManager.manager.MenuStatus = "Pause";
                yield return new WaitForSeconds(0.25f);
                isBtnEnable = true;
            }else if (minimapUIAnim.GetBool("IsMinimap") && minimapUIAnim.GetBool("IsMinimapV2")) {
                //Close all full map.
                minimapUIAnim.SetBool("IsMinimap", false);
                minimapUIAnim.SetBool("IsMinimapV2", false);
                CloseAllIconInformation();
                isShowMinimap = false;
                minimapUIObj.SetActive(false);
                // Closing from the magnified view restores the saved status. CloseMinimap
                // leaves MenuStatus as it is; the exit menu restores it before calling it.
                InGameManager.manager.MenuStatus = tempMenuStatus;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Close the minimap UI.
    /// </summary>
    private void CloseMinimap(){
        // Both animator flags are cleared so the next open starts at the first step of the cycle.
        minimapUIAnim.SetBool("IsMinimap", false);
        minimapUIAnim.SetBool("IsMinimapV2", false);
        CloseAllIconInformation();
        isShowMinimap = false;
        minimapUIObj.SetActive(false);
    }

    /// <summary>
    /// Closed icon information UI.
    /// </summary>
    private void CloseAllIconInformation(){
        for (int i = 0; i < iconInformationAnim.Length; i++) {
            iconInformationAnim[i].SetBool("IsShow", false);
        }
    }
    #endregion

    #region IENumerator of story scene 1
    /// <summary>
    /// IEnumerator of story chapter 1 scene 1, show a prolougue.
    /// </summary>
    IEnumerator IeStoryChapter1Scene1(){
        // The game is paused for the whole prologue, so the player cannot act behind the black
        // screen.
        InGameManager.manager.MenuStatus = "Pause";

        //Activate black screen
        storyBlackScreenAnim.gameObject.SetActive(true);
        storyBlackScreenAnim.SetInteger("Fade", 2);
        // Music and ambient sound are muted under the black screen and turned back up once the
        // scene is set.
        AudioScript.audio.SetBGMVolume(0f, false);
        AudioScript.audio.SetOtherAudioSource(InGameManager.manager.AmbientSounds, 0f);
        ChangeMode("Play-Normal");
        InGameManager.manager.HideSpawnEnemyTerritorialScript();
        InGameManager.manager.StoryObjectChapter1[0].SetActive(true);
        InGameManager.manager.StoryObjectChapter1[1].SetActive(true);

        //Hiding
        for (int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive(false);
        }

        //Wait for 1 second
        yield return new WaitForSeconds(1f);
        // The prologue has nine lines, each shown for 3 seconds with 0.75 seconds between them.
        // With the first 1 second wait, that is about 1 + 27 + 6 = 34 seconds before the white
        // fade.
        AudioScript.audio.SetBGMVolume(AudioScript.audio.BGMVolume, false);
        AudioScript.audio.PlayPrologueBGM();
        txtPrologue.text = "I feel like...";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "I make a big mistake..";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "The pain that I felt";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "Regrets...";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "Thats all I can think of";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "Perhaps revenge that I seek";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "This feeling keep on calling";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "This time";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "I'll do whatever it takes";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        txtPrologue.text = "To make it right.";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        whiteScreenAnim.SetInteger("Fade", 2);
        AudioScript.audio.FadeOutMusicSound();

        //Wait for 2 seconds.
        yield return new WaitForSeconds(2f);
        storyBlackScreenAnim.SetInteger("Fade", 0);

        //Wait for 0.5 seconds.
        yield return new WaitForSeconds(0.5f);

        //Stop skip prologue IEnumerator.
        if (enumHideSkipPrologue != null) {
            // The skip-hint timer is stopped so it cannot clear isSkipPrologue after the prologue
            // has already ended.
            StopCoroutine(enumHideSkipPrologue);
        }

        //Hide the UI and other GameObject.
        whiteScreenAnim.SetInteger("Fade", 0);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        txtTouchAgainToSkip.SetBool("IsShow", false);
        // The NavMeshAgent is disabled before the teleport so the agent does not pull the player
        // back to its old spot on the navmesh.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = false;
        Vector3 tempPos = InGameManager.manager.Player.transform.localPosition;
        tempPos.x = -8.75f;
        tempPos.y = 23.79f;
        InGameManager.manager.Player.transform.transform.localPosition = tempPos;
        // The camera moves to the player's new world X and Z but keeps its own height.
        tempPos = InGameManager.manager.Player.transform.transform.position;
        tempPos.y = Camera.main.transform.position.y;
        Camera.main.transform.position = tempPos;

        //NPC appearance changed.
        NavMeshAgent tempNPCAgent = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        // The NPC's agent is turned off only while it is moved and then turned back on, so it
        // starts moving from the new position.
        tempNPCAgent.enabled = false;
        tempPos = tempNPCAgent.transform.localPosition;
        tempPos.x = 2.26f;
        tempPos.y = -0.094f;
        tempNPCAgent.transform.localPosition = tempPos;
        tempNPCAgent.enabled = true;

        //Character appearance changed.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        // The movement stick is centred so no old input carries into the scene.
        analogJoystick.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        //Wait for 0.5 seconds.
        yield return new WaitForSeconds(0.5f);
        InGameManager.manager.Player.UIPlayer.ShowWarningAnim();
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
        AudioScript.audio.SetOtherAudioSource(InGameManager.manager.AmbientSounds, DatabaseManager.manager.SFXVolume);
        AudioScript.audio.PlayInGame(InGameManager.manager.AmbientSounds);
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        // Story progress is set to chapter 1, scene 2 before the scene is shown.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 2;
        // The next scene starts only if the game is still paused. Any other status means something
        // else has taken control.
        if (InGameManager.manager.MenuStatus == "Pause") {
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        }

        yield return null;
    }

    /// <summary>
    /// IEnumerator of skip chapter 1 scene 1.
    /// </summary>
    IEnumerator IeSkipPrologue(){
        // The same progress values are written here as at the end of the full prologue, so
        // skipping ends in the same state as watching it.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 2;
        // The running prologue coroutine is stopped first, so its timed text and audio calls
        // cannot fire over the skip sequence.
        StopCoroutine(enumPrologStory);

        //Stop skip prologue IEnumerator.
        if (enumHideSkipPrologue != null) {
            StopCoroutine(enumHideSkipPrologue);
        }

        //Hiding all UI and GameObjects.
        InGameManager.manager.MenuStatus = "Pause";
        storyBlackScreenAnim.gameObject.SetActive(true);
        storyBlackScreenAnim.SetInteger("Fade", 2);
        AudioScript.audio.SetBGMVolume(0f, false);
        AudioScript.audio.SetOtherAudioSource(InGameManager.manager.AmbientSounds, 0f);
        ChangeMode("Play-Normal");
        InGameManager.manager.HideSpawnEnemyTerritorialScript();
        InGameManager.manager.StoryObjectChapter1[0].SetActive(true);
        InGameManager.manager.StoryObjectChapter1[1].SetActive(true);

        //Hiding tutorial UI.
        for (int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive(false);
        }

        //Ensure the prolougue is hidden.
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        txtTouchAgainToSkip.SetBool("IsShow", false);
        whiteScreenAnim.SetInteger("Fade", 2);
        AudioScript.audio.FadeOutMusicSound();

        //Wait for 2 seconds.
        yield return new WaitForSeconds(2f);
        storyBlackScreenAnim.SetInteger("Fade", 0);

        //Wait for 0.5 seconds.
        yield return new WaitForSeconds(0.5f);

        //Hide the UI and other GameObject.
        whiteScreenAnim.SetInteger("Fade", 0);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = false;
        Vector3 tempPos = InGameManager.manager.Player.transform.localPosition;
        tempPos.x = -8.75f;
        tempPos.y = 23.79f;
        InGameManager.manager.Player.transform.transform.localPosition = tempPos;
        tempPos = InGameManager.manager.Player.transform.transform.position;
        tempPos.y = Camera.main.transform.position.y;
        Camera.main.transform.position = tempPos;

        //NPC appearance changed.
        NavMeshAgent tempNPCAgent = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        tempNPCAgent.enabled = false;
        tempPos = tempNPCAgent.transform.localPosition;
        tempPos.x = 2.26f;
        tempPos.y = -0.094f;
        tempNPCAgent.transform.localPosition = tempPos;
        tempNPCAgent.enabled = true;

        //Character appearance changed.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        analogJoystick.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        //Wait for 0.5 seconds.
        yield return new WaitForSeconds(0.5f);
        InGameManager.manager.Player.UIPlayer.ShowWarningAnim();
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
        AudioScript.audio.SetOtherAudioSource(InGameManager.manager.AmbientSounds, DatabaseManager.manager.SFXVolume);
        AudioScript.audio.PlayInGame(InGameManager.manager.AmbientSounds);
        if (InGameManager.manager.MenuStatus == "Pause") {
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        }

        yield return null;
    }

    /// <summary>
    /// IEnumerator of hiding skip prologue UI.
    /// </summary>
    IEnumerator IeHideSkipPrologue(){
        // The "touch again to skip" hint stays open for 3 seconds. After that, the skip must be
        // armed again.
        yield return new WaitForSeconds(3f);

        //Hiding the skip text...
        isSkipPrologue = false;
        txtTouchAgainToSkip.SetBool("IsShow", false);
    }

    /// <summary>
    ///  IEnumerator chapter 1 scene 2 part 1, After screen fade of the black.
    /// </summary>
    IEnumerator IeStoryChapter1Scene2Part1(){
        //Wait one frame and activate the GameObject Spawn Enemy Territorial.
        yield return new WaitForEndOfFrame();
        // This waits one frame first so the story objects are active before the spawner on
        // StoryObjectChapter1[2] is enabled.
        InGameManager.manager.HideSpawnEnemyTerritorialScript();
        InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;

        //Setting the player and the main camera which is don't have much value different in Y.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = false;
        Vector3 tempPos = InGameManager.manager.Player.transform.localPosition;
        tempPos.x = -8.75f;
        tempPos.y = 23.79f;
        InGameManager.manager.Player.transform.transform.localPosition = tempPos;
        tempPos = InGameManager.manager.Player.transform.transform.position;
        tempPos.y = Camera.main.transform.position.y;
        Camera.main.transform.position = tempPos;

        //NPC appearance changed.
        NavMeshAgent tempNPCAgent = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        tempNPCAgent.enabled = false;
        tempPos = tempNPCAgent.transform.localPosition;
        tempPos.x = 2.26f;
        tempPos.y = -0.094f;
        tempNPCAgent.transform.localPosition = tempPos;
        tempNPCAgent.enabled = true;

        //Wait one frame.
        yield return new WaitForEndOfFrame();

        //Paused the game during dialog text.
        InGameManager.manager.MenuStatus = "Pause";
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

        //Hiding all tutorial UI.
        for (int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive(false);
        }
        // The dialog panel is opened by hand here instead of through ShowDialogUI, and the speaker
        // name is taken from the player.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);

        //Reset dialog text.
        txtDialogText.text = "";

        //Ensure the player is pause.
        InGameManager.manager.MenuStatus = "Pause";

        //Disable button for 0.5.
        isBtnEnable = false;
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0f, -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;

        //Set the story button.
        buttonScript.InteractButtonKind = "Story";

        //-------------------- //
        //Character 1 : Where am I?//
        string text = "Where am I?";
        txtDialogText.text = "";
        for (int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];

            //Membuat ada jeda pada ketika pengetikan text.
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(0.05f);
            } else {
                yield return new WaitForSeconds(0.01f);
            }

            //Apabila tombol skip dialog ditekan ketika dialog text sedang berjalan. 
            if (isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            // The extra frame per character makes the typing here slightly slower than in
            // ShowDialogUI.
            yield return null;
        }
        isDoneDialogText = true;
        //Wait until button get pressed.
        while (isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        //Character 1 : What just happened?//
        text = "What just happened?";
        txtDialogText.text = "";
        for (int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];

            //Membuat ada jeda pada ketika pengetikan text.
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(0.05f);
            } else {
                yield return new WaitForSeconds(0.01f);
            }

            //Apabila tombol skip dialog ditekan ketika dialog text sedang berjalan. 
            if (isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        //Wait until button get pressed.
        while (isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        //Character 1 : I'll Try to find my way.//
        text = "I'll try to find my way.";
        txtDialogText.text = "";
        for (int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];

            //Membuat ada jeda pada ketika pengetikan text.
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(0.05f);
            } else {
                yield return new WaitForSeconds(0.01f);
            }

            //Apabila tombol skip dialog ditekan ketika dialog text sedang berjalan. 
            if (isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        //Wait until button get pressed.
        while (isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        //Disable the dialog UI.
        dialogUIAnim.SetBool("IsShow", false);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        // Buttons are blocked for the 0.5 second close so one tap cannot both close the dialog and
        // do something in the game.
        isBtnEnable = false;

        //Ensure the player is able to do something after 0.5 seconds.
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";
        // The first tutorial is shown only after control has been handed back with "Play-Normal".
        tutorialUIList[0].SetActive(true);
        analogJoystick.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        //Wait for 0.1 seconds.
        yield return new WaitForSeconds(0.1f);
        ShowTutorial(0);

        yield return null;
    }
    #endregion
}
