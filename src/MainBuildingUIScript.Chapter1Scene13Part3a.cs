/*
 * Plays one story cutscene as a coroutine on this UI partial class. It walks the player to Flora
 * with a NavMeshAgent and runs a chain of typed-out dialog lines. It then brings Rondo out to join
 * them, runs more dialog, and walks the player off under a fade to black. Finally it enables the
 * next story object and sets the character's progress to chapter 1, scene 14, part 1. Each line
 * hands control back through the shared flags isSkipDialogText and isDoneDialogText. Every wait
 * loop only ends once isDoneDialogText is set back to false from outside this coroutine, because
 * nothing here clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.AI;

public partial class MainBuildingUIScript : MonoBehaviour
{
    // Ch-1 Scene-13, Part-3
    IEnumerator IeStoryChapter1Scene13Part3a()
    {
        // Waits for the end of the frame before changing the UI mode and menu status, so whatever
        // started the coroutine finishes its frame first.
        yield return new WaitForEndOfFrame();

        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";

        // Every entry of tutorialUIList is hidden before the cutscene moves anyone; an empty array
        // just skips the loop.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }
        var playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Get NPCs
        var floraAgent = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(1).GetComponent<NavMeshAgent>();
        // Flora and Rondo are found by fixed child indices under StoryObjectChapter1[5]: child 1,
        // then child 1 for Flora and child 0 for Rondo. Reordering that hierarchy would pick the
        // wrong objects, or fail at GetComponent or GetChild.
        var rondoAgent = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        // Set Tempat Rondo berdiri
        var tempPos = MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(2).GetChild(1).transform.position;
        // Rondo is placed at child 2 / child 1 of the same story object and then deactivated, so
        // he stays out of view until Flora calls him later.
        rondoAgent.transform.position = tempPos;
        rondoAgent.gameObject.SetActive(false);
        // Autorun Player
        playerAgent.enabled = true;
        // The target is Flora's position moved 0.75 units along +z. For example, Flora at z = 4.0
        // sends the player to z = 4.75.
        var tempDes = floraAgent.transform.position;
        tempDes.z += 0.75f;
        playerAgent.destination = tempDes;
        // The short pause gives the agent time to take the new destination. Without it
        // remainingDistance can still read a stale or zero value, and the loop below would end at
        // once.
        yield return new WaitForSeconds(0.1f);
        // Polls once per physics step until the player is within 0.1 units of the target; this
        // loop has no other exit.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        // The dialog panel is activated before its animator's IsShow flag is set, so the show
        // animation plays on a live object.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;

        // Input is blocked for the 0.5 s the panel takes to appear. It is then re-enabled with the
        // interact button set to the "Story" kind, which advances the dialog.
        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // Agents are disabled so nothing moves while talking, and each character is given a facing
        // animation for the exchange.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        // The camera focuses on the current speaker; every dialog step pairs a speaker name with a
        // SetTarget call.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

        var text = "Hey there Flora, where's Rondo?";
        txtInteractDialogText.text = string.Empty;
        // Typewriter effect that adds one character per pass. It waits 0.05 s after '.', '?' or
        // '!' and 0.01 s after anything else, plus one extra frame. This 31-character line has one
        // '?', so it takes at least 30 × 0.01 + 0.05 = 0.35 s plus 31 frames.
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            // A skip request is consumed by resetting the flag, so it cannot also skip the next
            // line. The full text is shown at once.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        // Marks the line as fully shown, then holds here until the flag is cleared from outside
        // this coroutine. The BGM volume is reapplied from the saved setting on each frame of the
        // wait.
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }

        // This block repeats before every line: freeze agents, reset facing animations, re-enable
        // the Story button. The animations are then re-asserted even if something changed them
        // during the previous wait.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0, -1);

        // The player's name is inserted into Flora's reply, so its length and typing time vary
        // with the name.
        text = "Hey " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ", he is inside let me call him.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        // From here Flora turns with "MoveRight" instead of "MoveBackward" while she calls Rondo.
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0, -1);

        // Each of the three '!' characters gets the longer 0.05 s pause, so this short line still
        // lasts at least 0.21 s.
        text = "Rondoo!!!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Rondo";
        // Rondo's object is still inactive at this point. The camera targets the transform placed
        // at his standing spot earlier, so his lines are framed before he appears.
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0, -1);

        text = "Yes? What is it Flora?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0, -1);

        // A line that begins with the player's name; an empty name would leave the text starting
        // with a space.
        text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName + " is here.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Rondo";
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0, -1);

        text = "Be there in a minute.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        // Hides the panel by clearing IsShow and giving the animation 0.5 s before the object is
        // deactivated.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // This SetTarget call passes only the transform, unlike the dialog steps, which also pass
        // 0 and -1.
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform);
        yield return new WaitForEndOfFrame();
        // Rondo is activated with his agent disabled and given a facing animation. The agent is
        // enabled only after a 0.1 s pause, so he does not start pathing before the animation is
        // applied.
        rondoAgent.gameObject.SetActive(true);
        rondoAgent.enabled = false;
        yield return new WaitForEndOfFrame();
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        yield return new WaitForSeconds(0.1f);
        rondoAgent.enabled = true;
        // Rondo's target is Flora's position moved 0.75 units along +x. For example, Flora at x =
        // 2.0 gives x = 2.75, beside her rather than where the player stands on the z side.
        tempDes = floraAgent.transform.position;
        tempDes.x += 0.75f;
        rondoAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);
        // Same arrival poll as for the player, but there is no settling pause after it, so the
        // dialog panel opens as soon as he is within 0.1 units.
        while (rondoAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        // Repeats the panel-show sequence used before the first line, this time with Rondo named
        // as the speaker.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtInteractDialogName.text = "Rondo";
        txtInteractDialogText.text = string.Empty;

        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // All three agents are now frozen, since Rondo is active and would otherwise keep
        // steering.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        MainBuildingManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0, -1);

        text = "Oh hello there.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

        text = "Its nice to see you again.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        // From this line on, each step adds a 0.1 s pause after resetting animations and before
        // re-enabling the button.
        yield return new WaitForSeconds(0.1f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = "Flora";
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0, -1);

        // Flora's line includes the player's name again, so its length and typing time vary with
        // the name.
        text = "Well " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + " if theres anything we can help, let us know.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        yield return new WaitForSeconds(0.1f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

        text = "Thanks, I'll remember that.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        floraAgent.enabled = false;
        floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        yield return new WaitForSeconds(0.1f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

        // The escaped quotes are typed like any other character at 0.01 s. Only the final '.' gets
        // the longer pause, because the one inside the quotes comes before the closing quote.
        text = "\"You gain connection with Flora and Rondo\".";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; ++i)
        {
            txtInteractDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!') { yield return new WaitForSeconds(0.05f); }
            else { yield return new WaitForSeconds(0.01f); }
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }
        isDoneDialogText = true;
        while (isDoneDialogText) { AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume); yield return new WaitForEndOfFrame(); }


        // Closes the dialog for the last time, with the same 0.5 s hide delay.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        yield return new WaitForEndOfFrame();
        // The player walks 2 units along +z from where they stand. For example, z = 6.0 gives a
        // target of z = 8.0.
        playerAgent.enabled = true;
        tempDes = playerAgent.transform.position;
        tempDes.z += 2f;
        playerAgent.destination = tempDes;
        // Waits a fixed 1 s instead of waiting for arrival, so the fade can begin while the player
        // is still walking.
        yield return new WaitForSeconds(1f);
        // The black-screen object is activated before its animator parameters are written. Fade is
        // set to -1 and then 2, 0.1 s apart, with 0.5 s allowed before the next story object is
        // enabled.
        storyBlackScreenAnim.gameObject.SetActive(true);
        storyBlackScreenAnim.SetInteger("Fade", -1);
        yield return new WaitForSeconds(0.1f);
        storyBlackScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);

        // Ngaktifin Story Chapter-1 Scene-14 Part-1
        MainBuildingManager.manager.StoryObjectChapter1[8].SetActive(true);

        // Returns the on-screen joystick to its start position, so it does not keep an offset from
        // before the cutscene.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Progress is written as chapter 1, scene 14, part 1. The chapter and scene are then
        // handed to StoryUIRepresentativeScene, so the fields must be set before that call.
        var tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 14;
        tempPlayer.StoryPart = 1;
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        // Yields once more so the coroutine finishes on a later frame than the progress update.
        yield return null;
    }
}
