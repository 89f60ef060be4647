/*
 * Runs Chapter 1 story cutscenes as Unity coroutines on the shared in-game UI. Each one pauses
 * play by setting InGameManager.manager.MenuStatus to "Pause", opens the dialog panel, points the
 * camera and drives NavMeshAgents, and types lines into the dialog text before handing control
 * back with a "Play-..." status. Dialog pacing is shared with other code through two flags:
 * isSkipDialogText jumps to the full line, and isDoneDialogText is set by each coroutine, which
 * then waits until it is cleared elsewhere. isBtnEnable is switched off while the panel animates
 * in or out. The Scene 3 coroutine starts IeFadeIn, which teleports both characters, records
 * Chapter 1 Scene 4 Part 1 and enters main building 1, while the Scene 6 part runs IeShowCameraPos
 * during one line of dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour
{
    /// <summary>
    /// Story Chapter 1
    /// Scene 2
    /// Part 2: Start
    /// </summary>
    /// <returns></returns>
    private IEnumerator IeStoryChapter1Scene2Part2()
    {
        InGameManager.manager.MenuStatus = "Pause";
        InGameManager.manager.StoryObjectChapter1[0].SetActive(false);

        // One child of the first child of story object 0 is turned off by class: index 2 for
        // Swordman, index 1 for Archer. Any other class leaves both children as they are.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
        else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            InGameManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
        tutorialUIList[0].SetActive(false);
        // The panel is activated before its Animator flags are set. IsTextOnly false with IsShow
        // true is the pair each dialog in this file uses to open.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        // Buttons stay disabled for the 0.5 s camera move and panel animation, then come back with
        // the interact button switched to the "Story" kind.
        isBtnEnable = false;

        // SetTarget with (0, -1) is used whenever the camera frames a speaker; the
        // two-argument-free overload is used when the camera is handed back to the player.
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0.0f, -1.0f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        string weaponName = string.Empty;

        // An empty Weapon is filled with the class default, while an existing weapon is kept, yet
        // the line still names the default item. Any other class leaves weaponName empty, so the
        // text becomes "Look !" followed by the second sentence.
        if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman")
        {
            if (InGameManager.manager.Player.CharacterInfo.Weapon.Length == 0)
            {
                InGameManager.manager.Player.CharacterInfo.Weapon = "Iron Sword";
            }
            weaponName = "an Iron Sword";
        }
        else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer")
        {
            if (InGameManager.manager.Player.CharacterInfo.Weapon.Length == 0)
            {
                InGameManager.manager.Player.CharacterInfo.Weapon = "Training Bow";
            }
            weaponName = "a Training Bow";
        }

        string storyText = "Look " + weaponName + "!\nIt might be useful later, I should take it.";
        txtDialogText.text = string.Empty;
        // Types the line one character per step: after each character it waits 0.05 s if that
        // character was '.', '?' or '!', otherwise 0.01 s, and then one more frame. The same loop
        // is repeated for every line in this file.
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            // The skip flag is checked only after the wait, so a skip shows the whole line at the
            // next step. It is cleared here so it cannot cut short the next line.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        // Setting isDoneDialogText and looping until it becomes false holds the story on this
        // line. Nothing in this coroutine clears it, so the reset from outside is the only way
        // forward.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        // Closes the panel and blocks buttons for the 0.5 s close animation, returning the camera
        // to the player with default framing before the panel object is deactivated.
        dialogUIAnim.SetBool("IsShow", false);
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        InGameManager.manager.StoryObjectChapter1[0].SetActive(false);

        // Resets the on-screen joystick to the start position stored on its Joystick component.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        ShowTutorial(1);

        // After the 0.1 s wait, the loop checks each physics step until MenuStatus contains
        // "Play", so tutorial 2 follows tutorial 1 only once the status holds a Play value again.
        // If it already does, tutorial 2 shows right after the wait. Both "Play-Normal" and
        // "Play-Attack" pass the check.
        yield return new WaitForSeconds(0.1f);
        while (!InGameManager.manager.MenuStatus.Contains("Play"))
        {
            yield return new WaitForFixedUpdate();
        }

        ShowTutorial(2);

        yield return null;
    }

    /// <summary>
    /// Story Chapter 1
    /// Scene 2
    /// Part 3: Start
    /// </summary>
    /// <returns></returns>
    private IEnumerator IeStoryChapter1Scene2Part3()
    {
        // Same opening as Part 2, except that battle music starts and the camera frames story
        // object 2 instead of the player.
        InGameManager.manager.MenuStatus = "Pause";

        tutorialUIList[0].SetActive(false);
        tutorialUIList[1].SetActive(false);

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        AudioScript.audio.PlayBattleBGM();
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.StoryObjectChapter1[2].transform, 0.0f, -1.0f);

        string storyText = "I heard someone screaming.\nI need to help her.";
        txtDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        dialogUIAnim.SetBool("IsShow", false);
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        isBtnEnable = true;
        // After the panel closes, the NPC at story object 2 → child 1 → child 0 shows a "Help!!!"
        // bubble. Scene 3 stops the bubble on the same object path.
        InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<StoryNPCScript>().ShowBubbleChat("Help!!!");
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);

        yield return new WaitForSeconds(0.1f);
        // Ends in attack mode rather than normal play: both MenuStatus and the UI manager's mode
        // are set to "Play-Attack".
        InGameManager.manager.MenuStatus = "Play-Attack";
        InGameManager.manager.UIManager.ChangeMode("Play-Attack");
        InGameManager.manager.StoryObjectChapter1[0].SetActive(false);

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        yield return null;
    }

    /// <summary>
    /// Story Chapter 1
    /// Scene 3
    /// Part 1
    /// Start
    /// </summary>
    /// <returns></returns>
    private IEnumerator IeStoryChapter1Scene3()
    {
        // Victory music plays for 3 s before the switch to peace music, and tutorial panels 0–2
        // are hidden, so tutorialUIList needs at least three entries.
        AudioScript.audio.PlayVictoryBGM();
        yield return new WaitForSeconds(3.0f);
        tutorialUIList[0].SetActive(false);
        tutorialUIList[1].SetActive(false);
        tutorialUIList[2].SetActive(false);

        AudioScript.audio.PlayPeaceBGM();

        InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(0).gameObject.SetActive(false);
        InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<StoryNPCScript>().StopBubbleChat();
        InGameManager.manager.MenuStatus = "Pause";
        // The UI mode returns to Play-Normal while MenuStatus stays "Pause" until IeFadeIn sets
        // "Play-Normal" at the end of the sequence.
        ChangeMode("Play-Normal");

        // For the scripted walk, the player is moved by its NavMeshAgent with a kinematic
        // Rigidbody, so physics forces do not act on it. IeFadeIn turns isKinematic off again.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = true;
        InGameManager.manager.Player.GetComponent<Rigidbody>().isKinematic = true;

        // The target is the NPC's position shifted 1.25 units toward −x. For example, an NPC at x
        // = 10 gives x = 8.75, so the player stops beside it rather than on it.
        Vector3 tempPos = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).transform.position;
        tempPos.x -= 1.25f;

        InGameManager.manager.Player.GetComponent<NavMeshAgent>().destination = tempPos;
        // The 0.1 s wait lets the agent compute its path before remainingDistance is polled. The
        // walk counts as done within 0.20 units.
        yield return new WaitForSeconds(0.1f);
        while (InGameManager.manager.Player.GetComponent<NavMeshAgent>().remainingDistance > 0.20f)
        {
            yield return new WaitForFixedUpdate();
        }

        // The agent is turned off so it no longer moves the player, then the player plays
        // MoveRight and the NPC plays MoveLeft.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = false;
        InGameManager.manager.Player.CharacterAnimation("MoveRight");
        InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

        // Should show the story
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        isBtnEnable = false;

        // tempTarget first holds the NPC's transform for the camera, and this variable is reused
        // later.
        Transform tempTarget = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).transform;
        InGameManager.manager.CameraManager.SetTarget(tempTarget, 0.0f, -1.0f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        txtDialogName.text = "Stranger";
        string storyText = "Thank you for your help. I thought I am going to die.";
        txtDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }


        txtDialogName.text = "Devina";
        storyText = "By the way my name is Devina, I was searching for some wild plants until that monster came.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        storyText = "Well, here as a token of gift.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        // Tutorial panel 2 is shown only around the gold line, and the camera turns to the player.
        // From here on, tempTarget holds the player's transform.
        tutorialUIList[2].SetActive(true);
        tempTarget = InGameManager.manager.Player.transform;
        InGameManager.manager.CameraManager.SetTarget(tempTarget, 0.0f, -1.0f);
        txtDialogName.text = string.Empty;
        // Worked timing for this line: "Got 500 gold." has 13 characters, one of which is '.'.
        // That gives 12 × 0.01 + 0.05 = 0.17 s of timed waits plus 13 extra frames, unless
        // skipped.
        storyText = "Got 500 gold.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        // Gold is added once the line has finished typing or been skipped, but before the wait for
        // the dialog to be closed. One run of this coroutine grants 500 once.
        InGameManager.manager.Player.AddGold(500);

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }
        tutorialUIList[2].SetActive(false);

        txtDialogName.text = "Devina";
        storyText = "By the way what are you doing in the middle of a forest?";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        storyText = "Are you lost? Whoah... look at those wounds.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0.0f, -1.0f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        storyText = "No, its nothing really.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        // tempTarget was reassigned to the player's transform at the gold line, so this call
        // frames the player, not Devina.
        InGameManager.manager.CameraManager.SetTarget(tempTarget, 0.0f, -1.0f);
        txtDialogName.text = "Devina";
        storyText = "That's not okay, those wounds needed some treatments, come follow me.\nI'll show you my house.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            yield return new WaitForEndOfFrame();
        }

        dialogUIAnim.SetBool("IsShow", false);

        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        isBtnEnable = false;
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        isBtnEnable = true;

        // The player's agent is turned back on so the loop at the end can make it follow the NPC.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = true;
        // The NPC walks to waypoint 0 under story object 2's child 2, and IeFadeIn later sends the
        // same agent to waypoint 2.
        NavMeshAgent tempNPCAgent = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        int indexDestination = 0;
        tempNPCAgent.SetDestination(InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(2).GetChild(indexDestination).transform.position);

        yield return new WaitForSeconds(0.1f);
        // IeFadeIn runs alongside this coroutine and takes over after its own 3 s wait. This
        // coroutine itself never reaches an end.
        StartCoroutine(IeFadeIn(tempNPCAgent));

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // This loop has no exit: each physics step it resets the player's destination to the NPC's
        // current position. The player therefore trails the NPC for as long as the coroutine runs,
        // including after IeFadeIn moves both characters.
        while (true)
        {
            InGameManager.manager.Player.GetComponent<NavMeshAgent>().destination = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).transform.position;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Covers a teleport with a white fade. After 3 s the white-screen Animator's Fade is set to 2,
    /// and 0.5 s later the player and the given NPC agent are placed at fixed local x/y
    /// coordinates. Fade then returns to 0 and the NPC walks to waypoint 2. When the NPC is within
    /// 0.1 units, progress is recorded and play resumes in main building 1.
    /// </summary>
    private IEnumerator IeFadeIn(NavMeshAgent _npcAgent)
    {
        yield return new WaitForSeconds(3.0f);
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);
        // Each agent is disabled while its transform is set directly and is enabled again
        // afterwards, so the agent starts from the new spot instead of holding its old navmesh
        // position.
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = false;

        // Only x and y are replaced; the player keeps its current local z.
        Vector3 tempPos = InGameManager.manager.Player.transform.localPosition;
        tempPos.x = 14.98f;
        tempPos.y = -17.73f;
        InGameManager.manager.Player.transform.transform.localPosition = tempPos;
        InGameManager.manager.Player.GetComponent<NavMeshAgent>().enabled = true;
        // The camera takes the player's new x and y but keeps its own z, so it jumps together with
        // the player.
        tempPos.z = Camera.main.transform.localPosition.z;
        Camera.main.transform.localPosition = tempPos;

        _npcAgent.enabled = false;

        tempPos = _npcAgent.transform.localPosition;
        tempPos.x = 13.21f;
        tempPos.y = -35.17f;
        _npcAgent.transform.localPosition = tempPos;
        _npcAgent.enabled = true;

        whiteScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(0.5f);

        _npcAgent.destination = InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(2).GetChild(2).transform.position;

        yield return new WaitForSeconds(0.1f);
        // This polls the agent found through the story object path rather than _npcAgent. Scene 3
        // passes the agent from that same path, so both refer to one object. The 0.1 s wait above
        // lets the new path be computed first.
        while (InGameManager.manager.StoryObjectChapter1[2].transform.GetChild(1).GetChild(0).GetComponent<NavMeshAgent>().remainingDistance >= 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        // Progress is set to Chapter 1, Scene 4, Part 1 before the building is entered.
        InGameManager.manager.Player.CharacterInfo.Chapter = 1;
        InGameManager.manager.Player.CharacterInfo.Scene = 4;
        InGameManager.manager.Player.CharacterInfo.StoryPart = 1;

        yield return new WaitForEndOfFrame();

        // The joystick is re-centred through its RectTransform anchor here, unlike the M_StartPos
        // reset used in the other coroutines.
        analogJoystick.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        InGameManager.manager.MenuStatus = "Play-Normal";
        // Restores physics on the player, undoing the kinematic setting made at the start of the
        // Scene 3 walk.
        InGameManager.manager.Player.GetComponent<Rigidbody>().isKinematic = false;
        AudioScript.audio.PlayGate();
        InGameManager.manager.UIManager.EnterMainBuilding(1);

        yield break;
    }

    /// <summary>
    /// Runs the Scene 6 tower-building briefing. The player is placed at a fixed spot and walks up
    /// to the soldier, and four soldier lines follow. The third line is shown while IeShowCameraPos
    /// tours five build spots. Afterwards enemy spawning starts and tutorials 3 and 4 are shown.
    /// </summary>
    private IEnumerator IeStoryChapter1Scene6Part2()
    {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.MenuStatus = "Pause";

        // Every tutorial panel is hidden here. Entries 0–4 are shown again at the end, so
        // tutorialUIList needs at least five.
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        AudioScript.audio.PlayBattleBGM();

        NavMeshAgent soldierAgent = InGameManager.manager.StoryObjectChapter1[3].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // The agent is disabled while the player is placed at fixed local x/y, and it is
        // re-enabled after a 0.1 s wait.
        playerAgent.enabled = false;
        Vector3 tempPos = playerAgent.transform.localPosition;
        tempPos.x = 15.05f;
        tempPos.y = -13.8f;
        playerAgent.transform.localPosition = tempPos;
        yield return new WaitForSeconds(0.1f);

        playerAgent.enabled = true;
        // The player stops 0.75 units toward +x and 0.25 toward −z from the soldier. For example,
        // a soldier at (3, 0, 2) gives a destination of (3.75, 0, 1.75).
        Vector3 tempDes = soldierAgent.transform.position;
        tempDes.x += 0.75f;
        tempDes.z -= 0.25f;
        playerAgent.destination = tempDes;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);
        yield return new WaitForSeconds(0.1f);
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsTextOnly", false);
        txtDialogName.text = "Soldier";
        dialogUIAnim.SetBool("IsShow", true);
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        // The player's agent stays off through the dialog, and it is set off again before control
        // returns.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        soldierAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        string storyText = "Are you the one Abraham send?";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
                break;
            }
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            // BGM volume is re-applied every frame while waiting, so a change to
            // DatabaseManager.manager.BGMVolume during the dialog takes effect at once.
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Each follow-on soldier line resets the name, text, pause status and button state before
        // typing. Only the third line also starts the camera tour.
        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        storyText = "I will explain how to build a tower.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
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

        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        // Collects the first five children of story object 3's child 1, so that child must have at
        // least five children.
        Transform[] cameraPos = new Transform[5];
        for (int x = 0; x < cameraPos.Length; x++)
        {
            cameraPos[x] = InGameManager.manager.StoryObjectChapter1[3].transform.GetChild(1).GetChild(x).transform;
        }

        // The UI mode switches to Play-Normal while MenuStatus stays "Pause" for the remaining
        // lines.
        ChangeMode("Play-Normal");

        // The IEnumerator is kept so the same instance can be passed to StopCoroutine once this
        // line is closed. As a result, IeShowCameraPos runs only during this one line.
        IEnumerator enumShowCameraPos = IeShowCameraPos(cameraPos);
        StartCoroutine(enumShowCameraPos);

        storyText = "As you can see, there's some circle around the road.\nYou can only build your tower on that place.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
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

        StopCoroutine(enumShowCameraPos);

        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        storyText = "Press on a circle when you in build mode. Otherwise, all circle will vanish.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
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

        txtDialogName.text = "Soldier";
        txtDialogText.text = string.Empty;
        InGameManager.manager.MenuStatus = "Pause";
        isBtnEnable = false;

        InGameManager.manager.CameraManager.SetTarget(soldierAgent.transform, 0.0f, -1.0f);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        storyText = "They are coming, get ready.";
        txtDialogText.text = string.Empty;
        for (int i = 0; i < storyText.Length; i++)
        {
            txtDialogText.text += storyText[i];
            if (storyText[i] == '.' || storyText[i] == '?' || storyText[i] == '!')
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
                txtDialogText.text = storyText;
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
        // Closes the panel, waits 0.5 s for its animation, then returns the camera to the player
        // with default framing.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        playerAgent.enabled = false;
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        InGameManager.manager.MenuStatus = "Play-Normal";
        isBtnEnable = true;
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        // Starts enemy spawning from story object 3's child 2 as a non-boss wave and puts the
        // player into the "Story" status.
        InGameManager.manager.StoryObjectChapter1[3].transform.GetChild(2).GetComponent<SpawnEnemyScript>().IsSpawn = true;
        InGameManager.manager.StoryObjectChapter1[3].transform.GetChild(2).GetComponent<SpawnEnemyScript>().IsBoss = false;
        InGameManager.manager.Player.Status = "Story";

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // Uses the same hand-off as Scene 2 Part 2: tutorial 3 is shown, then tutorial 4 once
        // MenuStatus contains "Play".
        ShowTutorial(3);

        yield return new WaitForSeconds(0.1f);
        while (!InGameManager.manager.MenuStatus.Contains("Play"))
        {
            yield return new WaitForFixedUpdate();
        }

        ShowTutorial(4);

        yield return null;
    }
}
