/*
 * Plays a scripted conversation in which the player walks up to Fernando, trades a fixed series of
 * lines with him, then steps away and speaks one closing line. Each line is typed out one
 * character at a time. The coroutine then waits until the isDoneDialogText flag is cleared, and
 * nothing in this method clears it. The isSkipDialogText flag cuts the typing short, and
 * isBtnEnable with buttonScript.InteractButtonKind set the state of the interact button for the
 * whole scene. When the scene ends, the tutorial controls and joystick are restored, the menu
 * returns to "Play-Normal", the story progress fields are set to part 3 and story object 15 is
 * shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour {
    /// <summary>
    /// Coroutine for scene 24 part 2 of chapter 1, run as a single pass with no loop back. Every
    /// wait is a yield, so the scene spreads over many frames, and it stalls at each line until the
    /// done flag is cleared.
    /// </summary>
    IEnumerator IeStoryChapter1Scene24Part2()
    {
        // The mode switch and pause status are applied only after the current frame has finished
        // rendering.
        yield return new WaitForEndOfFrame();

        // The UI manager is put in "Play-Normal" mode, but MenuStatus stays "Pause" until the end
        // of the scene, when both are set back to "Play-Normal".
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";

        yield return new WaitForEndOfFrame();

        // Hides every tutorial UI element. At the end only indices 0 to 4 are switched back on, so
        // any entries past index 4 stay hidden after this scene.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }

        //check Player at Fernando
        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Fernando's agent is the first child of the first child of story object 14. This
        // hierarchy must match, or the lookup fails before the scene starts.
        NavMeshAgent fernandoAgent = MainBuildingManager.manager.StoryObjectChapter1[14].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        playerAgent.enabled = true;

        // The target is 0.75 units toward negative x from Fernando. For example, Fernando at x =
        // 5.0 gives x = 4.25, which puts the player on his left; this matches the player facing
        // right and Fernando facing left below.
        Vector3 tempDes = fernandoAgent.transform.position;
        tempDes.x -= 0.75f;
        playerAgent.destination = tempDes;

        // Gives the agent time to take the new destination before remainingDistance is read.
        // Otherwise the loop could see a value from before the path existed and exit at once.
        yield return new WaitForSeconds(0.1f);

        // Waits one physics step at a time until the player is within 0.1 units of the target. If
        // the agent never gets that close, the scene does not go on.
        while(playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // Shows the dialog panel; the animator's "IsShow" bool drives its show and hide animation.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;

        // The button stays disabled for 0.5 s while the panel animates in, so a press during that
        // time has no effect on the dialog.
        isBtnEnable = false;

        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // Navigation is switched off for the whole conversation and is only turned back on before
        // the second walk.
        playerAgent.enabled = false;

        yield return new WaitForSeconds(0.1f);

        // Each character is given a facing animation after a short pause, with the player facing
        // right and Fernando facing left.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        yield return new WaitForSeconds(0.1f);

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // The camera follows the speaker, with offsets 0 and -1 passed to SetTarget.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        string text = "Fernando, I got something to tell you.";
        // The panel is cleared before typing starts, so a line never adds to the text left on
        // screen from before.
        txtInteractDialogText.text = string.Empty;

        isBtnEnable = true;

        // Types one character per loop. After '.', '?' or '!' it waits 0.05 s, after any other
        // character 0.01 s, and then one more frame. For example, "What is it?" has 11 characters:
        // 10 short waits and one long one, about 0.15 s plus 11 frames.
        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            // Skipping is checked after each character's wait. The full line is then shown at
            // once, and the flag is reset so the next line does not skip as well.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        // Sets the done flag and waits until something else clears it. While waiting, the BGM
        // volume from DatabaseManager is applied again every frame, so a volume change made during
        // the pause is heard right away.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Fernando
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // This first Fernando line keeps the camera on the player. His later lines move the camera
        // to Fernando's transform.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region FERNANDO
        txtInteractDialogName.text = "Fernando";
        // Fernando's name is given as a literal here, while the player's lines take the name from
        // CharacterInfo.PlayerName.
        text = "What is it?";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Harry
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        text = "Do you know Dorzan?";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Fernando
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // The camera follows Fernando for his line.
        MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region FERNANDO
        txtInteractDialogName.text = "Fernando";
        text = "*glup* No I don't.";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Harry
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        // This is the longest line. It has 3 periods and a comma, and only the periods get the
        // 0.05 s pause, so the comma is typed at normal speed.
        text = "Well he wants you to die but do not worry, he won't kill you, I already take care of it.";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Fernando
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // The camera follows Fernando again for his reply.
        MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region FERNANDO
        txtInteractDialogName.text = "Fernando";
        text = "That's a relieve.";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Harry
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        // Same pattern as the earlier player lines: the name is restored and the text cleared
        // before the next line is typed.
        text = "One more thing, do you know Damien Trevil?";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Fernando
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // The camera follows Fernando for his last reply in the conversation.
        MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region FERNANDO
        txtInteractDialogName.text = "Fernando";
        text = "*gaps* No I don't know that stranger name.";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        //Harry
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        fernandoAgent.enabled = false;

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        // Last line of the face-to-face exchange; after the wait, the dialog panel closes.
        text = "Well, okay then.";
        txtInteractDialogText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        // The hide animation is started first, and the 0.5 s wait lets it play before the object
        // is deactivated. If the object were deactivated right away, the animation would not be
        // seen.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        // The agent is turned on again so the player can walk, with a short pause before a
        // destination is set.
        playerAgent.enabled = true;

        yield return new WaitForSeconds(0.1f);

        // The walk target is 2 units toward negative x from the player's current position. For
        // example, from x = 4.25 the player walks to x = 2.25, away from Fernando.
        tempDes = playerAgent.transform.position;
        tempDes.x -= 2.0f;
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // Same arrival check as the first walk: wait one physics step at a time until within 0.1
        // units.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // The dialog panel opens again for the player's closing line, with the same 0.5 s window
        // in which the button is disabled.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;

        isBtnEnable = false;

        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;

        yield return new WaitForSeconds(0.1f);

        // The player now faces left, the direction just walked, while Fernando is still set to
        // face left.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        fernandoAgent.enabled = false;

        yield return new WaitForSeconds(0.1f);

        fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

        //Dialog
        #region HARRY
        text = "I should ask Athlor, maybe he knew something. I hope he is at the hiding spot.";
        txtInteractDialogText.text = string.Empty;

        // The button is enabled before typing starts here, so a skip can take effect from the
        // first character of this line.
        isBtnEnable = true;

        for (int i = 0; i < text.Length; i++)
        {
            txtInteractDialogText.text += text[i];

            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }

            yield return null;
        }
        #endregion

        // Final done-flag wait; the closing sequence starts only after the flag has been cleared.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Same hide sequence as before: animate out, wait 0.5 s, then deactivate.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        // Only the first five tutorial UI elements are restored; the array must hold at least five
        // entries.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        // Waits for the end of the frame so the tutorial objects have been activated before the
        // joystick is placed.
        yield return new WaitForEndOfFrame();

        // Moves the joystick back to the start position stored in its Joystick component.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // This is the ChangeMode of this class, unlike the UIManager call at the start; together
        // with MenuStatus it ends the pause state set for the scene.
        ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";

        // Sets chapter 1, scene 24, part 3 on the CharacterClass value read from the player's
        // CharacterInfo.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 24;
        tempPlayer.StoryPart = 3;

        // Activates story object 15 for the next part of the story.
        MainBuildingManager.manager.StoryObjectChapter1[15].SetActive(true);

        // The coroutine ends after one final frame.
        yield return null;
    }
}
