/*
 * Chapter 1 story coroutines for the main building, covering scenes 8 to 11. Scene 8 part 1 walks
 * the player to an NPC, pauses play, and types out dialogue lines one character at a time. It
 * grants 500 gold, then restores play and records progress as chapter 1, scene 8, part 2. Scene 8
 * part 3 records scene 9 part 1 and shows two tutorials in turn, waiting for each to close, before
 * fading white and moving to Greenland. Scene 11a part 3 records scene 11 part 4 and hands off to
 * StoryUIRepresentativeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    private IEnumerator IeStoryChapter1Scene8Part1()
    {
        yield return new WaitForEndOfFrame();

        // Hides these children of story objects 3 and 4 during the cutscene; object 4's child 0 is
        // shown again once the dialogue ends.
        MainBuildingManager.manager.StoryObjectChapter1[3].transform.GetChild(1).gameObject.SetActive(false);
        MainBuildingManager.manager.StoryObjectChapter1[4].transform.GetChild(0).gameObject.SetActive(false);

        var playerAgent = MainBuildingManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // The man's agent sits two levels below story object 3, on its first child's first child.
        var manAgent = MainBuildingManager.manager.StoryObjectChapter1[3].transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.AI.NavMeshAgent>();
        MainBuildingManager.manager.MenuStatus = "Pause";
        // Tutorial UI entries 0 to 4 stay hidden for the whole dialogue and are re-enabled in the
        // same order before returning to normal play.
        tutorialUIList[0].SetActive(false);
        tutorialUIList[1].SetActive(false);
        tutorialUIList[2].SetActive(false);
        tutorialUIList[3].SetActive(false);
        tutorialUIList[4].SetActive(false);

        playerAgent.enabled = true;
        {
            var tempDes = manAgent.transform.position;
            // The player's target is 0.75 units to the man's right on x, not the man's own
            // position, so the two do not overlap.
            tempDes.x += 0.75f;
            playerAgent.destination = tempDes;
            // The short wait comes before the remainingDistance check, so that check is not read
            // before the new destination has a path.
            yield return new WaitForSeconds(0.1f);
        }
        // Polled once per physics step until the player is within 0.1 units of the target.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);
        playerAgent.enabled = false;

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = "Man";
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;
        MainBuildingManager.manager.MenuStatus = "Pause";

        // Buttons are blocked for the 0.5 seconds the camera takes to retarget onto the man, with
        // offsets 0 and -1.
        isBtnEnable = false;
        MainBuildingManager.manager.CameraManager.SetTarget(manAgent.transform, 0.0f, -1.0f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        playerAgent.enabled = false;
        // Agents are disabled first so the scripted animations, "MoveLeft" for the player and
        // "MoveRight" for the man, are not overridden by navigation.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        manAgent.enabled = false;
        manAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        txtInteractDialogName.text = "Man";
        {
            var text = "Soldier told me that you need to buy some potion for your next journey.";
            txtInteractDialogText.text = string.Empty;
            // Typewriter loop: each character waits 0.05 seconds after '.', '?' or '!' and 0.01
            // seconds otherwise, plus one more frame. For example, "Here some gold to buy some
            // potion." pauses longer only at its final period.
            for (int i = 0; i < text.Length; i++)
            {
                txtInteractDialogText.text += text[i];
                if (text[i] == '.' || text[i] == '?' || text[i] == '!')
                    yield return new WaitForSeconds(0.05f);
                else
                    yield return new WaitForSeconds(0.01f);
                // The skip flag is consumed on first sight, so one skip request completes only the
                // current line, printing it in full.
                if (isSkipDialogText)
                {
                    isSkipDialogText = false;
                    txtInteractDialogText.text = text;
                    break;
                }
                yield return null;
            }
            isDoneDialogText = true;
            // This loop ends only when isDoneDialogText is set false outside this method. Until
            // then, the BGM volume is reapplied from the saved setting every frame.
            while (isDoneDialogText)
            {
                AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                yield return new WaitForEndOfFrame();
            }
            txtInteractDialogName.text = "Man";
            text = "Here some gold to buy some potion.";
            txtInteractDialogText.text = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                txtInteractDialogText.text += text[i];
                if (text[i] == '.' || text[i] == '?' || text[i] == '!')
                    yield return new WaitForSeconds(0.05f);
                else
                    yield return new WaitForSeconds(0.01f);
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
            // Gold is added before the line announcing it, which is shown under the player's own
            // name instead of "Man".
            MainBuildingManager.manager.Player.AddGold(500);
            txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
            text = "\"You got 500 gold.\"";
            txtInteractDialogText.text = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                txtInteractDialogText.text += text[i];
                if (text[i] == '.' || text[i] == '?' || text[i] == '!')
                    yield return new WaitForSeconds(0.05f);
                else
                    yield return new WaitForSeconds(0.01f);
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
            txtInteractDialogName.text = "Man";
            txtInteractDialogText.text = string.Empty;
            MainBuildingManager.manager.MenuStatus = "Pause";

            // Camera target, button kind and facing animations are set again before the last line,
            // repeating the setup done before the first one.
            MainBuildingManager.manager.CameraManager.SetTarget(manAgent.transform, 0.0f, -1.0f);
            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";

            playerAgent.enabled = false;
            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
            manAgent.enabled = false;
            manAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

            txtInteractDialogName.text = "Man";
            text = "Now, go to potion shop and buy some potion for your stock.";
            txtInteractDialogText.text = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                txtInteractDialogText.text += text[i];
                if (text[i] == '.' || text[i] == '?' || text[i] == '!')
                    yield return new WaitForSeconds(0.05f);
                else
                    yield return new WaitForSeconds(0.01f);
                if (isSkipDialogText)
                {
                    isSkipDialogText = false;
                    txtInteractDialogText.text = text;
                    break;
                }
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        // The hide animation gets 0.5 seconds to play before the dialog object is deactivated,
        // then the camera returns to the player.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // Resets the joystick to its start position so no drag left over from before the cutscene
        // moves the player.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        var tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        // Progress becomes chapter 1, scene 8, part 2; scene 8 part 3 below moves it on to scene
        // 9.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 8;
        tempPlayer.StoryPart = 2;
        playerAgent.enabled = false;
        // "Play-Normal" replaces the "Pause" status held since the cutscene began.
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        MainBuildingManager.manager.StoryObjectChapter1[4].transform.GetChild(0).gameObject.SetActive(true);

        ShowTutorial(7);
    }

    private IEnumerator IeStoryChapter1Scene8Part3()
    {
        yield return new WaitForEndOfFrame();

        // Progress is written before any tutorial is shown, so it is already recorded when the
        // later scene change happens.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        var tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 9;
        tempPlayer.StoryPart = 1;
        ShowTutorial(9);
        // The 0.1 second wait lets the tutorial animator raise IsShow before the loop polls it;
        // the loop then ends once IsShow turns false.
        yield return new WaitForSeconds(0.1f);
        while (tutorialAnim.GetBool("IsShow"))
            yield return new WaitForFixedUpdate();
        yield return new WaitForSeconds(0.1f);

        // Buttons remain disabled from here until the scene changes.
        isBtnEnable = false;

        ShowTutorial(12);
        // This second tutorial stays up at least 3 seconds before its close is awaited.
        yield return new WaitForSeconds(3.0f);
        while (tutorialAnim.GetBool("IsShow"))
            yield return new WaitForFixedUpdate();
        yield return new WaitForSeconds(0.1f);

        // Fade state 2 on the white screen runs for 0.5 seconds before MoveToGreenland is called.
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.MoveToGreenland();
    }

    private IEnumerator IeStoryChapter1Scene11aPart3()
    {
        yield return new WaitForEndOfFrame();

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        var tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 11;
        tempPlayer.StoryPart = 4;
        // Passes chapter 1 and scene 11, the values just stored, to build the scene's
        // representative UI.
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        yield return null;
    }
}
