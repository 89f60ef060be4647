/*
 * Two coroutines play the two outcomes of chapter 1, scene 10: in one Rondo is rescued alive, and
 * in the other he is lost and a letter is found. Both wait until the player has no Poison ailment,
 * then pause play by switching the UI to "Play-Normal" and setting MenuStatus to "Pause". Next
 * they walk the player with its NavMeshAgent to a story point and play a chain of typewriter
 * dialog lines. Each line is driven by the shared flags isBtnEnable, isSkipDialogText and
 * isDoneDialogText. Each outcome records IsRondoAlive, grants gold, writes chapter 1 scene 11 with
 * a StoryPart into the player's character info, and opens the scene UI through
 * StoryUIRepresentativeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour
{
    /// <summary>
    /// Plays the outcome where Rondo is alive: the player walks up to him, the two trade lines,
    /// Rondo gives 500 gold and asks for help finding a flower, and progress moves to scene 11,
    /// part 1.
    /// </summary>
    IEnumerator IeStoryChapter1Scene10aPart1()
    {
        // Stops the coroutine held in enumRondoDie, so it does not keep running alongside this
        // rescue sequence.
        StopCoroutine(enumRondoDie);

        // The cutscene does not start while Poison is listed in the player's ailments; the loop
        // re-checks once per physics step.
        while (InGameManager.manager.Player.StatusAilments.Contains("Poison"))
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForEndOfFrame();

        // Hides every tutorial panel so none is left over the dialog.
        for (int a = 0; a < tutorialUIList.Length; a++) tutorialUIList[a].SetActive(false);

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // MenuStatus stays "Pause" for the whole cutscene, and the final check before
        // StoryUIRepresentativeScene reads it again.
        InGameManager.manager.MenuStatus = "Pause";

        // IsRondoAlive is an integer flag: 1 here, and the other outcome sets it to 0.
        InGameManager.manager.Player.CharacterInfo.IsRondoAlive = 1;
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Rondo is found by position in the hierarchy: story object 5, child 1, child 0. The other
        // coroutine uses the same path, so reordering those children breaks both.
        NavMeshAgent rondoAgent = InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();

        playerAgent.enabled = true;
        // The Rigidbody is made kinematic so physics does not move the player while the agent
        // steers it.
        playerAgent.GetComponent<Rigidbody>().isKinematic = true;
        Vector3 tempDes = rondoAgent.transform.position;
        // The target is one unit behind Rondo on z. For example, Rondo at z = 10 sends the player
        // to z = 9.
        tempDes.z--;
        playerAgent.destination = tempDes;
        // Waits briefly after setting the destination, because remainingDistance may not yet
        // reflect the new path at first.
        yield return new WaitForSeconds(0.1f);
        // Polls each physics step until the player is within 0.1 units of the target.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        rondoAgent.GetComponent<StoryNPCScript>().StopBubbleChat();

        // Opens the dialog panel in name-and-text mode, with the player as the first speaker.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogText.text = string.Empty;
        // Input is held off while the panel animates in and is turned back on after the 0.5 s
        // wait.
        isBtnEnable = false;

        // Both agents are disabled so neither keeps walking during dialog. The animation names are
        // passed exactly as the character scripts expect them.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        // The camera follows whoever is speaking. The blocks below switch it between the player
        // and Rondo line by line.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        // Tells the shared interact button that a press belongs to the story dialog.
        buttonScript.InteractButtonKind = "Story";
        string tempTxt = "Are you okay?";
        txtDialogText.text = string.Empty;
        // Typewriter effect: each character waits 0.05 s after '.', '?' or '!' and 0.01 s
        // otherwise, then one more frame. "Are you okay?" is 12 characters at 0.01 s plus '?' at
        // 0.05 s, so about 0.17 s plus 13 frames.
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            // When isSkipDialogText is set during typing, the flag is cleared and the full line
            // appears at once.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
                break;
            }
            yield return null;
        }

        // isDoneDialogText is set true once the line is complete, and the coroutine waits until it
        // turns false again before the next line. The BGM volume is reapplied from saved settings
        // on every frame of that wait.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Every later line repeats the same steps: reset the agents and animations, aim the
        // camera, enable input, set the name, type the text, then wait for the done flag.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(rondoAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // Rondo's speaker name is a fixed string, while the player's comes from
        // CharacterInfo.PlayerName.
        txtDialogName.text = "Rondo";
        tempTxt = "Yes I am fine, thank you for saving me. By the way I'm Rondo, nice to meet you.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        tempTxt = "Nice to meet you too.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(rondoAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Rondo";
        tempTxt = "What's your name?";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        // The player's name is built into the text, so the line's length and timing vary with the
        // name.
        tempTxt = "My name is " + InGameManager.manager.Player.CharacterInfo.PlayerName + ".";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(rondoAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Rondo";
        // This line ends with '.', so the typewriter pauses 0.05 s on the closing character.
        tempTxt = "Here take this, as a appreciation for saving me, " + InGameManager.manager.Player.CharacterInfo.PlayerName + ".";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // The gold is added before the notice appears, so the reward is already applied if the
        // line is skipped.
        InGameManager.manager.Player.AddGold(500);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        // The quotes are escaped literal characters. The text has no '.', '?' or '!', so every
        // character takes the 0.01 s delay.
        tempTxt = "\"You got 500 gold\"";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(rondoAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Rondo";
        // Three sentences, so the typewriter pauses 0.05 s at each of the three periods.
        tempTxt = "Hey, you know what. Maybe you can help me. I was looking for a rare flower to give to my lover.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        rondoAgent.enabled = false;
        rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        tempTxt = "Yeah sure, I'll help you find the flower.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        // Puts the on-screen joystick back at its start position so it does not stay displaced
        // after the cutscene.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Progress becomes chapter 1, scene 11, part 1. The other outcome uses part 5 of the same
        // scene.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 11;
        tempPlayer.StoryPart = 1;

        // The scene UI opens only if MenuStatus is still "Pause" when the dialog ends.
        if (InGameManager.manager.MenuStatus == "Pause") StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
    }

    /// <summary>
    /// Plays the outcome where Rondo is lost: his bubble shows for 5 s, he and the nearby enemies
    /// are removed, and the player walks to a point, takes 250 gold and reads a letter. Progress
    /// then moves to scene 11, part 5.
    /// </summary>
    IEnumerator IeStoryChapter1Scene10bPart1()
    {
        // Like the rescue path, this waits until the player has no Poison ailment, checking once
        // per physics step.
        while (InGameManager.manager.Player.StatusAilments.Contains("Poison"))
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);

        // Same hierarchy path to Rondo as the rescue path: story object 5, child 1, child 0.
        NavMeshAgent rondoAgent = InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();

        rondoAgent.GetComponent<StoryNPCScript>().ShowBubbleChat("Arggghh..");

        // Leaves the bubble text on screen for 5 seconds before Rondo is removed.
        yield return new WaitForSeconds(5f);

        // The Rigidbody stays kinematic through the rest of this path and is switched back near
        // the end.
        InGameManager.manager.Player.GetComponent<Rigidbody>().isKinematic = true;

        rondoAgent.GetComponent<StoryNPCScript>().StopBubbleChat();
        // Rondo is hidden first, then the spawner at child 0, child 1 clears its enemies, and then
        // the whole child 0 group is deactivated. DeleteAllEnemy runs while its object is still
        // active.
        InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().DeleteAllEnemy();
        InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(0).gameObject.SetActive(false);

        for (int a = 0; a < tutorialUIList.Length; a++) tutorialUIList[a].SetActive(false);

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        // 0 marks Rondo as not alive, the opposite of the rescue path.
        InGameManager.manager.Player.CharacterInfo.IsRondoAlive = 0;
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        playerAgent.enabled = true;
        // The walk target is a fixed marker at story object 5, child 2, child 2, not a point
        // worked out from Rondo.
        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(2).GetChild(2).position;
        playerAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);
        // Same arrival test as the rescue path: a 0.1 s grace wait, then polling until within 0.1
        // units.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogText.text = string.Empty;
        isBtnEnable = false;

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // Only the player speaks in this path, so the camera stays on the player for every line.
        string tempTxt = "Well, what is done is done, can't help nothing more. I'll take this gold.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        // Each later line re-opens the panel with IsShow and blocks input for 0.5 s before typing
        // starts.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogText.text = string.Empty;
        isBtnEnable = false;

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.5f);

        // 250 gold is granted here, half the 500 from the rescue path, and before its notice is
        // typed.
        InGameManager.manager.Player.AddGold(250);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempTxt = "\"You got 250 gold\"";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogText.text = string.Empty;
        isBtnEnable = false;

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempTxt = "Look theres a letter, I'll read it.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        // The speaker name is cleared so the letter reads as plain text with no name.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogName.text = string.Empty;

        txtDialogText.text = string.Empty;
        isBtnEnable = false;

        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        yield return new WaitForSeconds(0.5f);
        
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // The letter contains newlines that the text field shows as line breaks. Its '?' and each
        // '.' also get the 0.05 s pause.
        tempTxt = "Dear Rondo,\nI know I had been asking much this day, but can you help me to find this 'Crystalake flower'?\nAnd of course I know this is a rare one, help me please, it means a lot if you find one.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < tempTxt.Length; i++)
        {
            txtDialogText.text += tempTxt[i];

            if (tempTxt[i] == '.' || tempTxt[i] == '?' || tempTxt[i] == '!') yield return new WaitForSeconds(0.05f);
            else yield return new WaitForSeconds(0.01f);

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempTxt;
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

        // Progress becomes chapter 1, scene 11, part 5.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 11;
        tempPlayer.StoryPart = 5;
        // Physics is switched back on for the player's Rigidbody once the dialog is over.
        InGameManager.manager.Player.GetComponent<Rigidbody>().isKinematic = false;

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Unlike the rescue path, this path opens the scene UI without checking MenuStatus first.
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

        yield return null;
    }
}
