/*
 * Plays a scripted story cutscene, with movement and dialog, as one Unity coroutine. It hides one
 * story object, sets the menu status to "Pause", and places Devina, Larry, Abraham and the player
 * at fixed local coordinates. It then walks them between waypoint transforms with NavMeshAgents,
 * polling remainingDistance each physics step. Between the walks it types each dialog line
 * character by character and waits until other code clears isDoneDialogText, so progress depends
 * on that flag and on isSkipDialogText being set elsewhere. At the end it stamps chapter 1, scene
 * 5 and, if the menu is still paused, hands those numbers to StoryUIRepresentativeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    #region coroutine
    /// <summary>
    /// Runs as a coroutine, so each yield hands control back to Unity and the cutscene spreads over
    /// many frames. The waits in it are the only pacing, and a change to them alters timing only,
    /// not order.
    /// </summary>
    IEnumerator IeStoryChapter1Scene4()
    {
        // Defers the first step to the end of the frame in which the coroutine was started, before
        // any scene object is touched.
        yield return new WaitForEndOfFrame();
        // Hides element 2 of StoryObjectChapter1, while element 0 supplies every character and
        // waypoint used below.
        MainBuildingManager.manager.StoryObjectChapter1[2].SetActive(false);
        // The "Pause" status is checked again at the very end, and StoryUIRepresentativeScene runs
        // there only if it still holds.
        MainBuildingManager.manager.MenuStatus = "Pause";
        // Applies the BGM volume stored in DatabaseManager, which is applied again every frame
        // while each dialog line waits.
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
        // Deactivates every tutorial UI object so none shows during the cutscene.
        for (int i = 0; i < tutorialUIList.Length; i++)
            tutorialUIList[i].SetActive(false);
        // Child 1 of StoryObjectChapter1[0] holds the waypoints, indexed 0 to 3. Waypoint 0 is
        // where Devina walks first.
        Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(1).GetChild(0)
            .transform.position;
        // Child 0 of StoryObjectChapter1[0] holds the characters. Index 0 is taken as Devina, 1 as
        // Larry and 2 as Abraham, so reordering those children swaps their roles.
        NavMeshAgent devinaAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(0)
            .GetComponent<NavMeshAgent>();
        NavMeshAgent larryAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(1)
            .GetComponent<NavMeshAgent>();
        NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(2)
            .GetComponent<NavMeshAgent>();
        // The player's own NavMeshAgent drives the player along with the NPCs.
        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Waits one more end of frame after the components are looked up and before any position
        // is changed.
        yield return new WaitForEndOfFrame();
        // Devina's agent is switched off while her local position is written and switched on again
        // afterwards. Only x and y are overwritten and z keeps its value, so a local position of
        // (3, 5, 7) becomes (0, -2.1, 7).
        devinaAgent.enabled = false;
        Vector3 tempPos = devinaAgent.transform.localPosition;
        tempPos.x = 0;
        tempPos.y = -2.1f;
        devinaAgent.transform.localPosition = tempPos;
        devinaAgent.enabled = true;
        // Larry and Abraham get the same x/y overwrite, but their agents are not toggled here and
        // stay in whatever enabled state they had.
        tempPos = larryAgent.transform.localPosition;
        tempPos.x = 1.878f;
        tempPos.y = 4.248f;
        larryAgent.transform.localPosition = tempPos;
        tempPos = abrahamAgent.transform.localPosition;
        tempPos.x = -6.85f;
        tempPos.y = 2.76f;
        abrahamAgent.transform.localPosition = tempPos;
        // The player is placed at local x 0, y -11.095 below Devina's start, then the agent is
        // enabled so it can be given destinations.
        tempPos = playerAgent.transform.localPosition;
        tempPos.x = 0;
        tempPos.y = -11.095f;
        playerAgent.transform.localPosition = tempPos;
        playerAgent.enabled = true;
        // Devina starts walking to waypoint 0.
        devinaAgent.destination = tempDes;
        // The 0.1 s pause gives the agent time to compute its path before remainingDistance is
        // read. While the path is still pending that value can be 0, which would end the loop
        // below at once.
        yield return new WaitForSeconds(0.1f);
        // On each physics step the player's destination is reset to Devina's current position, so
        // the player trails her until she is within 0.1 units of waypoint 0.
        while (devinaAgent.remainingDistance > 0.1f)
        {
            playerAgent.destination = devinaAgent.transform.position;
            yield return new WaitForFixedUpdate();
        }
        // The player's final spot is 0.75 world units toward -x from Devina. With Devina at (4, 0,
        // 2), the player is sent to (3.25, 0, 2).
        tempPos = devinaAgent.transform.position;
        tempPos.x -= 0.75f;
        playerAgent.destination = tempPos;
        yield return new WaitForSeconds(0.1f);
        // Blocks until the player is within 0.1 units of that spot.
        while (playerAgent.remainingDistance > 0.1f)
            yield return new WaitForFixedUpdate();
        yield return new WaitForSeconds(0.1f);
        // The player's agent is turned off once it arrives. The player plays "MoveRight", toward
        // Devina on the +x side, and Devina plays "MoveLeft".
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        // Shows the dialog panel with its name box (IsTextOnly false) and empties the text before
        // the show animation starts.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = "Devina";
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;
        MainBuildingManager.manager.MenuStatus = "Pause";
        // The button flag stays false for the 0.5 s in which the panel animates in and the camera
        // moves to Devina with a -1 offset.
        isBtnEnable = false;
        MainBuildingManager.manager.CameraManager.SetTarget(devinaAgent.transform, 0f, -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        // Marks the interact button as driving story dialog while the lines are shown.
        buttonScript.InteractButtonKind = "Story";
        string Text = "Welcome to Tiverton, as you can see..";
        txtInteractDialogText.text = string.Empty;
        // Typewriter loop. Each character is appended, followed by a 0.05 s wait after '.', '?' or
        // '!' and a 0.01 s wait otherwise, plus one frame. For "Hi." that is 0.01, 0.01 and 0.05
        // s. If isSkipDialogText is set during a wait, the flag is reset and the full line
        // replaces the partial text.
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
                break;
            }
            yield return null;
        }
        // Raises isDoneDialogText and spins until other code lowers it, so the next step waits for
        // that signal. Meanwhile the stored BGM volume is applied again every frame.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        // Hides the panel and waits 0.5 s before Larry moves.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        // Waypoint 1 is Larry's entrance point. The camera follows him as he walks.
        tempDes = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(1).GetChild(1)
            .transform.position;
        larryAgent.destination = tempDes;
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        yield return new WaitForSeconds(0.1f);
        while (larryAgent.remainingDistance > 0.1f)
            yield return new WaitForFixedUpdate();
        // Once Larry is within 0.1 units, his agent is stopped and disabled, and after 0.2 s he
        // and Devina turn to face each other.
        larryAgent.Stop();
        larryAgent.enabled = false;
        yield return new WaitForSeconds(0.2f);
        larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        dialogUIAnim.SetBool("IsTextOnly", false);
        dialogUIAnim.SetBool("IsShow", true);
        // Larry is labelled "Man" until Devina names him.
        txtInteractDialogName.text = "Man";
        Text = "Hold it right there.";
        txtInteractDialogText.text = string.Empty;
        // The camera targets Larry with a -0.5 offset on its first axis, where the other dialog
        // shots use 0.
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, -0.5f, -1f);
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
                break;
            }
            yield return null;
        }
        // Every later line follows the same type, skip and wait-for-isDoneDialogText pattern.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        // The panel is hidden and the camera offsets are reset to zero to follow Larry's next
        // walk.
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, 0f);
        // Larry's agent is re-enabled and sent one unit along +z from the player's current world
        // position.
        larryAgent.enabled = true;
        tempDes = playerAgent.transform.position;
        tempDes.z++;
        larryAgent.destination = tempDes;
        // After 1 s, Devina and the player play "MoveBackward" while Larry is still closing in.
        // The 1 s wait also covers the path computation before remainingDistance is polled.
        yield return new WaitForSeconds(1f);
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        while (larryAgent.remainingDistance > 0.1f)
            yield return new WaitForFixedUpdate();
        // Larry faces them with "MoveForward" 0.2 s after arriving within 0.1 units.
        yield return new WaitForSeconds(0.2f);
        larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        dialogUIAnim.SetBool("IsTextOnly", false);
        dialogUIAnim.SetBool("IsShow", true);
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Man";
        Text = "I know who you are!";
        txtInteractDialogText.text = string.Empty;
        // The 0.5 s pause lets the panel appear before typing starts.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Not hiding the panel between these two lines keeps it on screen, and the name stays
        // "Man".
        txtInteractDialogName.text = "Man";
        Text = "What are you doing here!";
        txtInteractDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Devina's line depends on PlayerGender. For any value other than "Male" or "Female", Text
        // keeps its previous string, so "What are you doing here!" is typed again under Devina's
        // name.
        MainBuildingManager.manager.CameraManager.SetTarget(devinaAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Devina";
        if (playerAgent.GetComponent<PlayerScript>().CharacterInfo.PlayerGender == "Male")
            Text = "Please don't fight Larry, he was lost in the forest, he need some treatments.";
        else if (playerAgent.GetComponent<PlayerScript>().CharacterInfo.PlayerGender == "Female")
            Text = "Please don't fight Larry, she was lost in the forest, she need some treatments.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Larry's reply uses the same gender choice. For any other value, Devina's previous line
        // is repeated.
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Larry";
        if (playerAgent.GetComponent<PlayerScript>().CharacterInfo.PlayerGender == "Male")
            Text = "Don't help him, let him die, he's a bad person.";
        else if (playerAgent.GetComponent<PlayerScript>().CharacterInfo.PlayerGender == "Female")
            Text = "Don't help Her, let her die, she's a bad person.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // The speaker name is read from the manager's Player, the same object whose agent was
        // fetched at the start.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        // Every character of "???" is punctuation, so each waits 0.05 s and the line takes at
        // least 0.15 s plus frames.
        Text = "???";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        // The embedded newline splits the line in the text box. It counts as an ordinary character
        // and waits 0.01 s.
        Text = "What is happening in here?\nEven I don't know who I am!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // The camera returns to Larry for his reply.
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Larry";
        Text = "Stop lying, what do you want exactly?";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // The camera returns to the player with zero offsets. Abraham's agent is enabled and sent
        // to waypoint 3 while the panel stays visible.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, 0f);
        abrahamAgent.enabled = true;
        tempDes = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(1).GetChild(3)
            .transform.position;
        abrahamAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);
        // Only 0.1 s after Abraham starts walking, Devina, the player and Larry all play
        // "MoveLeft" and his "Elders" line is typed without waiting for him to arrive.
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        txtInteractDialogName.text = "Elders";
        Text = "That's enough Larry!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Hides the panel and waits 0.5 s, then the camera follows Abraham with zero offsets.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, 0f);
        // Abraham is sent 0.75 units toward -x from the player, the same relative spot Devina took
        // on the player's +x side earlier.
        abrahamAgent.enabled = true;
        tempDes = playerAgent.transform.position;
        tempDes.x -= 0.75f;
        abrahamAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);
        // This loop uses a 0.01 tolerance, tighter than the 0.1 used for the other walks, so it
        // runs until Abraham is almost exactly on the spot.
        while (abrahamAgent.remainingDistance > 0.01f)
            yield return new WaitForFixedUpdate();
        yield return new WaitForSeconds(0.2f);
        // After arrival his agent is disabled and he plays "MoveRight", toward the player, who is
        // on his +x side.
        abrahamAgent.enabled = false;
        abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        // IsTextOnly is not set again here and keeps the false value set earlier, so the name box
        // still shows.
        dialogUIAnim.SetBool("IsShow", true);
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Abraham";
        Text = "I know you must be very confuse, let me explain in my place";
        txtInteractDialogText.text = string.Empty;
        // The 0.5 s pause lets the panel reappear before typing.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // After a 0.1 s beat, Devina, the player and Abraham play "MoveBackward" and Larry plays
        // "MoveForward" for his parting lines.
        yield return new WaitForSeconds(0.1f);
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
        larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Larry";
        Text = "This is not the last time we see each other.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Larry's second parting line follows with the panel still shown.
        MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Larry";
        Text = "I'll keep my eye on you!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Larry is sent to waypoint 2 and handed to HideNPC in the same frame. Nothing here waits
        // for him to arrive, so the scene carries on while he leaves.
        tempDes = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(1).GetChild(2)
            .transform.position;
        larryAgent.destination = tempDes;
        HideNPC(larryAgent);
        yield return new WaitForSeconds(0.1f);
        // Devina, the player and Abraham play "MoveRight" while Abraham calls after Larry.
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Abraham";
        Text = "Hey, Larry!!!";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        yield return new WaitForSeconds(0.1f);
        // Devina and the player turn back with "MoveLeft", while Abraham stays on "MoveRight" for
        // his last line.
        devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Abraham";
        Text = "That kid. Always emotional as always. Don't get that into you.";
        txtInteractDialogText.text = string.Empty;
        for (int i = 0; i < Text.Length; i++)
        {
            txtInteractDialogText.text += Text[i];
            if (Text[i] == '.' || Text[i] == '?' || Text[i] == '!')
                yield return new WaitForSeconds(0.05f);
            else
                yield return new WaitForSeconds(0.01f);
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = Text;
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
        // Puts the on-screen joystick back at its M_StartPos before control moves on.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Writes chapter 1, scene 5 into the player's CharacterInfo value and uses those numbers
        // for the next scene.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 5;
        // StoryUIRepresentativeScene runs only if MenuStatus is still "Pause". If other code
        // changed the status during the cutscene, the coroutine ends without starting the next
        // scene.
        if (MainBuildingManager.manager.MenuStatus == "Pause")
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        // Final yield before the coroutine finishes.
        yield return null;
    }
    #endregion
}
