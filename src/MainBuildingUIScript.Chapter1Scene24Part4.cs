/*
 * Plays a scripted story cutscene as a coroutine: it pauses the menu, hides the tutorial UI, walks
 * the player beside the NPC, runs eight typed dialogue lines that alternate speakers, walks the
 * player away for one more line, then restores the UI and advances the saved story position. Each
 * line uses the same pattern: it types the text character by character, sets isDoneDialogText and
 * waits until other code clears it. isSkipDialogText and isBtnEnable are flags shared with other
 * members of this partial class, and the player and NPC NavMeshAgents are switched on only while
 * they walk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MainBuildingUIScript : MonoBehaviour
{
    #region[Functions]
    
    private IEnumerator IeStoryChapter1Scene24Part4()
    {
        // Waits one end-of-frame before switching the UI mode, and another before touching the
        // tutorial UI, so each change is applied in its own frame.
        yield return new WaitForEndOfFrame();
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        // MenuStatus stays "Pause" for the whole cutscene and is set back to "Play-Normal" only at
        // the end.
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();

        // Hides every tutorial UI element so none show during the cutscene; indices 0 to 4 are
        // re-enabled at the end.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }
        // The second agent is taken from two child levels below StoryObjectChapter1[15]; that
        // hierarchy has to keep this shape, or GetChild throws.
        UnityEngine.AI.NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent>()
                                , athlorAgent = MainBuildingManager.manager.StoryObjectChapter1[15].transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.AI.NavMeshAgent>();

        // The agent must be enabled before a destination is set, because setting a destination on
        // a disabled NavMeshAgent is an error.
        playerAgent.enabled = true;
        yield return new WaitForSeconds(0.1f);
        // The target is 0.75 units to the NPC's left on x; with the NPC at x = 5, the player walks
        // to x = 4.25.
        Vector3 tempDes = athlorAgent.transform.position;
        tempDes.x -= 0.75f;
        playerAgent.destination = tempDes;

        // Gives the agent time to compute a path, since remainingDistance can read as zero before
        // a path exists, which would end the wait loop at once.
        yield return new WaitForSeconds(0.1f);
        // Polls each physics step until the player is within 0.1 units of the target; if the
        // target can never be reached, the coroutine stays in this loop.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);
        // Turns on the dialog object before setting the animator flag so the show animation can
        // play, then waits 0.5 s for it with input blocked by isBtnEnable = false.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // Disabling both agents stops navigation so the facing animations are not overridden by
        // movement; the player faces right and the NPC faces left, toward each other.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        // The camera follows whoever is speaking: the player on the player's lines and the NPC on
        // the NPC's lines.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        string text = "Athlor, we need to talk.";
        txtInteractDialogText.text = string.Empty;
        isBtnEnable = true;
        // Typewriter effect: each character gets 0.01 s, or 0.05 s after '.', '?' or '!', plus one
        // frame. For "Athlor, we need to talk." (24 characters, one period) that is at least 23 ×
        // 0.01 + 0.05 = 0.28 s plus 24 frames. Commas get no extra pause.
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

            // A skip request shows the whole line at once and clears the flag, so a skip affects
            // only the current line.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        // Marks the line as fully shown, then waits until something outside this method clears
        // isDoneDialogText, which lets the player advance to the next line.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            // Re-applies the stored BGM volume every frame while the line is waiting to be
            // advanced.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Starts the NPC's reply. The button, agent and animation setup from the previous line is
        // repeated, and the speaker name is switched to "Athlor".
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Athlor";
        text = "About what?";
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

        // Player's line; the name label is switched back to the player's name from CharacterInfo.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        text = "I killed one of the knight of Rhazien Shade, Dorzan.";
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

        // NPC's line; the camera and name label move back to the NPC.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Athlor";
        text = "Really? Well thats a good news.";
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

        // Player's line; the camera and name label return to the player.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        text = "And does Damien Trevil ring a bell to you?";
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

        // NPC's line, with the same per-line setup.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Athlor";
        text = "Yes, it kinda does, but there's too little information of him.";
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

        // Player's line, with the same per-line setup.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        text = "Okay, thanks for the information.";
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

        // Last line of the exchange, spoken by the NPC.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Athlor";
        text = "Your welcome. Take care of yourself.";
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

        // Plays the hide animation and waits its 0.5 s before deactivating the object, so the
        // panel is not cut off mid-animation.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);


        // Re-enables only the player's agent for the walk away; the NPC's agent stays disabled.
        playerAgent.enabled = true;
        yield return new WaitForSeconds(0.1f);
        // The new target is 2 units to the left of the player's current position; from x = 4.25
        // that is x = 2.25.
        tempDes = playerAgent.transform.position;
        tempDes.x -= 2f;
        playerAgent.destination = tempDes;

        // Same path-settle delay and arrival poll as the first walk.
        yield return new WaitForSeconds(0.1f);
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);
        // Reopens the dialog for a closing line spoken by the player, with input blocked during
        // the 0.5 s show animation.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        // The player now faces left, the direction just walked, instead of toward the NPC.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        athlorAgent.enabled = false;
        athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        text = "Maybe Abraham know something. I should ask him.";
        txtInteractDialogText.text = string.Empty;
        // isBtnEnable is set before typing starts, so a skip can be requested while this line is
        // still typing.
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
        // Same wait as the earlier lines: the method does not continue until isDoneDialogText is
        // cleared elsewhere.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Closes the dialog with the same 0.5 s hide timing.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);


        //UI Part
        tutorialUIList[0].SetActive(true);  //MenuButton
        // Re-enables the first five tutorial UI entries. Any entries beyond index 4 stay hidden
        // because of the loop at the start, and fewer than five entries would throw here.
        tutorialUIList[1].SetActive(true);  //MiniPanel
        tutorialUIList[2].SetActive(true);  //Joystick
        tutorialUIList[3].SetActive(true);  //SkillButton
        tutorialUIList[4].SetActive(true);  //SkillSlot
        // Waits a frame after re-enabling the UI before moving the joystick, so the reactivated
        // objects are in place first.
        yield return new WaitForEndOfFrame();
        // Puts the joystick back at the position its Joystick component reports as M_StartPos.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

        // Calls this class's own ChangeMode, which is different from the UIManager.ChangeMode call
        // at the start, then sets MenuStatus back to "Play-Normal" to end the pause.
        ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";

        // Writes chapter 1, scene 25, part 1 into the player's CharacterInfo, so the story moves
        // past this scene.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 25;
        tempPlayer.StoryPart = 1;
        // Activating StoryObjectChapter1[16] is the last step that affects the game world and
        // follows the story update.
        MainBuildingManager.manager.StoryObjectChapter1[16].SetActive(true);    //Start zoning

        // Waits one frame and then ends the coroutine; nothing runs after this point.
        yield return null;
    }

    #endregion
}
