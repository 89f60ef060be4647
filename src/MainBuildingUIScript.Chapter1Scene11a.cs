/*
 * Plays a scripted cutscene as a single coroutine: the player and Rondo walk by NavMesh to set
 * points, then a run of typewriter dialogue lines plays between the player, Rondo and Flora, with
 * the camera following each speaker. Every line is typed out one character at a time and then held
 * until another method clears isDoneDialogText. isSkipDialogText lets the rest of a line appear at
 * once. During the scene MenuStatus stays "Pause". At the end the dialogue panel closes, the
 * tutorial UI and joystick are restored, normal play resumes, and chapter 1, scene 12, part 1 is
 * written into the player's CharacterInfo value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Runs as a Unity coroutine that assumes StoryObjectChapter1[5] has this layout: child 1 holds
    /// Rondo at index 0 and Flora at index 1, and child 2's first child marks where the player
    /// walks. Rondo's agent is never enabled before his first walk, so it must already be enabled
    /// and on the NavMesh.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11aPart4()
    {
        // Waiting one frame lets anything started in the same frame settle before the player's
        // Rigidbody and the mode are changed.
        yield return new WaitForEndOfFrame();

        // The Rigidbody is made kinematic here, and physics is turned back on only after the
        // NavMesh agent has been given its first destination.
        MainBuildingManager.manager.Player.GetComponent<Rigidbody>().isKinematic = true;
        ChangeMode("Play-Normal");
        // ChangeMode switches to normal play, but MenuStatus is then forced to "Pause", and it
        // stays that way until the end of the scene.
        MainBuildingManager.manager.MenuStatus = "Pause";

        yield return new WaitForEndOfFrame();
        // Every tutorial UI element is hidden for the cutscene, but only indices 0 to 4 are turned
        // back on at the end.
        for (int n = 0; n < tutorialUIList.Length; n++)
        {
            tutorialUIList[n].SetActive(false);
        }
        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent rondoAgent = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent floraAgent = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(1).GetComponent<NavMeshAgent>();

        // The player's NavMesh agent is switched on only for the scripted walks and is switched
        // off again before each dialogue.
        playerAgent.enabled = true;
        Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(2).GetChild(0).transform.position;

        playerAgent.destination = tempDes;
        // The 0.1 s pause gives the agent time to calculate a path before remainingDistance is
        // polled, so the loop below reads a real distance.
        yield return new WaitForSeconds(0.1f);

        MainBuildingManager.manager.Player.GetComponent<Rigidbody>().isKinematic = false;
        // Polls once per physics step until the player is within 0.1 units of the marker. If the
        // destination can never be reached within that distance, the coroutine waits here forever.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        playerAgent.enabled = false;
        // After the agent is turned off, the player is set to face right toward where Rondo will
        // stop.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        // Rondo's target is 0.75 units along +x from the player. For example, a player at (3, 0,
        // 4) sends Rondo to (3.75, 0, 4), so Rondo stands on the player's right and faces left.
        tempDes = playerAgent.transform.position;
        tempDes.x += 0.75f;
        rondoAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);

        while (rondoAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        // start dialogue

        dialogUIObj.SetActive(true);
        // Every dialogue block uses the same setup: activate the panel, choose the named layout,
        // set the speaker, start the show animation, and clear any leftover text.
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = "Rondo";
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;

        MainBuildingManager.manager.MenuStatus = "Pause";
        // Input is blocked for the 0.5 s the panel takes to animate in, so a press cannot skip or
        // advance a line that hasn't started.
        isBtnEnable = false;
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        // Sets InteractButtonKind to "Story", so the interact button is read in story mode while
        // this line is on screen.
        buttonScript.InteractButtonKind = "Story";

        string tempText = "Oh good, you found it.";
        txtInteractDialogText.text = string.Empty;
        // Typewriter loop that appends one character per step. It waits 0.05 s after '.', '?' or
        // '!' and 0.01 s after any other character, then one more frame. For "Oh good, you found
        // it." (22 characters, with the final '.' as the only stop), that is at least 21 × 0.01 +
        // 0.05 = 0.26 s plus 22 frames. Commas get no extra pause.
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }
            // The skip flag is read once per character. When it is set, the flag is cleared before
            // the full text is shown, so the skip press affects this line only and not the next
            // one.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = tempText;
                break;
            }
            else
            {
                yield return null;
            }
        }
        // Holds the finished line until isDoneDialogText turns false. This coroutine never clears
        // it, so another method must do so for the scene to go on.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            // The background music volume is set from the saved setting again on every frame while
            // the line is held.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The speaker name switches to the player's own name. Only the name and text change,
        // because the panel is already open.
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        tempText = "\"You give Crystalake flower to Rondo\".";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

        // Opens the panel and shows it again for Rondo's next line, then keeps input off for the
        // same 0.5 s as before.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = "Rondo";
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;

        MainBuildingManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Now, let's meet Flora, she is right there.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        // The camera goes back to the player before the panel is hidden for the walk to Flora.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        dialogUIAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        // Both agents are switched back on so they can walk to Flora.
        rondoAgent.enabled = true;
        playerAgent.enabled = true;
        // Both targets are offset from Flora's position. Rondo stops 0.75 units along +x, and the
        // player stops a further 0.75 along +z. For example, Flora at (2, 0, 5) gives Rondo (2.75,
        // 0, 5) and the player (2.75, 0, 5.75).
        tempDes = floraAgent.transform.position;
        tempDes.x += 0.75f;
        rondoAgent.destination = tempDes;
        tempDes.z += 0.75f;
        playerAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);

        // Waits for Rondo first and then for the player. Both agents move at the same time, so the
        // second loop may end at once if the player arrived first.
        while (rondoAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        // All three agents are switched off, and facing animations are set so Rondo and the player
        // turn left toward Flora and Flora turns right toward them.
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = "Rondo";
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;
        MainBuildingManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The player's name is added at the end of the string, so its characters are typed out
        // too. The line has no closing punctuation, so there is no longer pause at its end.
        tempText = "Hello Flora I have a suprise for you, but before that, meet my friend " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Between lines the agents stay off, and only the facing poses and camera target change to
        // show who is speaking. The panel stays open.
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        // The player's line is set up without the 0.5 s input lock, because the panel is already
        // on screen.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Hello Flora, nice to meet you.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        // The camera moves to Flora for her reply. The name and interact mode are set again before
        // typing starts.
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Nice to meet you too.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Everyone turns back to face each other in the same way as the greeting, with the camera
        // on Rondo.
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Rondo";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "\"Give Crystalake flower to Flora\". This is the flower you requested.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Woah Rondo you found it! Thank you so much.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Rondo";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The text builds as "Thanks for <name> too.", and a sentence is added only when
        // PlayerGender is exactly "Male" or "Female". Any other value, including a different case,
        // leaves just the first sentence.
        tempText = "Thanks for " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + " too.";
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerGender == "Male")
            tempText += " He help me get the flower";
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerGender == "Female")
            tempText += " She help me get the flower";

        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Rondo and Flora both take the "MoveBackward" pose while the player takes "MoveForward"
        // to say goodbye, and the camera follows the player.
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Your welcome, I'm sorry but I need to meet someone now. Bye for now.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Rondo";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The player's name is added between "Then, bye " and the final '.', so the pause for the
        // full stop comes only at the very end.
        tempText = "Then, bye " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ".";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        tempText = "Thanks " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ". Take care.";
        txtInteractDialogText.text = string.Empty;
        for (int n = 0; n < tempText.Length; n++)
        {
            txtInteractDialogText.text += tempText[n];

            if (tempText[n] == '.' || tempText[n] == '?' || tempText[n] == '!')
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
            else
            {
                yield return null;
            }
        }
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // After the last line only the NPCs are posed. The player's agent stays off, and later
        // movement uses the restored play mode.
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        // End dialogue

        yield return new WaitForSeconds(0.1f);
        // The camera goes back to the player, and "IsShow" is cleared so the panel animates out.
        // It is switched off after a 0.5 s wait so the animation can finish.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // Only the first five tutorial UI entries are turned back on, so any entry past index 4
        // that was hidden at the start stays hidden. A list with fewer than five entries would
        // throw here.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();

        // The joystick goes back to its stored start position before input is returned.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        ChangeMode("Play-Normal");
        // MenuStatus is reset from "Pause" to "Play-Normal" so normal play and input can resume.
        MainBuildingManager.manager.MenuStatus = "Play-Normal";

        // The next story position (chapter 1, scene 12, part 1) is written to the value read from
        // CharacterInfo. Whether this changes the player's stored data depends on whether
        // CharacterClass is a reference type.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 12;
        tempPlayer.StoryPart = 1;
        yield return null;
    }
}
