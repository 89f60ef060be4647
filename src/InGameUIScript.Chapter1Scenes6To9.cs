/*
 * Cutscene coroutines for chapter 1, scenes 6 to 9, run as part of InGameUIScript. Each one pauses
 * play through InGameManager.manager.MenuStatus and walks the player's NavMeshAgent into place. It
 * then plays a series of dialog lines. Each line types out letter by letter and waits until
 * isDoneDialogText is cleared. The player is rewarded with armor or 2000 gold, and the chapter,
 * scene and story part are written into the player's CharacterInfo. Scene 9 ends by enabling an
 * enemy spawner and starting IeRondoDie, a 30 second timer that moves the story on to scene 10.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public partial class InGameUIScript : MonoBehaviour
{
    //For event part 3 in scene 6 chapter 1 start.
    private IEnumerator IeStoryChapter1Scene6Part3()
    {
        //Disable tutorial about interact.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            // Every tutorial panel is hidden so none of them overlaps the cutscene; the same
            // entries are turned back on when control is handed back.
            tutorialUIList[i].SetActive(false);
        }
        //
        InGameManager.manager.MenuStatus = "Pause";
        // Pause is set first, then ChangeMode("Play-Normal") switches the UI mode while MenuStatus
        // stays "Pause" for the rest of this coroutine.
        ChangeMode("Play-Normal");
        //Play victory BGM.
        AudioScript.audio.PlayVictoryBGM();
        //
        yield return new WaitForSeconds(3f);
        //
        AudioScript.audio.PlayPeaceBGM();
        //
        NavMeshAgent soldierAgent = InGameManager.manager.StoryObjectChapter1[3]
            .transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        // The soldier agent is fixed at StoryObjectChapter1[3], first child of its first child.
        // The camera follows the player while they walk to the soldier.
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        playerAgent.enabled = true;
        Vector3 tempDes = soldierAgent.transform.position;
        // The walk target is the soldier's position moved 0.75 units down the z axis, so the
        // player stops beside the soldier instead of inside it.
        tempDes.z -= 0.75f;
        playerAgent.destination = tempDes;
        // The short wait gives the agent time to take the new destination before remainingDistance
        // is read.
        yield return new WaitForSeconds(0.1f);
        // Polls once per physics step until the player is within 0.1 units of the target.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);
        dialogUIObj.SetActive(true);
        // IsTextOnly false shows the dialog layout that includes the speaker name, which is set in
        // txtDialogName.
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = "Soldier";
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        // The agent is disabled so navigation no longer moves the player while the two characters
        // talk.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        // While the soldier speaks, the camera targets the soldier with offsets x 0 and y -1.
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        // With InteractButtonKind set to "Story", the interact button acts on the story dialog.
        buttonScript.InteractButtonKind = "Story";
        //
        string text = "You did it. You really have potential to becoma a master of tower builder.";
        txtDialogText.text = string.Empty;
        // Typewriter effect: each character is appended, then the loop waits 0.05 s after '.', '?'
        // or '!' and 0.01 s after any other character, plus one frame. For example, "Hi." takes
        // about 0.01 + 0.01 + 0.05 s plus three frames.
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
            if (text[i] == '.' || text[i] == '?' || text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }
            // When a skip is requested, the full line is shown at once and the flag is reset, so
            // the next line types normally.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = text;
                break;
            }
            yield return null;
        }
        // Setting isDoneDialogText marks the line as fully shown. The coroutine then waits until
        // the flag is cleared again.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            // The stored BGM volume is applied again on every frame of the wait.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        //
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        // Each dialog line repeats the same setup: pause, block buttons, stop the agent, set the
        // animations and camera, then unblock buttons with the interact button in Story mode.
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        text = "Here an armor for your hard work.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        // This line is spoken by the player, so the camera moves back to the player's transform.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        if(InGameManager.manager.Player.CharacterInfo.Armor.Length == 0)
        {
            InGameManager.manager.Player.CharacterInfo.Armor = "Protective Vest";
        }
        text = "\"You got a Protective Vest\"";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        // Story progress is written as chapter 1, scene 7, part 1, which is the entry point
        // IeStoryChapter1Scene7Part1 handles.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 7;
        tempPlayer.StoryPart = 1;
        // StoryUIRepresentativeScene is only called while MenuStatus is still "Pause".
        if (InGameManager.manager.MenuStatus == "Pause")
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        yield return null;
    }

    private IEnumerator IeShowCameraPos(Transform[] _cameraPos)
    {
        // Moves the camera to each given transform in turn and holds each one for one second.
        for (int i = 0; i < _cameraPos.Length; i++)
        {
            InGameManager.manager.CameraManager.SetTarget(_cameraPos[i]);
            // There is no wait after the last position, so the camera stays on it. An empty array
            // sets no target.
            if (i < _cameraPos.Length - 1)
            {
                yield return new WaitForSeconds(1f);
            }
        }
        yield return null;
    }

    //For start story at scene 7 chapter 1.
    private IEnumerator IeStoryChapter1Scene7Part1()
    {
        //Disable rondo artwork.
        InGameManager.manager.StoryObjectChapter1[4].transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        //
        InGameManager.manager.MenuStatus = "Pause";
        //
        NavMeshAgent soldierAgent = InGameManager.manager.StoryObjectChapter1[3]
            .transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        // Unlike scene 6, no walk happens here. The same soldier agent path is reused, and dialog
        // starts with the agents where they are.
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        //
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        string text = "Now we have a time to prepare for next attack.";
        txtDialogText.text = string.Empty;
        // Same typewriter loop as in scene 6. "Now we have a time to prepare for next attack." has
        // one '.', so it takes 45 × 0.01 + 0.05 = 0.5 s plus one frame per character.
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        text = "You should go to the resource shop. Buy 10 Woods and 30 Stones for preparation.";
        // This line tells the player how many Woods and Stones to buy; the text itself sets no
        // quantity in the game.
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        text = "Here some gold for your hardwork.";
        // The soldier's gold line comes before the reward line, where the gold is actually added.
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            playerAgent.transform, _xPos: 0f, _yPos: -1f);
        // The 2000 gold is added before the message starts typing, so skipping or dismissing it
        // cannot skip the reward.
        playerAgent.GetComponent<PlayerScript>().AddGold(2000);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        text = "\"You got 2000 gold.\"";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            soldierAgent.transform, _xPos: 0f, _yPos: -1f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        text = "God speed.";
        // "God speed." is 10 characters: 9 at 0.01 s and the final '.' at 0.05 s gives about 0.14
        // s plus 10 frames.
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        //
        dialogUIAnim.SetBool("IsShow", false);
        // Waits 0.5 s so the hide animation can play before the dialog object is deactivated.
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        //
        tutorialUIList[0].SetActive(true);
        // Re-enables the first five tutorial panels hidden in scene 6, so the index range 0 to 4
        // must exist in tutorialUIList.
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        // Gameplay resumes. The camera goes back to the player and the player status returns to
        // "Normal".
        InGameManager.manager.MenuStatus = "Play-Normal";
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        InGameManager.manager.Player.Status = "Normal";
        //
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 7;
        // Progress is saved as scene 7, part 2, so this dialog is not replayed.
        tempPlayer.StoryPart = 2;
        if (InGameManager.manager.MenuStatus == "Pause")
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        // Shows the artwork again that was hidden at the start of this scene.
        InGameManager.manager.StoryObjectChapter1[4].transform.GetChild(0).gameObject.SetActive(true);
        // Shows the tutorial at index 5, after the five panels above are turned on.
        ShowTutorial(5);
        yield return null;
    }

    //For start story at scene 9 chapter 1.
    private IEnumerator IeStoryChapter1Scene9Part1()
    {
        //Wait for other component.
        yield return new WaitForEndOfFrame();
        //
        //Disable tutorial about interact.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            // Hides every tutorial panel once, after the frame wait has let other components
            // finish setting up.
            tutorialUIList[i].SetActive(false);
        }
        //
        InGameManager.manager.MenuStatus = "Pause";
        storyBlackScreenAnim.gameObject.SetActive(true);
        // Fade 2 on the black screen animator covers the view while the player is moved.
        storyBlackScreenAnim.SetInteger("Fade", 2);
        //
        ChangeMode("Play-Normal");
        InGameManager.manager.HideSpawnEnemyTerritorialScript();
        yield return new WaitForSeconds(1);
        // The "Few days later" caption is shown for 3 s. Then a white flash plays over the black
        // screen, and the black screen fades out 2 s later.
        txtPrologue.text = "Few days later";
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
        yield return new WaitForSeconds(3f);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(2f);
        storyBlackScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(0.5f);
        whiteScreenAnim.SetInteger("Fade", 0);
        txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent rondoAgent = InGameManager.manager.StoryObjectChapter1[5]
            .transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        // The agent is disabled before the transform is set so navigation does not pull the player
        // back. It is re-enabled after 0.1 s at the new spot.
        playerAgent.enabled = false;
        Vector3 tempPos = playerAgent.transform.localPosition;
        // Only local x and y are overwritten, and z keeps its current value.
        tempPos.x = 14.98f;
        tempPos.y = -17.93f;
        playerAgent.transform.localPosition = tempPos;
        yield return new WaitForSeconds(0.1f);
        playerAgent.enabled = true;
        // The destination is the first child of child 2 of StoryObjectChapter1[5]. Rondo's agent
        // was taken from child 1 of the same object.
        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[5]
            .transform.GetChild(2).GetChild(0).position;
        playerAgent.destination = tempDes;
        // The longer 0.5 s wait lets the fade settle and the path be computed before
        // remainingDistance is checked.
        yield return new WaitForSeconds(0.5f);
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        //
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;
        playerAgent.enabled = false;
        // Only the player's animation is set here, because Rondo is not part of this exchange.
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
        InGameManager.manager.CameraManager.SetTarget(
            playerAgent.transform, _xPos: 0f, _yPos: -1f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        //
        string text = "'You hear a scream, what will you do?'";
        // This line is typed with the same timing rules as the other dialog lines.
        txtDialogText.text = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            txtDialogText.text += text[i];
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
                txtDialogText.text = text;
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
        // The dialog is closed and the camera returns to the player. MenuStatus goes back to
        // "Play-Normal" after the 0.5 s hide animation.
        dialogUIAnim.SetBool("IsShow", false);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        InGameManager.manager.MenuStatus = "Play-Normal";
        //
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        //
        InGameManager.manager.StoryObjectChapter1[5]
            .transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;
        // The spawner at StoryObjectChapter1[5], child 0 then child 1, is allowed to spawn while
        // Rondo shows a call for help.
        rondoAgent.GetComponent<StoryNPCScript>().ShowBubbleChat("Help me!!!");
        //
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // The timer is kept in enumRondoDie, which gives the class a handle it can pass to
        // StopCoroutine.
        enumRondoDie = IeRondoDie();
        StartCoroutine(enumRondoDie);
        yield return null;
    }

    private IEnumerator IeRondoDie()
    {
        // Waits a fixed 30 seconds before moving the story on.
        yield return new WaitForSeconds(30f);
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 10;
        tempPlayer.StoryPart = 2;
        // Unlike the other scenes, StoryUIRepresentativeScene is called here without checking
        // MenuStatus, moving to chapter 1, scene 10, part 2.
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
    }
}
