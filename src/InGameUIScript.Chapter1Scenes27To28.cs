/*
 * Plays two scripted story sequences as coroutines on the in-game UI. Scene 27 part 2 walks an NPC
 * to a marker and runs a dialog in which each line types out one character at a time and then
 * waits for the player to dismiss it. It then walks both characters, continues the dialog, sends
 * the NPC away through a second coroutine, restores the tutorial UI, records scene 28 in the
 * player's progress and activates story object 12. Scene 28 part 2 uses that object to walk the
 * player to a marker, then records scene 29 and hands off to StoryUIRepresentativeScene. Both
 * sequences share the dialog flags isSkipDialogText, isDoneDialogText and isBtnEnable with other
 * code in the class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour {
    #region Intro

    #region Story Chapter 1 - Scene 27
    /// <summary>
    /// Runs the scene 27 cutscene from start to finish and hands control back to normal play. It
    /// leaves the player's progress at chapter 1, scene 28, part 1. It locates every NPC, waypoint
    /// and follow-up object by fixed child indexes under StoryObjectChapter1 entries, so the scene
    /// prefab hierarchy must keep that shape.
    /// </summary>
    IEnumerator IeStoryChapter1Scene27Part2() {
        // Waits one frame end before touching audio or UI, so the sequence starts from a finished
        // frame.
        yield return new WaitForEndOfFrame();
        AudioScript.audio.PlayVictoryBGM();
        // Lets the victory music play for three seconds before ambient sounds take over.
        yield return new WaitForSeconds(3f);
        AudioScript.audio.PlayInGame(InGameManager.manager.AmbientSounds);

        // The UI mode is set to Play-Normal while MenuStatus is set to "Pause" for the length of
        // the cutscene. MenuStatus goes back to "Play-Normal" near the end of this method.
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        // Hides every tutorial UI element while the cutscene runs. Only elements 0 to 4 are turned
        // back on when it ends.
        for(int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive(false);
        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // The NPC agent sits at child(0).child(0) of story object 11. Child(1) of the same object
        // holds its waypoints: index 0 is the approach point, 1 the spot it walks to during the
        // confrontation, and 2 the exit used by IeRhazienShadeLeave.
        NavMeshAgent rhazienMemberAgent = InGameManager.manager.StoryObjectChapter1[11].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

        // The agent must be enabled before a destination can be given to it.
        rhazienMemberAgent.enabled = true;

        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[11].transform.GetChild(1).GetChild(0).transform.position;
        rhazienMemberAgent.destination = tempDes;

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform);

        // This short pause gives the agent time to compute its path. Reading remainingDistance
        // right after setting a destination can return a value that ends the wait loop at once.
        yield return new WaitForSeconds(0.1f);

        // Polls each physics step until the NPC is within 0.1 units of the approach marker. The
        // same pattern is used for every walk in this file.
        while(rhazienMemberAgent.remainingDistance > 0.1f) {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        // isBtnEnable and InteractButtonKind = "Story" are set again before every dialog line.
        // This keeps the interact button advancing the story rather than doing any other action.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = "Rhazien Shade Member";
        txtDialogText.text = string.Empty;

        // From here on, each dialog line points the camera with the three-argument SetTarget at
        // whoever is speaking. The plain single-argument form is used only when the scene returns
        // to normal play.
        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);
        // The agent is switched off once it has arrived, so it stays put while the dialog
        // animation plays.
        rhazienMemberAgent.enabled = false;
        rhazienMemberAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        yield return new WaitForSeconds(0.5f);

        buttonScript.InteractButtonKind = "Story";

        string text = "The chief wouldn't like this.";
        txtDialogText.text = string.Empty;
        // Typewriter effect: each character is appended and followed by a wait. The wait is 0.05 s
        // after '.', '?' or '!' and 0.01 s after any other character, plus one extra frame. For
        // example, "Ohh.. No." has 9 characters, 3 of them periods: 3×0.05 + 6×0.01 = 0.21 s of
        // waits, plus about nine frames.
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            // The skip flag is only checked after a character's wait. When it is set, the full
            // line is shown at once and the flag is cleared, so the next line is not skipped as
            // well.
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        // Marks the line as fully shown and blocks until other code sets isDoneDialogText back to
        // false; nothing in this method clears it. The BGM volume is reapplied every frame so that
        // volume changes made during the wait take effect.
        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The camera switches to the player for the reply. Every line that follows swaps the
        // camera target and name label the same way before typing.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Who's there!?";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Ohh.. No.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Plays the dialog hide animation and waits half a second before deactivating the panel,
        // so the animation is not cut off.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(.5f);
        dialogUIObj.SetActive(false);
        yield return new WaitForEndOfFrame();

        rhazienMemberAgent.enabled = true;
        // The player is given speed 3 and the NPC speed 2, so the player closes the gap while the
        // NPC walks to its second waypoint.
        playerAgent.enabled = true;
        playerAgent.speed = 3f;
        rhazienMemberAgent.speed = 2f;

        tempDes = InGameManager.manager.StoryObjectChapter1[11].transform.GetChild(1).GetChild(1).position;
        rhazienMemberAgent.destination = tempDes;
        // The player aims for a point 0.75 units along x from the NPC's current position. For
        // example, with the NPC at x = 10 the player's destination is x = 10.75.
        tempDes = rhazienMemberAgent.transform.position;
        tempDes.x += 0.75f;
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // The NPC keeps moving, so the player's destination is recomputed every frame from the
        // NPC's latest position. The loop ends when the player is within 0.1 units of that moving
        // point.
        while(playerAgent.remainingDistance > 0.1f) {
            tempDes = rhazienMemberAgent.transform.position;
            tempDes.x += 0.75f;
            playerAgent.destination = tempDes;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.1f);

        // Halts the NPC wherever it is at the moment the player catches up, which may be before it
        // reaches its second waypoint.
        rhazienMemberAgent.Stop();

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        // Both agents are disabled so the characters stand still for the face-to-face dialog.
        // MoveLeft and MoveRight are played on the player and the NPC respectively.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        rhazienMemberAgent.enabled = false;
        rhazienMemberAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        yield return new WaitForSeconds(0.5f);

        buttonScript.InteractButtonKind = "Story";

        text = "Well, what do we have here?";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "I will never speak!";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Really?";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // An empty name label is used for narration lines that describe actions rather than
        // speech.
        txtDialogName.text = string.Empty;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "You tickle Rhazien Shade Member.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "STOPP IT!! I WILL TALK!!";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Good, first I want to know why you attack Tiverton.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Well the Chief is mad, because you killed Dorzan.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "I see, where's the Cheif now?";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "I can't tell you.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = string.Empty;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "You tickle Rhazien Shade member so hard.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "STOP IT!! OKAY!! I WILL TELL YOU.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = string.Empty;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "You stop tickle him.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(rhazienMemberAgent.transform, 0f, -1f);

        txtDialogName.text = "Rhazien Shade Member";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "This is the information I only have. The Chief is meeting somebody in Lost City, but I don't know who.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "That's okay, thanks. Now go, scram!";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Runs the NPC's exit as a separate coroutine. It walks away while the player's final line
        // is typed and dismissed, instead of holding up this sequence.
        StartCoroutine(IeRhazienShadeLeave(rhazienMemberAgent));

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Now, I should prepare myself. Then settle this thing with Rhazien Shade.";
        txtDialogText.text = string.Empty;
        for(int i = 0; i < text.Length; i++) {
            txtDialogText.text += text[i];
            if(text[i] == '.' || text[i] == '?' || text[i] == '!') {
                yield return new WaitForSeconds(.05f);
            } else {
                yield return new WaitForSeconds(.01f);
            }
            if(isSkipDialogText) {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while(isDoneDialogText) {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Hides the dialog panel with the same animate-then-deactivate delay used earlier, then
        // gives the camera back to the player with default follow settings.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(.5f);
        dialogUIObj.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // Restores only tutorial elements 0 to 4, even though all of them were hidden at the
        // start. This requires tutorialUIList to hold at least five entries.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        // Waits a frame after restoring the UI, then disables the player's agent so the player is
        // moved by normal controls again.
        playerAgent.enabled = false;

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // MenuStatus goes from "Pause" back to "Play-Normal", returning control to the player.
        InGameManager.manager.MenuStatus = "Play-Normal";

        // Puts the on-screen joystick back at its stored start position, so no leftover stick
        // offset carries into play.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        {
            // Records progress as chapter 1, scene 28, part 1 in the player's CharacterInfo.
            CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 28;
            tempPlayer.StoryPart = 1;

            // Activates story object 12, which IeStoryChapter1Scene28Part2 reads for its
            // characters and its destination marker.
            InGameManager.manager.StoryObjectChapter1[12].SetActive(true);

            yield return null;
        }
    }

    /// <summary>
    /// Walks the given NPC agent to the exit marker at child(1).child(2) of story object 11, then
    /// deactivates its GameObject. It runs alongside the main scene 27 coroutine and touches no
    /// dialog state.
    /// </summary>
    IEnumerator IeRhazienShadeLeave(NavMeshAgent _rhazienMemberAgent) {
        // The agent was disabled for the dialog, so it is re-enabled here before a new destination
        // is set.
        _rhazienMemberAgent.enabled = true;

        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[11].transform.GetChild(1).GetChild(2).position;
        _rhazienMemberAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // Uses the same 0.1-unit arrival check and physics-step polling as the other walks. The
        // extra 0.1 s waits before and after let the path settle.
        while(_rhazienMemberAgent.remainingDistance > 0.1f) {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // Deactivates the whole NPC object once it reaches the exit, removing it from the scene.
        _rhazienMemberAgent.gameObject.SetActive(false);
    }
    #endregion
    #endregion

    #region Story Chapter 1 - Scene 28
    /// <summary>
    /// Runs the scene 28 cutscene. It walks the player slowly to a marker under story object 12,
    /// then records chapter 1, scene 29 and calls StoryUIRepresentativeScene. Story object 12 must
    /// already be active, which IeStoryChapter1Scene27Part2 ensures at its end.
    /// </summary>
    IEnumerator IeStoryChapter1Scene28Part2() {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // As in scene 27, MenuStatus is set to "Pause" while the player is moved by the script.
        // This method does not set it back itself.
        InGameManager.manager.MenuStatus = "Pause";

        for(int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive(false);
        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Both character agents are found by fixed child paths under child(1) of story object 12.
        // They are not used for movement: one object is hidden and the other only has a script
        // disabled.
        NavMeshAgent damienAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent estellaAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();

        // Hides the second character and disables DamienTrevilScript on the first, so neither acts
        // during this walk.
        estellaAgent.gameObject.SetActive(false);
        damienAgent.GetComponent<DamienTrevilScript>().enabled = false;
        // Makes the player's Rigidbody kinematic so physics does not push against the agent while
        // it drives the player. The agent is then enabled at a slow speed of 1.
        playerAgent.GetComponent<Rigidbody>().isKinematic = true;
        playerAgent.enabled = true;
        playerAgent.speed = 1f;

        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(2).GetChild(0).position;
        // The destination is child(2).child(0) of story object 12.
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // Waits, one physics step at a time, until the player is within 0.1 units of the marker.
        while(playerAgent.remainingDistance > 0.1f) {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // Returns the camera to the player with default follow settings, then waits a frame before
        // disabling the agent.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        yield return new WaitForEndOfFrame();
        playerAgent.enabled = false;
        // Resets the on-screen joystick to its start position, as at the end of scene 27.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        {
            // Sets progress to chapter 1, scene 29, part 1.
            CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 29;
            tempPlayer.StoryPart = 1;
            // Passes the new chapter and scene numbers (1 and 29) to StoryUIRepresentativeScene,
            // which decides what shows next.
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
            yield return null;
        }
    }
    #endregion
}
