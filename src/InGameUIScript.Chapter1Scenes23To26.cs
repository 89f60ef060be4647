/*
 * Runs two scripted Chapter 1 story sequences as Unity coroutines on the shared InGameUIScript,
 * and both follow the same path. Each locks the menu, hides the tutorial UI, walks characters into
 * place with NavMeshAgents and plays a chain of dialog lines. It then restores control and writes
 * the next chapter, scene and part to the player's CharacterInfo. Each line is typed one character
 * at a time into txtDialogText, and two fields shared with the rest of the class control progress:
 * isSkipDialogText cuts the typing short, and isDoneDialogText must go back to false before the
 * next line starts. The two sequences never call each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class InGameUIScript : MonoBehaviour 
{
    /// <summary>
    /// Plays victory music, walks the player up to Dorzan and runs seven alternating lines between
    /// them, calling Dorzan's Die2 before the last one. It then returns control and sets the story
    /// position to chapter 1, scene 24, part 1.
    /// </summary>
    IEnumerator IeStoryChapter1Scene23Part3() //After battle win, Dorzan dead, talk to mayor
    {
        // The first step waits for the end of the frame the coroutine was started in, so the mode
        // and menu changes below happen after that frame has rendered.
        yield return new WaitForEndOfFrame();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause"; //Cannot use menu

        // Every tutorial entry is hidden here, but only indexes 0 to 4 are turned back on at the
        // end.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }

        AudioScript.audio.PlayVictoryBGM();
        // Victory music plays for three seconds before the ambient track stored on InGameManager
        // replaces it.
        yield return new WaitForSeconds(3.0f);
        AudioScript.audio.PlayInGame(InGameManager.manager.AmbientSounds);

        yield return new WaitForEndOfFrame();

        UnityEngine.AI.NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Dorzan's agent is reached through a fixed chain of first children under
        // StoryObjectChapter1[9], so reordering that hierarchy changes which object this finds.
        UnityEngine.AI.NavMeshAgent dorzanAgent = InGameManager.manager.StoryObjectChapter1[9].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UnityEngine.AI.NavMeshAgent>();

        // The Rigidbody stays kinematic while the agent drives the player, and is only set back to
        // non-kinematic after the dialog has closed.
        playerAgent.GetComponent<Rigidbody>().isKinematic = true;
        playerAgent.enabled = true;

        Vector3 tempDes = dorzanAgent.transform.position;
        // The target is 0.75 units toward negative z from Dorzan, so the player stops in front of
        // him rather than on his position; with Dorzan at z 10 the player is sent to z 9.25.
        tempDes.z -= 0.75f;
        playerAgent.destination = tempDes;
        // The short wait gives the agent time to compute its path; read at once, remainingDistance
        // can report 0 while the path is still pending, which would end the walk loop immediately.
        yield return new WaitForSeconds(0.1f);

        // Checked once per physics step with no timeout, so the coroutine stays here until the
        // agent reports 0.1 units or less left.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        // The mode is set to Play-Normal again once the player has arrived, before the dialog
        // opens.
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");

        yield return new WaitForSeconds(0.1f);
        dorzanAgent.enabled = false;

        // Opens the dialog panel; isBtnEnable is set true again before every following line.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Dorzan";
        txtDialogText.text = string.Empty;

        // While a line is shown, the camera follows the speaker through the three-argument
        // SetTarget; the one-argument form is used only after the panel closes.
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0.0f, -1.0f);
        // Both agents are disabled so neither moves during the talk, and the same animation calls
        // are repeated before each line.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        yield return new WaitForSeconds(0.5f);

        buttonScript.InteractButtonKind = "Story";
        string textStory = "You have gotten stronger, well Damien Trevil would not be happy hearing this news.";
        txtDialogText.text = string.Empty;

        // Typewriter loop, the same for every line: each character is appended, then the coroutine
        // waits 0.05 s after '.', '?' or '!' and 0.01 s otherwise, plus one frame. If
        // isSkipDialogText is set during a wait, it is cleared, the whole line is shown and the
        // loop stops. An empty line skips the loop and goes straight to waiting on
        // isDoneDialogText.
        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
                break;
            }

            yield return null;
        }

        // Marks the line as fully shown; the next line starts only once isDoneDialogText has been
        // set false again.
        isDoneDialogText = true;

        // While waiting, the BGM volume is re-applied from DatabaseManager every frame, so a
        // volume change takes effect during the pause.
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        // The player's name is read from CharacterInfo.PlayerName each time the player speaks.
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        // For this 21-character line, 20 characters wait 0.01 s and the closing '?' waits 0.05 s,
        // so typing it unskipped takes at least 0.25 s plus 21 frames.
        textStory = "Who is Damien Trevil?";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        textStory = "Well, you are a dead man anyway. He is much more stronger than you.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        // Dorzan speaks twice in a row here, so the camera and name are simply set to him again.
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        textStory = "You are no match with him, he is my Chief.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        textStory = "I will find Damien and kill him.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        // The period after "that" and the four trailing periods each take the longer 0.05 s pause,
        // so the laugh types out slowly.
        textStory = "Goodluck with that. Ahahaha....";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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

        // Die2 on Dorzan's DorzanScript runs only after his last line is dismissed, and 0.1 s
        // passes before the player's closing line.
        dorzanAgent.GetComponent<DorzanScript>().Die2();
        yield return new WaitForSeconds(0.1f);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        dorzanAgent.enabled = false;
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        textStory = "I must tell this to Fernando the Mayor.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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

        // The IsShow flag is cleared first and 0.5 s passes before the panel object is
        // deactivated, so the hide animation can play.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // Only the first five tutorial entries are re-enabled; any further entries stay hidden.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        // The agent is turned off and the Rigidbody made non-kinematic again, so the player moves
        // normally.
        playerAgent.enabled = false;
        playerAgent.GetComponent<Rigidbody>().isKinematic = false;
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Play-Normal"; //Can use menu
        // The on-screen joystick is put back at the start position held by its Joystick component,
        // so it does not stay offset.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;
        // Territorial enemy spawning is shown only after control and the menu have been restored.
        InGameManager.manager.ShowSpawnEnemyTerritorialScript();

        // The next story position is written through tempPlayer as the last step before the
        // coroutine ends.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 24;
        tempPlayer.StoryPart = 1;

        yield return null;
    }

    /// <summary>
    /// Moves the player to a fixed spot and walks them to a marker, then brings a soldier over for
    /// a five-line exchange that grants resources. The soldier is then sent to a second marker and
    /// hidden, and one more line is shown. Finally it starts enemy spawning and battle music and
    /// sets the story position to chapter 1, scene 27, part 1.
    /// </summary>
    IEnumerator IeStoryChapter1Scene26Part1() //After go out, prepare something, to go to defence scene
    {
        yield return new WaitForEndOfFrame();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause"; //Cannot use menu

        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }

        UnityEngine.AI.NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // The soldier is the agent two first-children below StoryObjectChapter1[10]; on the same
        // object, child 3's children 0 and 1 are the two walk targets and child 2 holds the
        // SpawnEnemyScript.
        UnityEngine.AI.NavMeshAgent soldierAgent = InGameManager.manager.StoryObjectChapter1[10].transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.AI.NavMeshAgent>();

        // Only local x and y are replaced with fixed values; local z keeps whatever value it had.
        Vector3 tempPos = playerAgent.transform.localPosition;
        tempPos.x = 15.054f;
        tempPos.y = -13.225f;
        playerAgent.transform.localPosition = tempPos;
        // The move happens while the agent is still disabled, and a physics step passes before it
        // is enabled, so the agent starts from the new spot.
        yield return new WaitForFixedUpdate();

        playerAgent.enabled = true;
        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[10].transform.GetChild(3).GetChild(0).position;
        playerAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);

        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // The soldier's speed is set to 2.0 before each of its two walks.
        soldierAgent.enabled = true;
        soldierAgent.speed = 2.0f;
        tempDes = playerAgent.transform.position;
        // The soldier stops 0.75 units toward negative z from where the player ended, the same
        // offset the player uses when approaching Dorzan.
        tempDes.z -= 0.75f;
        soldierAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);

        while (soldierAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        soldierAgent.enabled = false;
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        yield return new WaitForSeconds(0.5f);

        buttonScript.InteractButtonKind = "Story";
        // The player's name is put in front of this line, so its length and typing time change
        // with the name.
        string textStory = InGameManager.manager.Player.CharacterInfo.PlayerName + ", we need your help. We under attack.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        textStory = "Calm yourself. I will try to hold them.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = "Soldier";
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        textStory = "Right, I will tell other about this. Here, have some of my resource.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        // An empty speaker name marks the next line as narration.
        txtDialogName.text = string.Empty;
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        // The resources are added before the message is typed, so the totals rise whether or not
        // the line is skipped; the numbers in the text are written separately and must match these
        // three additions.
        InGameManager.manager.Player.CharacterInfo.Wood += 25;
        InGameManager.manager.Player.CharacterInfo.Stone += 50;
        InGameManager.manager.Player.CharacterInfo.Metal += 10;
        textStory = "You got 25 Woods, 50 Stone, and 10 Metal.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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
        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        txtDialogName.text = "Soldier";
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        textStory = "Excuse myself.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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

        // The panel closes before the soldier walks away, using the same hide-then-deactivate
        // order as the other endings.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform);
        // With the player's agent disabled, its NavMeshObstacle is enabled so the soldier's path
        // goes around the player; it is switched off again once the soldier arrives.
        playerAgent.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = true;

        soldierAgent.enabled = true;
        soldierAgent.speed = 2.0f;
        tempDes = InGameManager.manager.StoryObjectChapter1[10].transform.GetChild(3).GetChild(1).position;
        soldierAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);

        while (soldierAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        playerAgent.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = false;
        // The soldier object is deactivated once it reaches the second marker.
        soldierAgent.gameObject.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        // The panel is reopened for one last line before the battle starts.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;

        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");

        yield return new WaitForSeconds(0.5f);

        buttonScript.InteractButtonKind = "Story";
        textStory = "I need to prepare some tower here.";
        txtDialogText.text = string.Empty;

        for (int i = 0; i < textStory.Length; i++)
        {
            txtDialogText.text += textStory[i];
            if (textStory[i] == '.' || textStory[i] == '?' || textStory[i] == '!')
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
                txtDialogText.text = textStory;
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

        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        // Child 2's SpawnEnemyScript gets IsSpawn true and IsBoss false, and this happens only
        // after the last line has closed.
        InGameManager.manager.StoryObjectChapter1[10].transform.GetChild(2).GetComponent<SpawnEnemyScript>().IsSpawn = true;
        InGameManager.manager.StoryObjectChapter1[10].transform.GetChild(2).GetComponent<SpawnEnemyScript>().IsBoss = false;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        playerAgent.enabled = false;
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Play-Normal"; //Can use menu
        // Battle music starts when control returns, not during the dialog.
        AudioScript.audio.PlayBattleBGM();
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

        // The stored scene moves from 26 to 27 with part 1, and nothing is written for a later
        // part of scene 26.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 27;
        tempPlayer.StoryPart = 1;

        yield return null;
    }
}
