/*
 * Runs two scripted chapter 1 story cutscenes as Unity coroutines on the shared InGameUIScript
 * partial class. Each one hides the tutorial overlays, sets MenuStatus to Pause, and fetches the
 * player's NavMeshAgent and a story NPC's NavMeshAgent. It then plays a chain of dialog lines
 * whose text is typed out one character at a time. After each line it sets isDoneDialogText and
 * waits until that flag is cleared before moving on, with the dialog button set to the "Story"
 * kind. At the end each cutscene restores the first five tutorial overlays, switches the UI mode
 * and writes the next chapter, scene and story part into the player's CharacterInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public partial class InGameUIScript : MonoBehaviour
{

    /// <summary>
    /// Plays the scene 16 aftermath with the NPC found under StoryObjectChapter1[8]. It shows a
    /// defeat pose, runs three dialog lines and walks the player 3 units along +x. It then hides
    /// the NPC, plays one closing line, resumes Play-Normal and sets progress to scene 17, part 1.
    /// It must be started with StartCoroutine, because calling it directly only builds the
    /// iterator.
    /// </summary>
    IEnumerator IeStoryChapter1Scene16Part3()
    {
        // Nothing below runs until the end of the frame in which the coroutine was started.
        yield return new WaitForEndOfFrame();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");

        // MenuStatus stays Pause for the whole cutscene even though the UI mode is Play-Normal,
        // and it returns to Play-Normal only in the last part.
        InGameManager.manager.MenuStatus = "Pause";

        // Hides every tutorial overlay, but the last part turns on only indices 0 to 4 again.
        for (int j = 0; j < tutorialUIList.Length; j++)
        {
            tutorialUIList[j].SetActive(false);
        }

        NavMeshAgent playerAgent =
            InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Reaches the agent through the first child three levels below StoryObjectChapter1[8].
        // GetChild throws if any level has no child, so the scene hierarchy must keep that shape.
        NavMeshAgent dorzanAgent =
            InGameManager.manager.StoryObjectChapter1[8].transform.GetChild(0)
            .GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

        // Turns off the NPC's own script for the cutscene, and nothing later in this method turns
        // it back on.
        dorzanAgent.GetComponent<DorzanScript>().enabled = false;

        // A kinematic Rigidbody ignores forces and collisions while the defeat animations and the
        // game over sound play, and it is released after the 5 second wait.
        playerAgent.GetComponent<Rigidbody>().isKinematic = true;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

        AudioScript.audio.PlayGameOver();

        // After 5 seconds, physics is handed back to the player and the ambient track replaces the
        // game over sound.
        yield return new WaitForSeconds(5f);
        playerAgent.GetComponent<Rigidbody>().isKinematic = false;
        AudioScript.audio.PlayInGame(InGameManager.manager.AmbientSounds);

        // Shows the panel and starts its show animation. isBtnEnable is false during the 0.5 s
        // delay and is turned on just before the first line starts typing.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        isBtnEnable = false;

        // The name is set and the text cleared before the delay, so the panel never shows the
        // previous speaker's text.
        txtDialogName.text = "Dorzan";
        txtDialogText.text = string.Empty;
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);

        yield return new WaitForSeconds(0.5f);

        {
            string tempString = "Well you are too weak, I'll take that fierce title of yours.";
            txtDialogText.text = string.Empty;

            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
                {
                    yield return new WaitForSeconds(0.05f);
                }
                else
                {
                    yield return new WaitForSeconds(0.01f);
                }

                // If isSkipDialogText is set while typing, the flag is reset so the next line is
                // not skipped too, the full line is shown at once and the loop ends.
                if (isSkipDialogText)
                {
                    isSkipDialogText = false;
                    txtDialogText.text = tempString;
                    break;
                }
                yield return null;
            }
        }

        // Blocks until isDoneDialogText is set back to false, re-applying the stored BGM volume
        // every frame so volume changes made meanwhile take effect. Until the flag is cleared, the
        // cutscene does not continue.
        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }


        #region Character Player Dialog
        // Every later line repeats this pattern: aim the camera at the speaker, set the name,
        // enable the button as a Story button, type the text, then wait on isDoneDialogText.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "I am gonna get you next time.";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        #endregion

        #region Character Dorzan Dialog
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "I'll be waiting.";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion

        // The animator hides the panel first, and the object is deactivated only 0.5 s later so
        // the hide animation has time to play.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        // The one-argument SetTarget is used when leaving dialog, and the three-argument form
        // while a line is on screen.
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // The agent is enabled only for this short walk and is turned off again before the closing
        // line.
        playerAgent.enabled = true;
        playerAgent.speed = 2;

        {
            // The target is 3 world units along +x from the current position. From x = 10, for
            // example, the agent heads to x = 13 at speed 2, about 1.5 s of travel.
            Vector3 tempDes = playerAgent.transform.position;
            tempDes.x += 3;
            playerAgent.destination = tempDes;
            // The pause gives the agent time to compute a path. Before that, remainingDistance can
            // read 0 and the loop below would end immediately.
            yield return new WaitForSeconds(0.1f);
        }

        // Polls once per physics step until the agent is within 0.1 units of its destination.
        while (playerAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        // The NPC is removed only after the player has arrived.
        dorzanAgent.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        #region Character Dialog
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        isBtnEnable = false;

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

        // With the agent off, the player stays in place and faces forward for the closing line.
        playerAgent.enabled = false;

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");

        yield return new WaitForSeconds(0.5f);

        {
            string tempString = "I need to ask Abraham about this.";
            txtDialogText.text = string.Empty;

            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }


        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion


        #region last part


        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        // Restores the first five overlays by index, so tutorialUIList needs at least five
        // entries.
        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        // Control returns with the player's NavMeshAgent switched off.
        playerAgent.enabled = false;

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Play-Normal";
        // Puts the on-screen joystick back at its stored start position so no leftover offset
        // carries into play.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

        InGameManager.manager.ShowSpawnEnemyTerritorialScript();

        // Writes the checkpoint chapter 1, scene 17, part 1 onto the player's CharacterInfo.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;

        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 17;
        tempPlayer.StoryPart = 1;

        InGameManager.manager.ShowSpawnEnemyTerritorialScript();
        #endregion
        yield return null;
    }

    /// <summary>
    /// Plays the scene 23 confrontation with the NPC found under StoryObjectChapter1[9]. It moves
    /// the player to a fixed spot and runs a dialog exchange in which one line is chosen by
    /// IsLarryAlive. It then switches to Play-Attack and re-enables the NPC's agent and
    /// DorzanScript for the fight. Finally it sets progress to scene 23, part 2.
    /// </summary>
    IEnumerator IeStoryChapter1Scene23Part1()
    {
        yield return new WaitForEndOfFrame();
        InGameManager.manager.UIManager.ChangeMode("Play-Normal");

        InGameManager.manager.MenuStatus = "Pause";

        for (int j = 0; j < tutorialUIList.Length; j++)
        {
            tutorialUIList[j].SetActive(false);
        }

        NavMeshAgent playerAgent =
            InGameManager.manager.Player.GetComponent<NavMeshAgent>();
        // Uses the same three-level first-child lookup as scene 16, but under index 9, so that
        // hierarchy must keep the same shape.
        NavMeshAgent dorzanAgent =
            InGameManager.manager.StoryObjectChapter1[9].transform.GetChild(0)
            .GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

        dorzanAgent.GetComponent<DorzanScript>().enabled = false;

        {
            // Only local x and y are overwritten with fixed values, and local z is kept.
            Vector3 tempPos = playerAgent.transform.localPosition;
            tempPos.x = 24.68f;
            tempPos.y = 14.03f;
            playerAgent.transform.localPosition = tempPos;

            // The camera's x and z jump to the player's new world position while its own y is
            // kept, so the view lands on the player without panning.
            tempPos = InGameManager.manager.CameraManager.transform.position;
            tempPos.x = playerAgent.transform.position.x;
            tempPos.z = playerAgent.transform.position.z;
            InGameManager.manager.CameraManager.transform.position = tempPos;

            #region Character Player Dialog
            // Unlike scene 16, the panel opens with isBtnEnable already true and with no delay
            // before the first line.
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsShow", true);
            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";

            txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
            txtDialogText.text = string.Empty;
            InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

            playerAgent.enabled = false;

            yield return new WaitForSeconds(0.1f);
            #endregion
        }

        playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
        // The NPC's agent stays off through the whole dialog and is enabled again only when the
        // fight starts.
        dorzanAgent.enabled = false;

        yield return new WaitForSeconds(0.1f);
        dorzanAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");

        yield return new WaitForSeconds(0.5f);
        buttonScript.InteractButtonKind = "Story";

        {
            // This 9-character line has six letters at 0.01 s and three '!' at 0.05 s, giving 0.06
            // + 0.15 = 0.21 s of waits plus one frame per character.
            string tempString = "Dorzan!!!";
            txtDialogText.text = string.Empty;



            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }


        #region Character Dorzan Dialog
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "Well hello again friend.";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion


        #region Character Player Dialog
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "Why did you kidnap me here?";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        #endregion


        #region Character Dorzan Dialog
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "Just wanted to talk, or maybe a fight at the end.";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion




        #region Character Player Dialog
        {
            string tempString;

            // Only the value 1 selects the player's question, and any other value shows the NPC's
            // line instead, so exactly one of the two lines plays here.
            if (InGameManager.manager.Player.CharacterInfo.IsLarryAlive == 1)
            {
                InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
                txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                tempString = "You were a part of Rhazien and love to destroy things, why would you help him?";
                txtDialogText.text = string.Empty;



                for (int i = 0; i < tempString.Length; i++)
                {
                    txtDialogText.text += tempString[i];

                    if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
            }
            else
            {
                InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);

                txtDialogName.text = "Dorzan";
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";
                // The two literals are joined into a single line before typing, so the comma pause
                // is just the plain 0.01 s wait.
                tempString = "Good, I know there's still Rhazien Shade inside you, "
                    + "now would you mind killing Fernando?";
                txtDialogText.text = string.Empty;



                for (int i = 0; i < tempString.Length; i++)
                {
                    txtDialogText.text += tempString[i];

                    if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
            }
        }
        #endregion



        #region Character Player Dialog
        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        {
            string tempString = "No, I will not kill the Mayor. I want to be a better person.";
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        #endregion

        #region Character Dorzan Dialog
        InGameManager.manager.CameraManager.SetTarget(dorzanAgent.transform, 0, -1);
        txtDialogName.text = "Dorzan";
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";
        {
            // The line includes the player's name, so its length and typing time vary. It has no
            // closing punctuation, so every character uses the 0.01 s wait.
            string tempString = "So be it, fight me " + InGameManager.manager.Player.CharacterInfo.PlayerName;
            txtDialogText.text = string.Empty;

            for (int i = 0; i < tempString.Length; i++)
            {
                txtDialogText.text += tempString[i];

                if (tempString[i] == '.' || tempString[i] == '?' || tempString[i] == '!')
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
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
        #endregion


        #region last part


        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForEndOfFrame();
        playerAgent.enabled = false;

        // Unlike scene 16, this cutscene ends in Play-Attack mode and hides the territorial enemy
        // spawns for the fight.
        InGameManager.manager.UIManager.ChangeMode("Play-Attack");
        InGameManager.manager.MenuStatus = "Play-Attack";

        InGameManager.manager.HideSpawnEnemyTerritorialScript();

        // Re-enables the NPC's agent and its DorzanScript, and sets a stopping distance of 2 so
        // the agent halts 2 units short of its destination.
        dorzanAgent.enabled = true;
        dorzanAgent.GetComponent<DorzanScript>().enabled = true;
        dorzanAgent.stoppingDistance = 2;

        analogJoystick.transform.localPosition =
            analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

        // The battle track replaces the ambient sound that played during the dialog.
        AudioScript.audio.PlayBattleBGM();

        // The checkpoint becomes chapter 1, scene 23, part 2, written onto the player's
        // CharacterInfo.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 23;
        tempPlayer.StoryPart = 2;
        #endregion
        yield return null;
    }

}
