/*
 * Three coroutines play the scene-29 cutscenes of chapter 1 on the partial InGameUIScript. Each
 * one starts the same way: it sets the UI mode to "Play-Normal" with MenuStatus "Pause", hides
 * every tutorial panel, and finds the actors by fixed child paths under StoryObjectChapter1[12].
 * Each dialog line freezes the NavMeshAgents, sets facing animations and aims the camera at the
 * speaker. It then types the text out and waits on the shared flags isSkipDialogText and
 * isDoneDialogText, which other code changes. Part1 ends by starting the Damien fight and records
 * story part 2, Part3 records part 5, and Part5 moves progress to scene 30 part 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;
using UnityEngine.AI;

public partial class InGameUIScript : MonoBehaviour {
    #region Ingame UI
    /// <summary>
    /// Shows three lines of dialog, then switches to combat. It hands control of Damien to
    /// DamienTrevilScript and records chapter 1, scene 29, part 2 on the player's CharacterInfo.
    /// </summary>
    IEnumerator IeStoryChapter1Scene29Part1()
    {
        yield return new WaitForEndOfFrame();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // The cutscene runs with MenuStatus "Pause". At the end of this coroutine both the UI mode
        // and MenuStatus become "Play-Attack".
        InGameManager.manager.MenuStatus = "Pause";

        // Every tutorial panel is hidden for the dialog. Indexes 0 to 4 are turned back on when
        // the fight starts, so the array needs at least five entries.
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Damien is found by position in the hierarchy: child 1 of StoryObjectChapter1[12], then
        // its child 0, then that object's child 0. If those children are reordered or removed,
        // GetChild fails or returns the wrong object. The same path is repeated in Part3 and
        // Part5.
        NavMeshAgent damienAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        
        yield return new WaitForSeconds(0.1f);
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        // isBtnEnable and InteractButtonKind "Story" are read by the button handling outside this
        // file. Each dialog line sets them again, so whatever the previous line's handling did to
        // them is overwritten.
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Damien Trevil";
        txtDialogText.text = string.Empty;

        // The camera follows the current speaker with the offsets 0 and -1. The second argument
        // pair is omitted later, when the camera goes back to normal play.
        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        // Both agents are disabled so they stand still while the dialog runs. The animation calls
        // set facing: the player uses "MoveRight" and the NPCs use "MoveLeft", so the player looks
        // toward the others.
        playerAgent.enabled = false; 
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        yield return new WaitForSeconds(0.5f);
        buttonScript.InteractButtonKind = "Story";
        // The only line here that is built at run time, from the player's stored name.
        string tempString = "So, we finally meet " + InGameManager.manager.Player.CharacterInfo.PlayerName + ".";
        txtDialogText.text = string.Empty;
        // Typewriter effect: one character is appended per step. The step waits 0.05 s after '.',
        // '?' or '!', 0.01 s after anything else, and then one more frame. For "You wish!" that is
        // 8 × 0.01 + 0.05 = 0.13 s of timed waits plus about nine frames.
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] =='!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            // Setting isSkipDialogText elsewhere ends the typing early and shows the full line.
            // The flag is cleared here; without that, the next line would be skipped after its
            // first character.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = tempString;
                break;
            }
            yield return null;
        }

        // isDoneDialogText is raised here and cleared by other code when the player moves on.
        // While waiting, the BGM volume is re-applied from DatabaseManager each frame, so volume
        // changes made during the dialog take effect.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // Before each new line, the agent and animation state is reset and the camera and name
        // label switch to the next speaker.
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "Yes, and I am here to end you.";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        txtDialogName.text = "Damien Trevil";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "You wish!";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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

        // The dialog box plays its hide animation for 0.5 s before the object is deactivated.
        // Deactivating it at once would cut the animation off.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        //Fight In Here
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        // The player's agent stays off and its Rigidbody becomes non-kinematic, so physics moves
        // the player during combat. Damien's agent and DamienTrevilScript are switched on together
        // so his AI can drive him.
        playerAgent.enabled = false;
        playerAgent.GetComponent<Rigidbody>().isKinematic = false;
        damienAgent.GetComponent<DamienTrevilScript>().enabled = true;
        damienAgent.enabled = true;


        InGameManager.manager.UIManager.ChangeMode("Play-Attack");
        InGameManager.manager.MenuStatus = "Play-Attack";

        // The battle music starts here. Part3 switches back to the peace music when it begins.
        AudioScript.audio.PlayBattleBGM();

        // The on-screen joystick is put back at its start position, so no leftover offset carries
        // into play.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        // Progress is written as chapter 1, scene 29, part 2. Unlike the other two parts, this
        // coroutine does not call StoryUIRepresentativeScene.
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 29;
        tempPlayer.StoryPart = 2;
        yield return null;
    }

    /// <summary>
    /// Runs after the fight. The player walks up to Damien and Damien speaks. Estella then appears
    /// and fires a bullet at him, and progress becomes part 5.
    /// </summary>
    IEnumerator IeStoryChapter1Scene29Part3()
    {
        yield return new WaitForEndOfFrame();
        AudioScript.audio.PlayPeaceBGM();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Damien and Estella sit in sibling branches of the same hierarchy: child 1, then child 0
        // or child 1, then child 0 in each case.
        NavMeshAgent damienAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent estellaAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();
        
        // Physics on the player is stopped and Damien's combat script and agent are turned off.
        // His NavMeshObstacle is enabled so the player's path goes around him instead of through
        // him.
        playerAgent.GetComponent<Rigidbody>().isKinematic = true;
        damienAgent.GetComponent<DamienTrevilScript>().enabled = false;
        damienAgent.enabled = false;
        damienAgent.GetComponent<NavMeshObstacle>().enabled = true;

        playerAgent.enabled = true;
        // The player walks to the point one unit to Damien's left on x. For example, Damien at x =
        // 5 gives a destination of x = 4.
        Vector3 tempDes = damienAgent.transform.position;
        tempDes.x -= 1;
        playerAgent.destination = tempDes;
        // The agent may not report a valid remainingDistance while its path is still being
        // computed, so there is a short pause before polling. After that, the loop checks once per
        // physics step until the player is within 0.1 units.
        yield return new WaitForSeconds(0.1f);
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);
        // The obstacle is only needed for the approach, so it is turned off once the player
        // arrives.
        damienAgent.GetComponent<NavMeshObstacle>().enabled = false;
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Damien Trevil";
        txtDialogText.text = string.Empty;
        
        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        yield return new WaitForSeconds(0.5f);
        buttonScript.InteractButtonKind = "Story";
        string tempString = "You are strong, do you know I have a dream?";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        txtDialogName.text = "Damien Trevil";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "I wanted a better rank you know.";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        txtDialogName.text = "Damien Trevil";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "And I had a plan that you ruin, my plan is to get the rank of";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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

        //Show Estella
        estellaAgent.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        InGameManager.manager.CameraManager.SetTarget(estellaAgent.transform);
        tempDes = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(2).GetChild(1).position;
        estellaAgent.destination = tempDes;
        yield return new WaitForSeconds(0.1f);
        while (estellaAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.1f);
        // The bullet is created at this UI object's position, then parented under child 1 of
        // Estella's parent. It is moved onto Estella, its rotation is zeroed, and it is aimed at
        // Damien through BulletScript.Target.
        GameObject tempObj = Instantiate(bullet, transform.position, Quaternion.identity);
        tempObj.transform.SetParent(estellaAgent.transform.parent.GetChild(1));
        tempObj.transform.position = estellaAgent.transform.position;
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.GetComponent<BulletScript>().Target = damienAgent.gameObject;
        AudioScript.audio.PlayArrowSound();
        // The camera follows the bullet for one second, then the bullet is destroyed whether or
        // not it has reached Damien.
        InGameManager.manager.CameraManager.SetTarget(tempObj.transform);
        // The player's physics, disabled at the start of this part, is restored here.
        playerAgent.GetComponent<Rigidbody>().isKinematic = false;
        yield return new WaitForSeconds(1f);
        Destroy(tempObj);

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 29;
        tempPlayer.StoryPart = 5;
        // Progress is chapter 1, scene 29, part 5. The scene representation UI is refreshed with
        // the stored chapter and scene.
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        yield return null;
    }

    /// <summary>
    /// Closing cutscene. Estella speaks under the name "???", leaves in a burst of smoke, and the
    /// player reacts. Progress then moves on and the next story object is activated.
    /// </summary>
    IEnumerator IeStoryChapter1Scene29Part5()
    {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        NavMeshAgent damienAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent estellaAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<NavMeshAgent>();

        // There is no walk-in here, so the dialog box opens straight away after the pause setup.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = "Damien Trevil";
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(damienAgent.transform, 0f, -1f);
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        // Estella is frozen and set facing left like Damien, so all three stay in place through
        // the conversation.
        estellaAgent.enabled = false;
        estellaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        yield return new WaitForSeconds(0.5f);
        buttonScript.InteractButtonKind = "Story";
        string tempString = "...";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        estellaAgent.enabled = false;
        estellaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(estellaAgent.transform, 0f, -1f);
        // Estella's line is shown under "???" instead of a name.
        txtDialogName.text = "???";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "No need for that.";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        estellaAgent.enabled = false;
        estellaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        tempString = "Hey, what are you doing!?";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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
        // The camera moves to Estella for half a second before the smoke appears.
        InGameManager.manager.CameraManager.SetTarget(estellaAgent.transform);
        yield return new WaitForSeconds(0.5f);
        // The smoke is created at this UI object's position, parented under child 1 of Estella's
        // parent, and then moved onto Estella before it plays.
        GameObject tempObjSmoke = Instantiate(smoke, transform.position, Quaternion.identity);
        tempObjSmoke.transform.SetParent(estellaAgent.transform.parent.GetChild(1));
        tempObjSmoke.transform.localEulerAngles = Vector3.zero;
        ParticleSystem tempSmoke = tempObjSmoke.GetComponent<ParticleSystem>();
        Vector3 tempPos = estellaAgent.transform.position;
        tempSmoke.transform.position = tempPos;
        tempSmoke.Play();
        // Estella is hidden 0.25 s into the smoke, so she vanishes while it covers her. The
        // following 1 s wait lets the effect continue before the dialog box returns.
        yield return new WaitForSeconds(0.25f);
        estellaAgent.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
        damienAgent.enabled = false;
        damienAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        // estellaAgent is still set up for each line even though its object is inactive. The calls
        // act on the stored component reference, and nothing is shown moving.
        estellaAgent.enabled = false;
        estellaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
        yield return new WaitForSeconds(0.5f);
        buttonScript.InteractButtonKind = "Story";
        tempString = "Who is that? What she mean by no need for that?";
        txtDialogText.text = string.Empty;
        for (int a = 0; a < tempString.Length; a++)
        {
            txtDialogText.text += tempString[a];
            if (tempString[a] == '.' || tempString[a] == '?' || tempString[a] == '!')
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
                txtDialogText.text = tempString;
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

        //Next Quest
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        // Progress moves to chapter 1, scene 30, part 1. StoryObjectChapter1[13] is activated
        // before the scene UI refresh, so the next scene's objects are already present.
        tempPlayer.Scene = 30;
        tempPlayer.StoryPart = 1;
        InGameManager.manager.StoryObjectChapter1[13].SetActive(true);
        StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
        yield return null;
    }

    #endregion
}
