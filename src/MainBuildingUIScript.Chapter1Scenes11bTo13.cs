/*
 * Runs three scripted story conversations as coroutines on the main building UI. Most follow the
 * same shape: hide the tutorial UI and pause input, disable the NavMeshAgents so nobody walks off,
 * open the dialog panel, then type each line letter by letter. After each line the coroutine waits
 * on the shared isSkipDialogText and isDoneDialogText flags, which other code sets and clears. At
 * the end they close the panel, return the camera to the player, reset the joystick and write the
 * next Chapter, Scene and StoryPart values into the player's CharacterInfo. The Scene 12 coroutine
 * also calls StoryUIRepresentativeScene with the values it has just written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Conversation between the player and Flora. It turns both characters to face each other,
    /// plays nine typed lines with alternating speakers, restores normal play and leaves the
    /// progress at Chapter 1, Scene 12, Part 1.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene11bPart4()
    {
        // WaitForEndOfFrame resumes once the current frame has rendered, so the mode switch starts
        // on a fresh frame.
        yield return new WaitForEndOfFrame();
        // The mode is switched first and MenuStatus is set to "Pause" after it, so the status set
        // by ChangeMode does not stay in effect. MenuStatus is set to "Pause" again just before
        // the first line.
        ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();
        // Hides every tutorial UI entry while the scene plays. At the end only indices 0 to 4 are
        // shown again.
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Flora's agent is reached by a fixed path: StoryObjectChapter1[6], then its first child,
        // then that child's first child. Changing the scene hierarchy breaks this lookup.
        NavMeshAgent floraAgent = MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

        // The panel is activated before its animator bools are set. IsTextOnly false selects the
        // layout that shows a speaker name, and the text is cleared so no earlier line flashes
        // while the panel animates in.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogText.text = string.Empty;
        MainBuildingManager.manager.MenuStatus = "Pause";

        // Input is blocked while the characters are being turned and the panel is still opening.
        // It is enabled again just before the first line types.
        isBtnEnable = false;
        // Every dialog line uses the SetTarget overload that takes the extra 0f and -1f arguments.
        // The closing call uses the single-argument overload.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // Disabling both agents stops any path movement, so the facing animations below are not
        // overridden by walking.
        floraAgent.enabled = false;
        playerAgent.enabled = false;
        // A short pause lets the disabled agents settle before their positions are read.
        yield return new WaitForSeconds(0.1f);

        // range points from the player to Flora. The facing is chosen by whichever axis is larger.
        // For example, (3, 1) takes the horizontal branch, and (0.5, -2) takes the vertical branch
        // with y < 0.
        Vector3 range = floraAgent.transform.position - playerAgent.transform.position;
        // A tie such as (2, 2) goes to the horizontal branch because the test uses >=. In that
        // branch the sign of x is not checked, so both animations are the same whichever side
        // Flora stands on.
        if (Mathf.Abs(range.x) >= Mathf.Abs(range.y))
        {
            floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        }
        else
        {
            // When y >= 0 Flora is above or level with the player, so Flora plays MoveForward and
            // the player MoveBackward. A negative y swaps the two.
            if (range.y >= 0f)
            {
                floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            }
            else
            {
                floraAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveBackward");
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
        }

        // Half a second covers the panel's show animation. After that the button is enabled and
        // the interact button kind is set to "Story" before the first line types.
        yield return new  WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";


        string text = "Are you Flora?";
        txtInteractDialogText.text = string.Empty;
        // Typewriter effect: each character is appended, then the loop waits 0.05 s after '.', '?'
        // or '!' and 0.01 s after anything else. For "Are you Flora?" (14 characters) that is 13 ×
        // 0.01 + 0.05 = 0.18 s of waits, plus one extra frame per character.
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            // Commas get no extra pause. Only these three marks slow the typing.
            if (letter == '.' || letter == '?' || letter == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }
            // The skip flag is checked after each wait. When set, it is cleared and the whole
            // string is written at once, so a skip shows the full line instead of cutting it off.
            // Clearing the flag here keeps it from also skipping the next line.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = text;
                break;
            }
            // This extra frame means each character takes at least one frame even when the timed
            // wait is shorter than a frame.
            yield return null;
        }

        // isDoneDialogText is raised here and the coroutine spins until other code lowers it.
        // Without that reset the conversation never moves to the next line.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            // The BGM volume is re-applied from DatabaseManager on every waiting frame, so a
            // volume change made while the dialog is open takes effect straight away.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The camera moves to Flora and the speaker name switches to her before her reply.
        // isBtnEnable and the button kind are set again before every line, because other code may
        // change them between lines.
        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Yes, I am. What's the matter?";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        // The speaker returns to the player, but the camera stays on Flora for the rest of this
        // conversation.
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        text = "Well, there's something I'd like to give.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // This narration line is shown under the player's name. The escaped quotes are part of the
        // text, and the final '.' after the closing quote gets the long pause.
        text = "\"You give Crystalake flower to Flora\".";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The bracketed "(Gaps)" is printed literally as part of the line. Flora's two questions
        // each end on '?', so each gets the 0.05 s pause.
        text = "(Gaps) How did you know I was searching for that flower? And where is Rondo?";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // This is the longest line, with many 0.01 s steps plus a frame each, so the skip flag
        // matters most here. The commas inside it do not add any pause.
        text = "(Panic) Well you see I met Rondo and then I help to find the flower and he told me to give it to you, by the way he has something else to do first.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // Flora's question runs through the same type, skip and wait cycle, with the speaker set
        // to Flora just above.
        text = "Okay, when will he come back?";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // The player's answer. Its only '.' is at the end, so just the last character gets the
        // long pause.
        text = "(panic) Well I don't know.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        MainBuildingManager.manager.CameraManager.SetTarget(floraAgent.transform, 0f, -1f);
        txtInteractDialogName.text = "Flora";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // "..." consists only of '.' characters, so it takes 3 × 0.05 = 0.15 s of waits plus three
        // frames.
        text = "...";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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
                txtInteractDialogText.text = text;
                break;
            }
            yield return null;
        }

        // This is the last wait of the conversation. The panel is closed only after other code
        // clears isDoneDialogText.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // IsShow false starts the hide animation. The 0.5 s wait lets it play before the object is
        // deactivated, because deactivating first would cut the animation off.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        // Normal play resumes: ChangeMode is called and MenuStatus is set to "Play-Normal" after
        // the panel is gone.
        ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        yield return new WaitForEndOfFrame();

        // Only the first five tutorial entries are reshown. Any entries past index 4 that were
        // hidden at the start stay hidden.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        // The joystick is moved back to its stored start position so it does not stay offset from
        // before the scene.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Writes progress Chapter 1, Scene 12, StoryPart 1 through the CharacterInfo reference.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 12;
        tempPlayer.StoryPart = 1;
        yield return null;
    }

    /// <summary>
    /// Conversation with Abraham. It hides one child object of StoryObjectChapter1[2], plays seven
    /// typed lines, then writes Chapter 1, Scene 13, Part 1 and calls StoryUIRepresentativeScene
    /// with those values.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene12Part2()
    {
        // Deactivates the first child of StoryObjectChapter1[2]'s third child before anything else
        // happens in the scene.
        MainBuildingManager.manager.StoryObjectChapter1[2].transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        // This coroutine calls ChangeMode through MainBuildingManager.manager.UIManager rather
        // than this instance, then sets MenuStatus to "Pause" after it, as in the Flora scene.
        MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
        MainBuildingManager.manager.MenuStatus = "Pause";
        yield return new WaitForEndOfFrame();
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // Abraham's agent comes from StoryObjectChapter1[2], first child, then that child's first
        // child. It is a different branch from the child hidden at the top.
        NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[2].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();


        // Both agents are disabled before the facing animations so path movement cannot override
        // them.
        playerAgent.enabled = false;
        abrahamAgent.enabled = false;
        yield return new WaitForSeconds(0.1f);
        // The facing here is fixed, with Abraham on MoveRight and the player on MoveLeft. No
        // position comparison is made, unlike the Flora scene.
        abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

        // IsTextOnly is not set here, so the panel keeps whatever value the animator already
        // holds.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        // Half a second for the panel's show animation before input is enabled.
        yield return new WaitForSeconds(0.5f);

        
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // The camera starts on the player for the opening line.
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // The opening line types through the same punctuation-timed loop. Its final '.' gets the
        // 0.05 s pause.
        string text = "Hello Abraham, I believe you need to continue the story.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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
        // Abraham speaks next, and the camera follows him for his lines.
        txtInteractDialogName.text = "Abraham";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

        text = "Yes, sure sure. I'll continue the story.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        txtInteractDialogName.text = "Abraham";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

        // The line's comma adds no pause. Only its final '.' gets the 0.05 s pause.
        text = "The truth is you were a bad person, you would destroy everything in your path and do whatever you like.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        // The player's reply is shown under the player's name while the camera stays on Abraham.
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

        text = "Really? Am I that bad?";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        txtInteractDialogName.text = "Abraham";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

        // This line has two sentences, so the mid-line '.' gives a visible beat before the second
        // one types.
        text = "You were, but later on you started to change. You tried to justify your action and made good deeds.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        txtInteractDialogName.text = "Abraham";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

        // Abraham's last line. The next block switches the camera back to the player.
        text = "But the last time I heard the news about you, you were gone no where to be found.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        // For the closing line both the speaker name and the camera return to the player.
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        text = "I understand now. Thank you old man.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        // The panel closes the same way as before: hide animation, a 0.5 s wait, then
        // deactivation.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        // Unlike the other two scenes, this coroutine does not set MenuStatus back, call
        // ChangeMode or reshow the tutorial UI.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 13;
        tempPlayer.StoryPart = 1;
        // StoryUIRepresentativeScene is called with the values just written (1 and 13), so it must
        // come after the three assignments above.
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        yield return null;
    }

    /// <summary>
    /// Short monologue. The player steps one unit along +x, turns forward, speaks two lines (the
    /// second depends on IsRondoAlive), then play resumes with progress Chapter 1, Scene 13, Part
    /// 2.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene13Part1()
    {
        yield return new WaitForEndOfFrame();

        NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
        // The agent is re-enabled so it can walk. The destination is the current position with x
        // increased by 1.
        playerAgent.enabled = true;
        Vector3 tempDes = playerAgent.transform.position;
        tempDes.x++;
        playerAgent.destination = tempDes;
        // The 0.1 s wait gives the agent time to compute a path. Before a path exists
        // remainingDistance can read as 0, which would end the loop below at once.
        yield return new WaitForSeconds(0.1f);
        // Polls once per physics step until the agent is within 0.1 units of the destination.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);
        // After a short settle the agent is disabled again, so the forward-facing animation is not
        // overridden during the dialog.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        // Input stays off while the panel animates in and is enabled just before the first line.
        isBtnEnable = false;
        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        txtInteractDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);


        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        // The first line's comma adds no delay. Only its closing '.' gets the long pause.
        string text = "Now I know why I am here, I need to continue my good deeds and make it all right.";
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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

        txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

        text = "I will start from my new friend Rondo and Flora.";
        // When IsRondoAlive equals 0 the line leaves out Rondo. Any other value keeps the default
        // line that names both.
        if (MainBuildingManager.manager.Player.CharacterInfo.IsRondoAlive == 0)
        {
            text = "I will start from my new friend Flora.";
        }
        txtInteractDialogText.text = string.Empty;
        foreach (char letter in text.ToCharArray())
        {
            txtInteractDialogText.text += letter;
            if (letter == '.' || letter == '?' || letter == '!')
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


        // Closes the panel with the hide animation and a 0.5 s wait before deactivating it.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        // Tutorial entries 0 to 4 are reshown before play resumes.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        yield return new WaitForEndOfFrame();
        // After one more frame, the camera returns to the player with the single-argument
        // overload, then MenuStatus and the mode go back to "Play-Normal".
        MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        ChangeMode("Play-Normal");
        // The player's agent is left disabled when this scene ends, and the button is re-enabled.
        playerAgent.enabled = false;
        isBtnEnable = true;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        // Writes progress Chapter 1, Scene 13, StoryPart 2, which moves past the Part 1 value set
        // at the end of the Abraham scene.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 13;
        tempPlayer.StoryPart = 2;
        yield return null;
    }
}
