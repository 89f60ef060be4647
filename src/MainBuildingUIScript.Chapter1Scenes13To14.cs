/*
 * Plays two scripted story cutscenes as coroutines on the main building UI: a conversation between
 * the player and Flora, then a short chase after Dorzan. The coroutines share the class's dialog
 * state, which is the isBtnEnable, isSkipDialogText and isDoneDialogText flags, the
 * buttonScript.InteractButtonKind value and the dialog text fields. Every dialog line is typed out
 * one character at a time and then holds until isDoneDialogText is set back to false.
 * Scene13Part3b ends by fading to black and setting the Fade value 2. It then enables
 * StoryObjectChapter1[8], records chapter 1, scene 14, part 1 and calls
 * StoryUIRepresentativeScene. Scene14Part1 checks for Fade 2, plays the Dorzan sequence and ends
 * by calling MoveToGreenland after a white fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour {

    /// <summary>
    /// Walks the player up to Flora, runs the scripted exchange between them line by line, then
    /// sends the player away behind a black fade and records scene 14, part 1 as the next story
    /// step.
    /// </summary>
    IEnumerator IeStoryChapter1Scene13Part3b()
    {
        // Waits one frame before switching the UI mode, so the mode change and pause status are
        // applied after the current frame's UI work has finished.
        yield return new WaitForEndOfFrame();

        // The UI goes to the normal play layout, but MenuStatus is set to "Pause" so that menu
        // input stays locked while the cutscene runs.
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();

        // Hides every tutorial overlay so none of them covers the dialog box during the cutscene.
        for (int i = 0; i < this.tutorialUIList.Length; i++)
        {
            this.tutorialUIList[i].SetActive(false);
        }

        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Flora's agent is found by fixed child indexes under StoryObjectChapter1[5], so any
        // change to that object's hierarchy changes which object this reaches.
        NavMeshAgent floraAgent = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(1).GetComponent<NavMeshAgent>();
        Vector3 tempDes;

        playerAgent.enabled = true;
        tempDes = floraAgent.transform.position;
        // The goal is 0.75 units along +z from Flora, so the player stops beside her rather than
        // on her. For example, with Flora at z = 4 the player heads for z = 4.75.
        tempDes.z += 0.75f;
        playerAgent.destination = tempDes;
        // The short wait gives the agent time to compute its path before remainingDistance is
        // read, so the loop below does not act on a value from before the path existed.
        yield return new WaitForSeconds(.1f);

        // The loop polls once per physics step and moves on once the player is within 0.1 units of
        // the goal.
        while (playerAgent.remainingDistance > .1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);
        dialogUIObj.SetActive(true);
        this.dialogUIAnim.SetBool(("IsShow"), true);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        // Interaction is blocked for half a second while the dialog box animates in, so a press
        // made during that time cannot advance a line that has not been shown yet.
        this.isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);
        this.isBtnEnable = true;
        // Tags the interact button as "Story", so pressing it is treated as advancing this dialog.
        this.buttonScript.InteractButtonKind = "Story";
        // Both agents are turned off while they talk, so neither keeps steering. The animations
        // set here keep the player facing forward and Flora facing backward during the
        // conversation.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        // The camera follows whoever is speaking. Each line retargets it to the player or to
        // Flora, with the same 0 and -1 offsets each time.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // Every line below follows the same pattern: set the speaker name and camera target, type
        // the text out, then wait for the line to be dismissed.
        string realString = "Hey there Flora.";
        txtInteractDialogText.text = string.Empty;
        // Builds the text one character at a time for a typewriter effect. Each character waits
        // 0.05 s after '.', '?' or '!' and 0.01 s otherwise, plus one extra frame from the yield
        // at the end of the loop.
        for (int i = 0; i < realString.Length; i++)
        {
            // Appends to the text already shown, so the field must be cleared before the loop
            // starts, as the line above does.
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            // When a skip request arrives, the whole line is shown at once and the flag is
            // cleared, so the request does not also cut short the next line.
            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            // This extra frame means the typing speed is never faster than one character per
            // frame, even when the timed waits are very short.
            yield return null;
        }
        // Marks the line as fully shown. The coroutine then parks in the loop below until
        // isDoneDialogText is set back to false.
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            // While waiting, the coroutine reapplies the stored BGM volume every frame, so the
            // music level follows the current setting during the pause.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        // The agent and animation state is set again before each line, so both characters keep
        // their talking poses even if something changed them while the coroutine waited.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        // The speaker name is the literal "Flora", while the player's lines use the name read from
        // CharacterInfo.
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        // Inserts the player's stored name into Flora's question, so the line is built when it
        // runs rather than being fixed text.
        realString = "Hey " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ", have you seen Rondo?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // Worked timing: "Not yet..." has 10 characters, 7 of them plain at 0.01 s and 3 periods
        // at 0.05 s. That gives 0.07 + 0.15 = 0.22 s of timed waits, plus one frame for each
        // character.
        realString = "Not yet...";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        // Flora's turn: the name is set to "Flora" and the camera follows her agent for this line.
        realString = "When he will come back?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        realString = "When he will come back?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // The player's reply; the name and camera switch back to the player before this text is
        // typed.
        realString = "Look to tell you the truth, Rondo would not comes back...";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        // Worked timing: "Why???" gives 3 × 0.01 + 3 × 0.05 = 0.18 s of timed waits. Each '?'
        // counts as punctuation separately.
        realString = "Why???";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        realString = "Well. he is dead.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        // The escaped double quotes are shown as ordinary characters. They are not among the pause
        // characters, so they get the short 0.01 s wait.
        realString = "\"Cries\" So you lied to me this whole time?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        realString = "I am sorry.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);

        // Flora's last line; after it comes the player's closing line, and then the dialog box
        // closes.
        realString = "\"Cries\" Please leave.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // The closing narration is shown under the player's name, because the name set in the
        // block above is not changed for it.
        realString = "\"You loss connection with Flora\".";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Hides the dialog box with its animation first, then waits 0.5 s before deactivating the
        // object, so the hide animation has time to play.
        this.dialogUIAnim.SetBool(("IsShow"), false);

        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // Calls SetTarget with no offsets, going back to its default follow instead of the
        // close-up framing used during the dialog.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        yield return new WaitForEndOfFrame();

        // The agent is turned back on before a destination is given, because the conversation left
        // it disabled. The player then walks 2 units along +z from where they stand.
        playerAgent.enabled = true;
        tempDes = playerAgent.transform.position;
        tempDes.z += 2f;
        playerAgent.destination = tempDes;
        
        yield return new WaitForSeconds(1f);
        // Fades to black with the Fade value 2; Scene14Part1 checks for this value so it does not
        // run the fade a second time.
        this.storyBlackScreenAnim.gameObject.SetActive(true);
        this.storyBlackScreenAnim.SetInteger("Fade", 2);

        // Enables the scene 14 object group, which Scene14Part1 reads for Dorzan, the arrow and
        // its spawn and goal points.
        MainBuildingManager.manager.StoryObjectChapter1[8].SetActive(true);

        yield return new WaitForSeconds(.5f);
        // Puts the on-screen joystick back at its starting position, so no stale stick offset is
        // left after the cutscene.
        this.analogJoystick.transform.localPosition = this.analogJoystick.GetComponent<Joystick>().M_StartPos;


        // Writes chapter 1, scene 14, part 1 into the player's CharacterInfo, then hands those
        // chapter and scene numbers to StoryUIRepresentativeScene.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 14;
        tempPlayer.StoryPart = 1;
        this.StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

        yield return null;
    }

    /// <summary>
    /// Moves the player next to Dorzan under a "Later on" caption. After a short exchange the
    /// player chases Dorzan to a goal point, and the scene then moves to Greenland after a white
    /// fade.
    /// </summary>
    IEnumerator IeStoryChapter1Scene14Part1()
    {
        yield return new WaitForEndOfFrame();

        // The arrow is found through fixed child indexes under StoryObjectChapter1[8] and hidden
        // until Dorzan is reached. The same reference is used again later.
        GameObject tempArrow = MainBuildingManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(1).GetChild(0).gameObject;
        tempArrow.SetActive(false);

        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < this.tutorialUIList.Length; i++)
        {
            this.tutorialUIList[i].SetActive(false);
        }

        // Resets the joystick at the start as well, since this part may be entered without the
        // reset at the end of Scene13Part3b.
        this.analogJoystick.transform.localPosition = this.analogJoystick.GetComponent<Joystick>().M_StartPos;

        // Records part 2 before the cutscene plays, so the stored progress is already part 2 while
        // this sequence runs.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 14;
        tempPlayer.StoryPart = 2;

        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent dorzanAgent = MainBuildingManager.manager.StoryObjectChapter1[8].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        Vector3 tempPos, tempDes;

        // Covers the screen only if the earlier fade has not already left Fade at 2, and waits 0.5
        // s so the screen is dark before the player is moved.
        if (this.storyBlackScreenAnim.GetInteger("Fade") != 2)
        {
            this.storyBlackScreenAnim.gameObject.SetActive(true);
            this.storyBlackScreenAnim.SetInteger("Fade", 2);
            yield return new WaitForSeconds(.5f);
        }

        //02. player are teleport near dorzan and go to him with some text pops up
        playerAgent.enabled = false;
        tempPos = MainBuildingManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(0).transform.position;
        playerAgent.transform.position = tempPos;
        // The caption shows for 3 s, then gets 0.75 s to animate out before the black screen fades
        // away with Fade 0.
        this.txtPrologue.text = "Later on";
        this.txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        this.txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        yield return new WaitForSeconds(0.75f);
        this.storyBlackScreenAnim.SetInteger("Fade", 0);

        playerAgent.enabled = true;
        tempDes = playerAgent.transform.position;
        // The player walks 3 units along -x from the spawn point, while Dorzan walks to the second
        // child point under the same group.
        tempDes.x -= 3f;
        playerAgent.destination = tempDes;

        dorzanAgent.enabled = true;
        tempDes = MainBuildingManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(1).transform.position;
        dorzanAgent.destination = tempDes;

        yield return new WaitForSeconds(0.5f);
        // The black screen object is deactivated 0.5 s after its fade starts, so it does not stay
        // over the scene.
        this.storyBlackScreenAnim.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        // As in the earlier scene, the loop polls each physics step until the player is within 0.1
        // units of the goal.
        while (playerAgent.remainingDistance > .1f)
        {
            yield return new WaitForFixedUpdate();
        }

        //06. Player talk to dorzan
        yield return new WaitForSeconds(0.1f);

        // Places the arrow on Dorzan's current position and plays its sound before the dialog
        // opens.
        tempArrow.transform.position = dorzanAgent.transform.position;
        tempArrow.SetActive(true);
        AudioScript.audio.PlayArrowSound();

        yield return new WaitForSeconds(0.25f);

        dialogUIObj.SetActive(true);
        this.dialogUIAnim.SetBool(("IsShow"), true);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        this.isBtnEnable = false;
        // Battle music starts once the dialog box has finished showing, at the same moment input
        // is allowed again.
        yield return new WaitForSeconds(0.5f);
        AudioScript.audio.PlayBattleBGM();
        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // Both lines here are spoken under the player's name, and the camera stays on the player.
        string realString = "\"You see someone\"";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The player's agent stays disabled and facing right for the second line, just as it did
        // for the first.
        this.isBtnEnable = true;
        this.buttonScript.InteractButtonKind = "Story";
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        realString = "Who's there?!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < realString.Length; i++)
        {
            txtInteractDialogText.text += realString[i];

            //check int -> "." = 46, "?" = 63, "!" = 33
            if (realString[i] == '.' || realString[i] == '?' || realString[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (this.isSkipDialogText)
            {
                this.isSkipDialogText = false;
                txtInteractDialogText.text = realString;
                break;
            }

            yield return null;
        }
        this.isDoneDialogText = true;
        while (this.isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Closes the dialog box before the chase, using the same 0.5 s hide-then-deactivate order
        // as the earlier scene.
        this.dialogUIAnim.SetBool(("IsShow"), false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        dorzanAgent.enabled = true;
        playerAgent.enabled = true;

        // Both agents are set to the same speed, so the player follows Dorzan without catching up
        // just by being faster.
        dorzanAgent.speed = 2f;
        playerAgent.speed = 2f;
        tempDes = MainBuildingManager.manager.StoryObjectChapter1[8].transform.GetChild(1).GetChild(2).transform.position;
        dorzanAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // On each physics step the player's destination is reset to Dorzan's current position, so
        // the player follows him along his route rather than heading for a fixed point.
        while (dorzanAgent.remainingDistance > 0.1)
        {
            playerAgent.destination = dorzanAgent.transform.position;
            yield return new WaitForFixedUpdate();
        }
        // When Dorzan reaches the goal he is deactivated, and the player is sent to that same
        // point so the player arrives where he vanished.
        dorzanAgent.gameObject.SetActive(false);
        playerAgent.destination = tempDes;

        yield return new WaitForSeconds(0.1f);

        // Waits until the player is within 0.1 units of the point where Dorzan disappeared.
        while (playerAgent.remainingDistance > .1f)
        {
            yield return new WaitForFixedUpdate();
        }

        // Starts a white fade and waits 0.5 s for it before MoveToGreenland runs, so the change of
        // area happens under the fade.
        this.whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(.5f);

        MainBuildingManager.manager.MoveToGreenland();
        // Resets the joystick again after the move, so the next area starts with the stick at its
        // starting position.
        this.analogJoystick.transform.localPosition = this.analogJoystick.GetComponent<Joystick>().M_StartPos;

        yield return null;
    }
}
