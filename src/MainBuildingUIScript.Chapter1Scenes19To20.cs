/*
 * Runs three story coroutines: a scripted conversation with an NPC, the start of the battle that
 * follows it, and the victory moment after that battle. Each coroutine sets the UI mode and
 * MenuStatus through MainBuildingManager.manager and hides tutorialUIList while the scene plays.
 * When play resumes, each one shows the tutorial UI again and moves the analog joystick back to
 * its start position. The conversation first walks the player to the NPC with a NavMeshAgent. It
 * then types each line into the dialog text, watching isSkipDialogText, and waits until
 * isDoneDialogText turns false before the next line; none of these coroutines clear that flag
 * themselves. The conversation ends by writing chapter 1, scene 19, part 3 into the player's
 * CharacterInfo, which is the same numbering as the battle coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public partial class MainBuildingUIScript : MonoBehaviour
{
    //story
    private IEnumerator IeStoryChapter1Scene19Part2()
    {
        // Nothing in the scene setup runs until the end of the frame in which the coroutine was
        // started.
        yield return new WaitForEndOfFrame();

        //set UI dan player to tutorial
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        // MenuStatus is set to Play-Normal and then to Pause in the same frame, so Pause is its
        // value when the coroutine next yields, while the UI mode itself stays Play-Normal.
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();
        // The whole tutorial UI array is hidden for the cutscene. The end of this coroutine turns
        // back on only the entries at indices 0 to 4.
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        // The player's agent is fetched once and reused by every exchange and by the hand-back to
        // play at the end.
        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        {
            // The NPC's agent is the first child of the first child of story object 11. The third
            // child of the same story object holds the camera point used for one line further
            // down.
            NavMeshAgent nadyaRosheAgent = MainBuildingManager.manager.StoryObjectChapter1[11].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

            playerAgent.enabled = true;

            // The destination is the NPC's position with z reduced by one unit. For example, an
            // NPC at (4, 0, 10) gives a target of (4, 0, 9), so the player does not aim for the
            // exact point the NPC stands on.
            Vector3 tempDes = nadyaRosheAgent.transform.position;
            tempDes.z--;
            playerAgent.destination = tempDes;
            // This short pause gives the agent time to work out its path before remainingDistance
            // is polled in the loop below.
            yield return new WaitForSeconds(0.1f);

            //starting cutscene
            while (playerAgent.remainingDistance > 0.1f)
            {
                // The distance is checked once per physics step. The walk counts as finished once
                // the agent is within 0.1 units of its destination.
                yield return new WaitForFixedUpdate();
            }

            yield return new WaitForSeconds(0.1f);

            // The dialog object is activated first, so its animator can react when IsShow is set.
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsShow", true);

            //cutscene
            {
                //title
                txtInteractDialogName.text = "Nadya Roshe";

                //text
                txtInteractDialogText.text = string.Empty;

                // The interact button is blocked for the first 0.5 s after the dialog is shown,
                // then enabled again.
                isBtnEnable = false;
                yield return new WaitForSeconds(0.5f);

                isBtnEnable = true;
                // Each exchange sets InteractButtonKind back to "Story" before its line is typed.
                buttonScript.InteractButtonKind = "Story";

                // Both agents are disabled at the start of every exchange, so neither is steered
                // by navigation while talking. The animation names are passed as they stand.
                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                // The camera follows whoever is speaking. Every speaker shot passes 0f and -1f;
                // the final hand-back calls SetTarget with the transform alone.
                MainBuildingManager.manager.CameraManager.SetTarget(nadyaRosheAgent.transform, 0f, -1f);

                // tempLanguage holds the line being typed and is reassigned for each exchange. The
                // text field is cleared before the first character is added.
                string tempLanguage = "Hello there.";
                txtInteractDialogText.text = string.Empty;

                isBtnEnable = true;
                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    // Each pass adds one character. For example, "Hello there." is 12 characters:
                    // eleven wait 0.01 s and the final '.' waits 0.05 s, so the line takes at
                    // least 0.16 s, plus one frame per character.
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.01f);
                    }

                    // A skip request is only checked after a character's wait. When it is seen,
                    // the full line is shown at once and the flag is cleared, so the same request
                    // does not also cut the next line short.
                    if (isSkipDialogText)
                    {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = tempLanguage;
                        break;
                    }
                    // This extra frame per character comes on top of the WaitForSeconds delay, so
                    // the typing speed also depends on the frame rate.
                    yield return null;
                }

                // Setting the flag to true and waiting for it to become false is what paces the
                // conversation: the next line starts only after isDoneDialogText is reset. While
                // it waits, the BGM volume is set again every frame from DatabaseManager, so a
                // volume change made during the pause is applied straight away.
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                //================
                //Player
                isBtnEnable = true;
                // Every exchange repeats the same setup: button kind, both agents disabled with
                // their animations, camera on the speaker, and the name field. The player's lines
                // take their name from CharacterInfo.PlayerName.
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                // "Hello" has no punctuation, so all five characters use the 0.01 s delay.
                tempLanguage = "Hello";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Nadya Roshe
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                MainBuildingManager.manager.CameraManager.SetTarget(nadyaRosheAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = "Nadya Roshe";

                tempLanguage = "Can you help me?";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Player
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                tempLanguage = "Sure, what do you need?";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Nadya Roshe
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera
                {
                    // For the line about the daughter, the camera targets the first child of story
                    // object 11's third child rather than either character.
                    Transform targetCamera = MainBuildingManager.manager.StoryObjectChapter1[11].transform.GetChild(2).GetChild(0);
                    MainBuildingManager.manager.CameraManager.SetTarget(targetCamera, 0f, -1f);

                    //title
                    txtInteractDialogName.text = "Nadya Roshe";

                    // Like every other line, this one goes through the same typing loop and then
                    // the same wait on isDoneDialogText.
                    tempLanguage = "My daughters spirit is trapped in this house.";
                    txtInteractDialogText.text = string.Empty;

                    //text
                    for (int i = 0; i < tempLanguage.Length; i++)
                    {
                        txtInteractDialogText.text += tempLanguage[i];
                        if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                            txtInteractDialogText.text = tempLanguage;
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

                //================
                //Player
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                tempLanguage = "Okay.. What I must do?";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Nadya Roshe
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera
                MainBuildingManager.manager.CameraManager.SetTarget(nadyaRosheAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = "Nadya Roshe";

                tempLanguage = "Slay the 'Evil Spirit' inside.";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Player
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                tempLanguage = "I can do that, I will help.";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Nadya Roshe
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                MainBuildingManager.manager.CameraManager.SetTarget(nadyaRosheAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = "Nadya Roshe";

                tempLanguage = "Thank you, now I can rest in peace.";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                // The NPC's object is deactivated after its thank-you line is dismissed and before
                // the player's reaction lines are typed.
                nadyaRosheAgent.gameObject.SetActive(false);


                //================
                //Player
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                tempLanguage = "Whoa.. what just happen?";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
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

                //================
                //Player
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

                nadyaRosheAgent.enabled = false;
                nadyaRosheAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

                //view camera to player
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

                //title
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;

                // This is the last line of the conversation. It is typed inside the nested blocks,
                // but the wait that follows it is the one placed after those blocks close.
                tempLanguage = "Ahh... There is no time to wonder. I need to slay the spirit inside this house!";
                txtInteractDialogText.text = string.Empty;

                //text
                for (int i = 0; i < tempLanguage.Length; i++)
                {
                    txtInteractDialogText.text += tempLanguage[i];
                    if (tempLanguage[i] == '.' || tempLanguage[i] == '?' || tempLanguage[i] == '!')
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
                        txtInteractDialogText.text = tempLanguage;
                        break;
                    }

                    yield return null;
                }
            }
        }

        // Dismissing this final wait is what lets the dialog close and control return to the
        // player.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // IsShow is cleared first and the object is deactivated 0.5 s later, which gives the hide
        // animation time to play before the panel disappears.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // The player's agent stays disabled when control returns. The camera goes back to the
        // player using SetTarget's other parameters at their defaults, not the 0f and -1f used for
        // the speaker shots.
        playerAgent.enabled = false;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // Only indices 0 to 4 are re-enabled, unlike the loop at the start, which hid the whole
        // array. Any entries past index 4 stay hidden, and the array needs at least five entries
        // for these lines to run.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        // After one more end of frame, both the UI mode and MenuStatus return to Play-Normal,
        // undoing the Pause set at the start.
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";

        // The joystick is moved back to the position stored in M_StartPos before the player
        // regains control.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

        {
            // The story marker is set to chapter 1, scene 19, part 3, the same numbering as
            // IeStoryChapter1Scene19Part3. The coroutine then yields one more frame and ends.
            CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 19;
            tempPlayer.StoryPart = 3;
            yield return null;
        }
    }

    /// <summary>
    /// Starts the battle part: it switches to battle music, sets both the UI mode and MenuStatus to
    /// Play-Normal, shows the controls and activates a story object. It does not wait on any
    /// dialog, and finishes at the end of its first frame.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene19Part3()
    {
        yield return new WaitForEndOfFrame();

        //set UI dan player to tutorial
        AudioScript.audio.PlayBattleBGM();
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";

        {
            //show status
            {
                yield return new WaitForEndOfFrame();
                // Unlike the end of the conversation, this loop turns every entry of
                // tutorialUIList back on, not just the first five.
                for (int a = 0; a < tutorialUIList.Length; a++)
                {
                    tutorialUIList[a].SetActive(true);
                }
                // The joystick reset comes right after the controls are shown, so it starts from
                // M_StartPos.
                analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;
            }

            // The first child of the first child of story object 0 is activated last, after the
            // controls are visible again.
            MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Handles the moment after the fight: it plays victory music with play paused, then plays the
    /// NPC's clip and hands control back.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene20Part1NadiaRosheHouse()
    {
        yield return new WaitForEndOfFrame();

        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        // The UI mode is Play-Normal but MenuStatus is Pause, and all tutorial UI is hidden while
        // the victory music plays.
        MainBuildingManager.manager.MenuStatus = "Pause";
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }
        AudioScript.audio.PlayVictoryBGM();

        // The three-second wait uses WaitForSeconds, so it is measured in scaled game time.
        yield return new WaitForSeconds(3);
        // After the victory music, the NPC's clip is started, with the manager's AmbientSound
        // passed in.
        AudioScript.audio.PlayNadyaRosheMainBuilding1(MainBuildingManager.manager.AmbientSound);

        // The hand-back to play mirrors the end of the conversation: Play-Normal for both values,
        // and only tutorial entries 0 to 4 turned back on.
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        // The joystick is reset last, so control resumes from its start position.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;
    }
}
