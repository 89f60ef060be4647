/*
 * Three coroutines of the InGameUIScript partial class run the Chapter 1 scene 14 to 16 story
 * sequence: a three-leg chase of Dorzan's NavMeshAgent, a spoken exchange, and the switch into
 * combat. Each coroutine drives the player and Dorzan agents, the camera and the dialog panel
 * through fixed steps. Every line of text is typed out character by character. The coroutine then
 * waits for isDoneDialogText to be cleared by other code in the class, and isSkipDialogText cuts
 * the typing short. Scene 14 and scene 15 each end by writing the next chapter, scene and part and
 * calling StoryUIRepresentativeScene. Scene 16 ends by enabling Dorzan's own script and entering
 * attack mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour {

    #region Story Chapter 1
    /*
     * Kind of Coroutine: Chapter 1 scene 14 -> Story Sequence Part 2,
     */
    IEnumerator IeStoryChapter1Scene14Part2() {

        // The coroutine yields once before touching the UI, so the setup below runs only after the
        // current frame has finished.
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // MenuStatus is set to "Pause" here, and the final step checks for that value before
        // moving on to the next scene. If other code changes it during the sequence, the hand-off
        // is skipped.
        InGameManager.manager.MenuStatus = "Pause";

        // Every tutorial UI object is hidden for the cutscene; scene 16 re-enables the first five.
        for (int a = 0; a < tutorialUIList.Length; a++) {

            tutorialUIList[a].SetActive(false);

        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Dorzan's agent sits three levels below child 0 of StoryObjectChapter1 entry 8. His
        // DorzanScript is switched off so only this coroutine moves him, and scene 16 switches it
        // back on.
        NavMeshAgent dorzanAgent = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        dorzanAgent.GetComponent<DorzanScript>().enabled = false;
        dorzanAgent.enabled = false;
        // Both agents are disabled before the transforms are moved, because an active NavMeshAgent
        // would keep driving its transform from its own position on the mesh.
        playerAgent.enabled = false;

        /*Set the player and Dorzan position*/
        Vector3 tempPos = playerAgent.transform.localPosition;
        // Only x and y are overwritten; z keeps whatever the player's local position already had.
        tempPos.x = 14.98f;
        tempPos.y = -17.93f;
        playerAgent.transform.localPosition = tempPos;

        // The move is applied to the agent's grandparent (child 0 of child 0), so the agent object
        // travels with it.
        tempPos = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).transform.localPosition;
        tempPos.x = 11.06f;
        tempPos.y = -22.1f;
        InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).transform.localPosition = tempPos;

        // The short wait lets the new positions settle before the agents are switched back on and
        // start from there.
        yield return new WaitForSeconds(0.1f);
        /*--------------------------*/

        dorzanAgent.enabled = true;
        playerAgent.enabled = true;

        dorzanAgent.speed = 3.25f;
        // Dorzan runs faster than the player (3.25 against 3), so the player cannot catch him
        // while both are moving on the chase legs below.
        playerAgent.speed = 3;

        /*Player NavMesh move*/
        Vector3 tempDes = dorzanAgent.transform.position;
        // The player is sent to a point 3 units along +x from Dorzan's current world position, not
        // onto Dorzan himself.
        tempDes.x += 3;
        playerAgent.destination = tempDes;

        // The pause gives the agent time to compute the new path. Reading remainingDistance right
        // after setting a destination can give a stale value and end the loop below early.
        yield return new WaitForSeconds(0.1f);
        /*-------------------*/

        /*Yield until the player reached the destination*/
        while (playerAgent.remainingDistance > 0.1f) {

            // Arrival is checked once per physics step and counts as reached within 0.1 units.
            yield return new WaitForFixedUpdate();

        } /*-------------------------------------------------------*/

        /*Show Player dialog*/
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        // isBtnEnable plus the "Story" button kind put the interact button into dialog-advance use
        // for the lines that follow.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);
        /*--------------------*/

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        yield return new WaitForSeconds(0.5f);

        // The camera target is set again after the panel's half-second show animation, with the
        // same arguments used throughout dialog.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        /*Player Dialog*/
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        string text;

        text = "Hey!! Stop!!";

        txtDialogText.text = string.Empty;
        /*-------------*/

        dorzanAgent.enabled = true;
        playerAgent.enabled = true;

        // Dorzan Move
        tempDes = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(0).transform.position;
        dorzanAgent.destination = tempDes;

        // Each character is appended and followed by a pause: 0.05 s after '.', '?' or '!', and
        // 0.01 s otherwise, plus one more frame. "Hey!! Stop!!" has 12 characters, four of them
        // '!', so it takes at least 4×0.05 + 8×0.01 = 0.28 s plus 12 frames.
        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            // The skip flag is read only after the pause for the current character. A skip
            // therefore takes effect on the next step: it clears the flag, shows the full line and
            // stops typing.
            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------*/

        // Setting isDoneDialogText marks the line as fully shown; the loop below only ends when
        // other code clears it, which is the player confirming the line.
        isDoneDialogText = true;

        while (isDoneDialogText) {

            // While waiting, the background music volume is reapplied from DatabaseManager every
            // frame.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        // The panel's hide animation gets half a second to play before the object is deactivated.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        // The single-argument SetTarget form is used when control returns to the chase, as opposed
        // to the three-argument form used while dialog is open.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.1f);

        // Until Dorzan is within 0.1 units of his waypoint, the player's destination is re-aimed
        // at Dorzan's current position every physics step, so the player trails him.
        while (dorzanAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

            playerAgent.destination = dorzanAgent.transform.position;

        }

        tempDes = dorzanAgent.transform.position;
        // Once Dorzan stops, the player is sent to a point 4 units along +x from him, one unit
        // farther than the opening approach.
        tempDes.x += 4;
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        while (playerAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

        }

        /*Show player dialog*/
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);
        /*-------------------*/

        yield return new WaitForSeconds(0.5f);

        // The agents are frozen only after the half-second wait, unlike the first exchange where
        // they froze before it.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        /*Player Dialog*/
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        // In this second exchange Dorzan's move order comes after the line has finished typing,
        // but before the player confirms it.
        text = "Hey!! I said stop!";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------*/

        isDoneDialogText = true;

        dorzanAgent.enabled = true;
        playerAgent.enabled = true;

        // Dorzan Move
        tempDes = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(1).transform.position;
        // The second waypoint is child 1, child 1 of entry 8.
        dorzanAgent.destination = tempDes;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.1f);

        while (dorzanAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

            playerAgent.destination = dorzanAgent.transform.position;

        }

        tempDes = dorzanAgent.transform.position;
        // This leg ends with the player 3 units along -z from Dorzan instead of along x, matching
        // the backward and forward animations chosen below.
        tempDes.z -= 3;
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        while (playerAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

        }

        /*Show player dialog*/
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);
        /*-------------------*/

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        yield return new WaitForSeconds(.5f);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        /*Player Dialog*/
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        // In the third exchange Dorzan is sent to child 1, child 2 of entry 8 before typing
        // starts, as in the first exchange.
        text = "Where are you going?! I will chase you!";

        txtDialogText.text = string.Empty;

        dorzanAgent.enabled = true;
        playerAgent.enabled = true;

        // Dorzan Move
        tempDes = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(2).transform.position;
        dorzanAgent.destination = tempDes;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.1f);

        while (dorzanAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

            playerAgent.destination = dorzanAgent.transform.position;

        }
        tempDes = dorzanAgent.transform.position;
        // After the last chase leg the player again stops 4 units along +x from Dorzan.
        tempDes.x += 4;
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        while (playerAgent.remainingDistance > 0.1f) {

            yield return new WaitForFixedUpdate();

        }

        // No dialog is shown here: after a short pause both agents are frozen facing each other,
        // and the scene hands over.
        yield return new WaitForSeconds(0.1f);

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        // The on-screen stick is moved back to its stored start position before the next scene
        // begins.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        // The progress fields are set to chapter 1, scene 15, part 1, and those same chapter and
        // scene values are passed to StoryUIRepresentativeScene below.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 15;
        tempPlayer.StoryPart = 1;

        if (InGameManager.manager.MenuStatus == "Pause") {

            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

        }

        yield return null;

    }

    /*
   * Kind of Coroutine: Chapter 1 scene 15 -> Story Sequence Part 1,
   */
    IEnumerator IeStoryChapter1Scene15Part1() {

        // Scene 15 opens with the same mode and pause setup as scene 14, but Dorzan's agent stays
        // wherever the chase left it.
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        for (int a = 0; a < tutorialUIList.Length; a++) {

            tutorialUIList[a].SetActive(false);

        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent dorzanAgent = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        // Dorzan's script is disabled again so it cannot move him during the conversation; the
        // agents are disabled a few steps later.
        dorzanAgent.GetComponent<DorzanScript>().enabled = false;

        /*Dorzan Dialog*/
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = "Dorzan";

        txtDialogText.text = string.Empty;

        // The camera follows whoever is speaking. Each line below re-targets it to Dorzan or to
        // the player before the name and text are set.
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);
        /*-------------*/

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        // The half-second wait covers the panel's show animation before the first line starts
        // typing.
        yield return new WaitForSeconds(.5f);

        buttonScript.InteractButtonKind = "Story";

        // This and every following line use the same typewriter-and-confirm pattern as scene 14,
        // each needing its own confirmation before the next begins.
        string text = "Greetings friend, long time no see.";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        }

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        // Nothing hides the panel between lines: only the speaker name, the text and the camera
        // target change from one line to the next.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        /*Player Dialog*/
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Who are you? How did you know me";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Some question you got there.";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        // Two Dorzan lines follow each other here, so the name and camera target are simply set to
        // the same values again.
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "My name is Dorzan, I am one of the knight from Rhazien Shade.";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        /*Player Dialog*/
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        text = "What is Rhazien Shade?";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "You don't remember, do you?";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "You were one of the fierce member of Rhazien Shade, don't you remember how many towns you have destroyed?";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1);

        /*Player Dialog*/
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "I don't remember, and I would never do such a thing.";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        /*
         * Change the player status to chapter 1 scene 16 part 1
         */
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // After the player's last reply, progress is set to chapter 1, scene 16, part 1. The
        // dialog panel is left open, because this coroutine never hides it.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 16;
        tempPlayer.StoryPart = 1;

        // As in scene 14, the next scene is started only if MenuStatus is still "Pause".
        if (InGameManager.manager.MenuStatus == "Pause") {

            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

        }

        yield return null;

        /*----------------------------*/

    }

    /*
   * Kind of Coroutine: Chapter 1 scene 16 -> Story Sequence Part 1,
   */
    IEnumerator IeStoryChapter1Scene16Part1() {

        yield return new WaitForEndOfFrame();

        // This coroutine does not show the dialog panel itself. It writes into the panel that
        // scene 15 leaves open and closes it after the second line.
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        for (int a = 0; a < tutorialUIList.Length; a++) {

            tutorialUIList[a].SetActive(false);

        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent dorzanAgent = InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

        // Both lines here are Dorzan's, so the camera stays on him for the whole exchange.
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        string text = "After what you done and you easily forgot?!";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        }

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0f, -1);

        /*Dorzan Dialog*/
        txtDialogName.text = "Dorzan";

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "I will sure to beat you this time!";

        txtDialogText.text = string.Empty;

        for (int a = 0; a < text.Length; a++) {

            txtDialogText.text += text[a];

            if (text[a] == '.' || text[a] == '?' || text[a] == '!') {

                yield return new WaitForSeconds(0.05f);

            } else {

                yield return new WaitForSeconds(0.01f);

            }

            if (isSkipDialogText) {

                isSkipDialogText = false;

                txtDialogText.text = text;

                break;

            }

            yield return null;

        } /*-------------------*/

        isDoneDialogText = true;

        while (isDoneDialogText) {

            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

            yield return new WaitForEndOfFrame();

        }

        // As in scene 14, the panel's hide animation gets half a second before the panel object is
        // turned off.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        // Elements 0 to 4 of tutorialUIList are shown by index, so the list must hold at least
        // five entries or this step throws.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();

        // Both the UI mode and MenuStatus switch to "Play-Attack". From here on the one-argument
        // camera target follows the player.
        InGameManager.manager.UIManager.ChangeMode("Play-Attack");
        InGameManager.manager.MenuStatus = "Play-Attack";

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        /*Change the player status to chapter 1 scene 16 part 2*/
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        // Progress is set to scene 16, part 2, and unlike the earlier scenes no
        // StoryUIRepresentativeScene call follows: the fight itself runs under Dorzan's own
        // script.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 16;
        tempPlayer.StoryPart = 2;

        // Re-enabling DorzanScript and the agent hands Dorzan back to his own logic. A stopping
        // distance of 4 lets his agent halt 4 units from its destination.
        dorzanAgent.GetComponent<DorzanScript>().enabled = true;
        dorzanAgent.enabled = true;
        dorzanAgent.stoppingDistance = 4;

        // The battle music starts and InGameManager's HideSpawnEnemyTerritorialScript is called as
        // the fight begins.
        AudioScript.audio.PlayBattleBGM();

        InGameManager.manager.HideSpawnEnemyTerritorialScript();

        yield return null;

    }

    #endregion

}
