/*
 * Runs two kinds of scripted UI sequences as coroutines: the Chapter 1 scene 25 conversation with
 * Abraham, and the tutorial pop-ups. The story coroutine walks the player beside Abraham with
 * NavMeshAgent, plays a fixed exchange line by line with a typewriter effect, walks the player
 * aside for a closing monologue, then restores play controls and moves the saved story progress on
 * to scene 26. Each dialog line sets isDoneDialogText and waits for it to turn false, and typing
 * stops early when isSkipDialogText is set. IeShowTutorial saves the current MenuStatus in
 * tempMenuStatus and pauses, and IeHideTutorial restores it, so each show needs a matching hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.AI;

public partial class MainBuildingUIScript : MonoBehaviour
{
    //Script for main building scene UI script

    IEnumerator IeStoryChapter1Scene25Part2()
    {
        // Waits one frame before switching the UI mode and pausing, so these changes land after
        // the current frame has been drawn. MenuStatus is set to "Pause" while the UI mode is
        // "Play-Normal", and it stays paused until the end of the sequence, which sets MenuStatus
        // back to "Play-Normal".
        yield return new WaitForEndOfFrame();
        //Set play normal mode
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();

        //Turn off button
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            // Every entry in tutorialUIList is switched off for the whole scene. Only entries 0 to
            // 4 are switched back on at the end, so any later entries stay off.
            tutorialUIList[i].SetActive(false);
        }

        //Get player agent and storyNPC agent
        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        {
            // Abraham's agent is found through a fixed path: element 16 of StoryObjectChapter1,
            // then its first child, then that child's first child. Changing the order of that list
            // or that hierarchy breaks this lookup.
            NavMeshAgent AbrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[16].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

            // The player's agent is switched on here so it can be given a destination. It is
            // switched off again once the dialog opens, so it does not move the player during the
            // talk.
            playerAgent.enabled = true;
            yield return new WaitForSeconds(0.1f);

            //Set player destination next to Abraham
            Vector3 tempDes = AbrahamAgent.transform.position;
            // The target is 0.75 units along x from Abraham's position, with y and z unchanged.
            // For example, Abraham at (3, 0, 2) gives a destination of (3.75, 0, 2).
            tempDes.x += 0.75f;
            playerAgent.destination = tempDes;
            // Waits a short moment after setting the destination before it starts reading
            // remainingDistance.
            yield return new WaitForSeconds(0.1f);

            //Wait until player arrive destination
            while (playerAgent.remainingDistance > 0.1f)
            {
                // Checks at fixed-update steps and has no timeout. The coroutine stays here for as
                // long as remainingDistance is above 0.1.
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForSeconds(0.1f);

            //Enable dialog UI
            dialogUIObj.SetActive(true);
            // The dialog object is switched on before its animator is told to show it. The text
            // starts empty so the typewriter loop below can fill it.
            dialogUIAnim.SetBool("IsShow", true);
            txtInteractDialogName.text = "Abraham";
            txtInteractDialogText.text = string.Empty;
            //Disable button script
            isBtnEnable = false;
            // isBtnEnable is held false for half a second while the dialog opens, then set true.
            // IeShowTutorial uses the flag the same way. The interact button kind is then set to
            // "Story" for the conversation.
            yield return new WaitForSeconds(0.5f);
            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";
            // Both agents are switched off before the facing animations play, so the agents no
            // longer move their objects while the two characters face each other.
            playerAgent.enabled = false;

            yield return new WaitForSeconds(0.1f);
            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
            AbrahamAgent.enabled = false;
            yield return new WaitForSeconds(0.1f);
            AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

            // For this first line the camera follows the player, even though the name shown is
            // Abraham's.
            MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

            {
                // The player's stored name is built into the greeting, so the line's length, and
                // so its typing time, depends on that name.
                string tempText = "Hello " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ", I suppose you got something to tell me.";
                txtInteractDialogText.text = string.Empty;
                isBtnEnable = true;
                // The typewriter adds one character per step. It waits 0.05 s after '.', '?' or
                // '!', waits 0.01 s after any other character, then waits one more frame. So each
                // character takes at least 0.01 s plus a frame.
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.01f);
                    }
                    // The skip flag is read only after each wait. When it is set, the flag is
                    // cleared, the full line is shown at once and the loop ends. A skip asked for
                    // during a pause takes effect when that pause ends.
                    if (isSkipDialogText)
                    {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                // isDoneDialogText is set true just before this loop, and the loop runs until the
                // flag turns false. On each frame of waiting, the BGM volume is set again from
                // DatabaseManager.manager.BGMVolume.
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                // Each later line repeats the same setup before typing: button kind "Story", both
                // agents off, facing animations, camera target, then the speaker's name. From here
                // on the camera follows whoever is named in the name field.
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "How did you know?";
                txtInteractDialogText.text = string.Empty;
                // "How did you know?" has 17 characters. Sixteen of them wait 0.01 s and the final
                // '?' waits 0.05 s, so the line takes about 0.21 s plus 17 frames.
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(AbrahamAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = "Abraham";
                tempText = "Well, news travel fast.";
                txtInteractDialogText.text = string.Empty;
                // "Well, news travel fast." has 23 characters. The comma gets no extra pause and
                // only the final '.' waits 0.05 s, so the line takes 22 × 0.01 + 0.05 = 0.27 s
                // plus 23 frames.
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(AbrahamAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = "Abraham";
                tempText = "Before you say anything, I have to tell you something.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(AbrahamAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = "Abraham";
                // Because ',' is not in the pause set, only the two periods in this line get the
                // 0.05 s pause.
                tempText = "I am the Father of White Mist, and I know what you did.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "Really?? No wonder you are so informative.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    // The two '?' characters in a row each get their own 0.05 s pause, so
                    // "Really??" pauses for 0.1 s before the space.
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(AbrahamAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = "Abraham";
                tempText = "In that note, would you like to join White Mist?";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "*Thingking*";
                txtInteractDialogText.text = string.Empty;
                // None of the characters in this line is '.', '?' or '!', so all 11 wait 0.01 s
                // each, about 0.11 s plus 11 frames.
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "I am sorry Abraham. I can't join the White Mist. Too many people could get hurt.";
                txtInteractDialogText.text = string.Empty;
                // This line has three sentence endings, so three characters get the longer 0.05 s
                // pause: "Abraham.", "Mist." and "hurt.".
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "Its my mistake and I need to fix this.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(AbrahamAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = "Abraham";
                tempText = "Well I won't force you to join, but I will still help you.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                AbrahamAgent.enabled = false;
                AbrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                tempText = "Thank you Father Abraham.";
                txtInteractDialogText.text = string.Empty;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
                // The hide animation is started and given half a second before the dialog object
                // is switched off. Switching it off at once would stop its animator before the
                // hide plays.
                dialogUIAnim.SetBool("IsShow", false);
                yield return new WaitForSeconds(0.5f);
                dialogUIObj.SetActive(false);

                // The player's agent is switched back on for the second walk. Abraham's agent
                // stays off for the rest of the sequence.
                playerAgent.enabled = true;
                yield return new WaitForSeconds(0.1f);

                // The new destination is one unit along x from where the player stands now, not
                // from Abraham. For example, a player at x = 3.75 walks to x = 4.75.
                tempDes = playerAgent.transform.position;
                tempDes.x += 1;
                playerAgent.destination = tempDes;
                yield return new WaitForSeconds(0.1f);

                //Wait until player arrive destination
                while (playerAgent.remainingDistance > 0.1f)
                {
                    // This arrival wait works like the first one: fixed-update polling with no
                    // timeout until remainingDistance is 0.1 or less.
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.1f);

                //Enable dialog UI
                dialogUIObj.SetActive(true);
                // The dialog is opened again in the same way as the first time. This time the
                // player's name is set as the speaker before the half-second isBtnEnable hold.
                dialogUIAnim.SetBool("IsShow", true);
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                txtInteractDialogText.text = string.Empty;
                //Disable button script
                isBtnEnable = false;
                yield return new WaitForSeconds(0.5f);
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                playerAgent.enabled = false;

                // Only the player's animation is set here, and the camera follows the player,
                // because this closing line is a monologue.
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1.0f);

                // The monologue uses the same typewriter and wait-for-done steps as the lines of
                // the conversation.
                tempText = "I think I should search it alone. Maybe I will go outside.";
                txtInteractDialogText.text = string.Empty;
                isBtnEnable = true;
                for (int i = 0; i < tempText.Length; i++)
                {
                    txtInteractDialogText.text += tempText[i];
                    if (tempText[i] == '.' || tempText[i] == '?' || tempText[i] == '!')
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
                        txtInteractDialogText.text = tempText;
                        break;
                    }
                    yield return null;
                }
                //Wait until player done reading dialog
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
                //Disable dialog UI
                dialogUIAnim.SetBool("IsShow", false);
                // The dialog is switched off only after the half-second hide delay, and only then
                // are the play controls brought back.
                yield return new WaitForSeconds(0.5f);
                dialogUIObj.SetActive(false);
                // These five calls need tutorialUIList to have at least five entries. Entries from
                // index 5 on were switched off at the start and stay off.
                tutorialUIList[0].SetActive(true);
                tutorialUIList[1].SetActive(true);
                tutorialUIList[2].SetActive(true);
                tutorialUIList[3].SetActive(true);
                tutorialUIList[4].SetActive(true);
                yield return new WaitForEndOfFrame();
                // The joystick is moved back to the start position its Joystick component holds in
                // M_StartPos, before play mode resumes.
                analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
                // The UI mode is set on this object and MenuStatus is set to "Play-Normal". This
                // ends the pause that began at the start of the coroutine.
                ChangeMode("Play-Normal");
                MainBuildingManager.manager.MenuStatus = "Play-Normal";

                //Change chapter and scene
                {
                    // The story progress is written last, so these three fields change only if the
                    // whole scene runs to the end. If the coroutine stops earlier, they keep their
                    // scene 25 values.
                    CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
                    // This sets chapter 1, scene 26, story part 1 on the player's CharacterInfo.
                    tempPlayer.Chapter = 1;
                    tempPlayer.Scene = 26;
                    tempPlayer.StoryPart = 1;
                    yield return null;
                }
            }
        }

    }

    /// <summary>
    /// Shows one tutorial card chosen by _tutorialType, with a text and an image for that index.
    /// IeHideTutorial is meant to close it.
    /// </summary>
    IEnumerator IeShowTutorial(int _tutorialType)
    {
        isBtnEnable = false;
        // The current MenuStatus is saved in one shared field before pausing, and IeHideTutorial
        // copies it back. A second show before a hide would save "Pause" as the status to restore.
        tempMenuStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "Pause";
        // Waits one frame after pausing, before the tutorial object is switched on.
        yield return new WaitForEndOfFrame();
        tutorialUIObj.SetActive(true);
        // Indices 0 to 23 each set their own text. Any other value leaves txtTutorial showing
        // whatever text it had before.
        switch (_tutorialType)
        {
            case 0:
                txtTutorial.text = "Drag the joystick at the left screen to move the character";
                break;
            case 1:
                txtTutorial.text = "Press the weapon icon to change to battle mode";
                break;
            case 2:
                txtTutorial.text = "Drag the big weapon icon to aim and attack";
                break;
            case 3:
                txtTutorial.text = "Click on a circle in the field to open tower menu";
                break;
            case 4:
                txtTutorial.text = "Choose the tower you want to build, remember to see requirements resource";
                break;
            case 5:
                txtTutorial.text = "Go to resource shop to buy resources (To build towers)";
                break;
            case 6:
                txtTutorial.text = "Drag slider to set how much you want to buy\nClick at a button to buy";
                break;
            case 7:
                txtTutorial.text = "Go to potion shop to buy health potion";
                break;
            case 8:
                txtTutorial.text = "Click at potion button to buy";
                break;
            case 9:
                txtTutorial.text = "Go to weapon shop to buy weapon";
                break;
            case 10:
                txtTutorial.text = "Choose a weapon to see more detail";
                break;
            case 11:
                txtTutorial.text = "Click at buy button to buy that weapon";
                break;
            case 12:
                txtTutorial.text = "Go to armor shop to buy armor";
                break;
            case 13:
                txtTutorial.text = "Choose a armor to see more detail";
                break;
            case 14:
                txtTutorial.text = "Click at buy button to buy that armor";
                break;
            case 15:
                txtTutorial.text = "Go to castle to save your progress";
                break;
            case 16:
                txtTutorial.text = "Click on the slot to save the game there";
                break;
            case 17:
                txtTutorial.text = "Go to inn to have a rest";
                break;
            case 18:
                txtTutorial.text = "Click on the rest button to recover your health";
                break;
            case 19:
                txtTutorial.text = "Congratulation, you just got your first level up.\nDon't forget to see the player status";
                break;
            case 20:
                txtTutorial.text = "You can see all the detail of your character status";
                break;
            case 21:
                txtTutorial.text = "When you got some of status point, you can add it to Strength or Agility";
                break;
            case 22:
                txtTutorial.text = "Pick a skill when you got some skill point";
                break;
            case 23:
                txtTutorial.text = "You can also see all of your tower status";
                break;
        }
        // The image comes from tutorialImageList at the same index, so that list needs an entry at
        // every index passed in.
        imgTutorial.sprite = tutorialImageList[_tutorialType];
        yield return new WaitForEndOfFrame();
        // The show animation starts one frame after the sprite is set, so the card opens with the
        // new image already in place.
        tutorialAnim.SetBool("IsShow", true);
        // For these two seconds isBtnEnable stays false. After that, the close hint is added and
        // input is allowed.
        yield return new WaitForSeconds(2);
        // The hint goes on its own line. For example, case 0 ends up as "Drag the joystick at the
        // left screen to move the character" followed by "Touch the screen to close". Each valid
        // index sets the text again first, so the hint does not pile up across shows.
        txtTutorial.text += "\nTouch the screen to close";
        isBtnEnable = true;
    }

    /// <summary>
    /// Closes the card opened by IeShowTutorial and gives back the MenuStatus that was saved there.
    /// </summary>
    IEnumerator IeHideTutorial()
    {
        // The hide animation starts first. isBtnEnable stays false for the half second the
        // animation gets, so no new input is accepted while the card closes.
        tutorialAnim.SetBool("IsShow", false);
        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        // The saved MenuStatus comes back only after the hide delay, so the game stays paused
        // until the card has closed.
        MainBuildingManager.manager.MenuStatus = tempMenuStatus;
        // The tutorial object is switched off last, after the hide animation has had its half
        // second.
        tutorialUIObj.SetActive(false);
    }
}
