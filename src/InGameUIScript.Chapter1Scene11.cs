/*
 * Plays the scripted story beats of chapter 1, scene 11 as Unity coroutines on the in-game UI.
 * Most routines follow the same pattern: pause the game, hide the tutorial UI, and type dialog
 * lines into txtDialogText one character at a time. Each line then blocks until isDoneDialogText
 * is cleared, after which the routine restores "Play-Normal", the tutorial UI and the joystick.
 * Story objects are reached through InGameManager.manager.StoryObjectChapter1 by index and fixed
 * GetChild paths, so the scene hierarchy order is part of what these routines depend on. Five
 * routines end by writing Chapter 1, Scene 11 and an even StoryPart (2, 4, 6, 8 or 10) into the
 * player's CharacterInfo.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour
{
    #region Story Tutorial Section
    /// <summary>
    /// First beat. It activates story object 6 and its spawner, then freezes the player and Rondo
    /// for three dialog lines while the camera moves from the player to story object 6 to Rondo.
    /// Afterwards it walks the player one short diagonal step, sends Rondo toward a point under
    /// story object 5, restores play and the tutorial UI, records StoryPart 2, and deactivates
    /// Rondo once he arrives.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11aPart1() //talk with rondo about flower on riverbank
    {
        //atur camera | set kamera ke player + tambahin monster

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        // Play stays in "Pause" from here, and is set again after the 0.1 s wait, until MenuStatus
        // is switched back to "Play-Normal" near the end of the routine.
        InGameManager.manager.MenuStatus = "Pause";
        InGameManager.manager.StoryObjectChapter1[6].SetActive(true);
        
        // Waiting until the end of the frame gives the just-activated story object one frame of
        // updates before its spawner's IsSpawn flag is set.
        yield return new WaitForEndOfFrame();
        // The spawner is found purely by position (child 0, then its child 1); if the hierarchy
        // under story object 6 changes, this line throws and the coroutine stops here.
        InGameManager.manager.StoryObjectChapter1[6].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;

        {
            // Both agents are fetched once and reused across every wait that follows, so the
            // player and Rondo objects must stay alive until the routine ends.
            var playerAgent = InGameManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent>();
            // Rondo's agent sits at child(1).child(0) of story object 5; his later destination is
            // child(2).child(1) of the same object.
            var rondoAgent = InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.AI.NavMeshAgent>();

            yield return new WaitForSeconds(0.1f);
            InGameManager.manager.UIManager.ChangeMode("Play-Normal");
            InGameManager.manager.MenuStatus = "Pause";

            playerAgent.enabled = false;
            InGameManager.manager.Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            rondoAgent.enabled = false;
            rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
            // The three-argument SetTarget call frames the player for dialog; the plain
            // one-argument call later returns the camera to normal follow.
            InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

            #region player behind the three

            {
                //player behind the three (disabled saja agent namanya, shg tidak ikut ke update. makanya dilanjutin animate nyaa)
                playerAgent.enabled = false;
                InGameManager.manager.Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
                rondoAgent.enabled = false;
                rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
                InGameManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

                //start the dialog

                ////Check ini nanti dipake buat ngecek dialog
                isBtnEnable = true;
                // Each dialog line re-applies isBtnEnable and the "Story" button kind before
                // typing, so the button state is correct even if something reset it between lines.
                buttonScript.InteractButtonKind = "Story";

                //atur nama di dialog
                txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;

                // Typing cost for this line: it has 27 characters, of which only the '?' counts as
                // a stop (the comma does not). That gives 26 × 0.01 s + 1 × 0.05 s = 0.31 s of
                // waits, plus the extra frame yielded after every character.
                string str = "So, where is the flower is?";
                txtDialogText.text = string.Empty;
                //itung berapa panjang teksnya
                //antisipasi
                for (int i = 0; i < str.Length; i++)
                {
                    //masukin ke teks dialognya
                    txtDialogText.text += str[i];
                    //cek tanda  titiknya, jeda sesuatu
                    if (str[i] == '.' || str[i] == '?' || str[i] == '!')
                    {
                        // Only '.', '?' and '!' get the longer 0.05 s pause; every other
                        // character, including commas and apostrophes, waits 0.01 s.
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        //kalo ada pemenggalan disini
                        yield return new WaitForSeconds(0.01f);
                    }
                    //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
                    if (isSkipDialogText)
                    {
                        // The skip flag is cleared before breaking, so the next line does not
                        // start already skipped. The check runs after each character's wait, so a
                        // skip requested mid-line takes effect at the next character step and then
                        // shows the whole string at once.
                        isSkipDialogText = false;
                        txtDialogText.text = str;
                        break;
                    }
                    // setelah itu, selesaiin dialognya
                    yield return null;
                }

                // Setting isDoneDialogText true marks the line as fully shown. The loop then holds
                // the routine until that flag turns false, reapplying the stored BGM volume every
                // frame so a volume change made while waiting is heard immediately.
                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }
            #endregion

            #region Rondo talk with player
            {
                playerAgent.enabled = false;
                InGameManager.manager.Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
                rondoAgent.enabled = false;
                rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
                // The camera moves to story object 6 while Rondo points out the spot near the
                // river.
                InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.StoryObjectChapter1[6].transform, 0, -1); 

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                txtDialogName.text = "Rondo";
                // In this line only the two periods get 0.05 s; the comma and the apostrophe in
                // "there's" are typed at 0.01 s like letters.
                string str = "The flower is right there, near the river. But there's a lot of monster around it.";
                txtDialogText.text = string.Empty;
                //itung berapa panjang teksnya
                //antisipasi
                for (int i = 0; i < str.Length; i++)
                {
                    //masukin ke teks dialognya
                    txtDialogText.text += str[i];
                    //cek tanda  titiknya, jeda sesuatu
                    if (str[i] == '.' || str[i] == '?' || str[i] == '!')
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        //kalo ada pemenggalan disini
                        yield return new WaitForSeconds(0.01f);
                    }
                    //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
                    if (isSkipDialogText)
                    {
                        isSkipDialogText = false;
                        txtDialogText.text = str;
                        break;
                    }
                    // setelah itu, selesaiin dialognya
                    yield return null;
                }

                isDoneDialogText = true;
                while (isDoneDialogText)
                {
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }
            #endregion

            #region Rondo talk with player 2
            {
                playerAgent.enabled = false;
                InGameManager.manager.Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
                rondoAgent.enabled = false;
                rondoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
                // The camera moves to Rondo himself for his parting line.
                InGameManager.manager.CameraManager.SetTarget(rondoAgent.transform, 0, -1);

                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                txtDialogName.text = "Rondo";
                // Two stops again (the two periods), so this line gets two 0.05 s pauses and 0.01
                // s for each other character.
                string str = "I will meet you at Tiverton Front Gate. I'm counting on you.";
                txtDialogText.text = string.Empty;
                //itung berapa panjang teksnya
                //antisipasi
                for (int i = 0; i < str.Length; i++)
                {
                    //masukin ke teks dialognya
                    txtDialogText.text += str[i];
                    //cek tanda  titiknya, jeda sesuatu
                    if (str[i] == '.' || str[i] == '?' || str[i] == '!')
                    {
                        yield return new WaitForSeconds(0.05f);
                    }
                    else
                    {
                        //kalo ada pemenggalan disini
                        yield return new WaitForSeconds(0.01f);
                    }
                    //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
                    if (isSkipDialogText)
                    {
                        isSkipDialogText = false;
                        txtDialogText.text = str;
                        break;
                    }
                    // setelah itu, selesaiin dialognya
                    yield return null;
                }
            }
            // The wait for the third line sits outside its block but follows the same rule:
            // nothing after this runs until isDoneDialogText is cleared.
            isDoneDialogText = true;
            while (isDoneDialogText)
            {
                AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                yield return new WaitForEndOfFrame();
            }
            #endregion

            #region game start -> and back to normal phase
            // Setting IsShow false starts hiding the dialog, but dialogUIObj stays active until
            // after the 0.5 s wait below, so the hide animation can play out.
            dialogUIAnim.SetBool("IsShow", false);
            // The player's agent is turned on only for the short scripted walk and is disabled
            // again once the walk ends.
            playerAgent.enabled = true;
            {
                // The destination is one unit back on both x and z from where the player stands,
                // with y unchanged. For example, (5, 0, 8) becomes (4, 0, 7).
                var tempDes = playerAgent.transform.position;
                tempDes.x -= 1;
                tempDes.z -= 1;
                playerAgent.destination = tempDes;

                // The 0.1 s wait lets the agent take up its new path before remainingDistance is
                // polled, so the loop does not read a value left over from before the destination
                // was set.
                yield return new WaitForSeconds(0.1f);
                // Polled once per physics step; the routine moves on only once the agent is within
                // 0.1 units of the target.
                while (playerAgent.remainingDistance > 0.1f)
                {
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForEndOfFrame();
                // With the agent off again, "MoveRight" is played as a plain animation and the
                // camera goes back to its normal follow of the player.
                playerAgent.enabled = false;
                InGameManager.manager.Player.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
                InGameManager.manager.CameraManager.SetTarget(playerAgent.transform);

                // Rondo starts walking now, but his arrival is only awaited at the very end, so
                // the player regains control while he is still moving.
                rondoAgent.enabled = true;
                tempDes = InGameManager.manager.StoryObjectChapter1[5].transform.GetChild(2).GetChild(1).transform.position;
                rondoAgent.destination = tempDes;
            }

            //Tunggu animasi dialog lagi mati sebelum aktifin tutorial
            yield return new WaitForSeconds(0.5f);
            dialogUIObj.SetActive(false);

            // The 2 s pause covers the gap between the dialog closing and physics, the tutorial UI
            // and normal play being restored.
            yield return new WaitForSeconds(2f);
            InGameManager.manager.Player.GetComponent<Rigidbody>().isKinematic = false; //Baru di sini di switch
            // Tutorial entries 0 to 4 are shown by index, so tutorialUIList must hold at least
            // five objects.
            tutorialUIList[0].SetActive(true);
            tutorialUIList[1].SetActive(true);
            tutorialUIList[2].SetActive(true);
            tutorialUIList[3].SetActive(true);
            tutorialUIList[4].SetActive(true);
            // Play mode is restored in two places: MenuStatus on the manager, and this class's own
            // ChangeMode (the routine began through UIManager.ChangeMode instead).
            InGameManager.manager.MenuStatus = "Play-Normal";
            
            ChangeMode("Play-Normal");
            // The stick is snapped back to the Joystick component's M_StartPos so it starts
            // centred when control returns.
            analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

            {
                //Simpan data player
                CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
                // The progress markers written here are Chapter 1, Scene 11, StoryPart 2; the
                // later routines in this file write parts 4, 6, 8 and 10.
                tempPlayer.Chapter = 1;
                tempPlayer.Scene = 11;
                tempPlayer.StoryPart = 2;

                // This loop waits for Rondo, polled each physics step, while the player already
                // has control; once he is within 0.1 units his object is deactivated, so he
                // vanishes at the destination.
                while (rondoAgent.remainingDistance > 0.1f)
                {
                    yield return new WaitForFixedUpdate();
                }
                rondoAgent.gameObject.SetActive(false);
            }
            #endregion
        }
    }


    /// <summary>
    /// Restores normal play for this stage without any dialog. It re-arms story object 6's spawner
    /// through the same child path as the first beat, centres the camera on the player, enables the
    /// button and recentres the joystick. It records no progress.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11aPart2()
    {
        // Yielding to the end of the first frame means the manager calls below run only after the
        // frame in which the routine was started has finished.
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Play-Normal";

        InGameManager.manager.StoryObjectChapter1[6].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;

        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";

        ChangeMode("Play-Normal");
        analogJoystick.transform.localPosition = Vector3.zero;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        yield return null;
    }


    /// <summary>
    /// Flower-found beat for story object 6. It hides an object under that story object, swaps the
    /// tutorial UI for the dialog panel, types the found message, waits for it to be acknowledged,
    /// restores play and records StoryPart 4.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11aPart3() //check flower
    {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        yield return new WaitForEndOfFrame();

        // The object at child(1).child(1) of story object 6 is hidden as soon as the found message
        // begins.
        InGameManager.manager.StoryObjectChapter1[6].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);

        // Every tutorial entry is hidden here, but only entries 0 to 4 are shown again at the end,
        // so any entries beyond index 4 stay hidden afterwards.
        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        // The panel is activated before IsShow is set, and the 0.5 s wait below gives its show
        // animation time before typing begins.
        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";


        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0, -1);
        // The escaped quotes are typed like ordinary characters. Of the 32 characters, only the
        // period before the closing quote gets 0.05 s, giving 31 × 0.01 s + 0.05 s = 0.36 s of
        // waits.
        string str = "\"You found 'Crystalake flower'.\"";
        txtDialogText.text = string.Empty;
        //itung berapa panjang teksnya
        //antisipasi
        for (int i = 0; i < str.Length; i++)
        {
            //masukin ke teks dialognya
            txtDialogText.text += str[i];
            //cek tanda  titiknya, jeda sesuatu
            if (str[i] == '.' || str[i] == '?' || str[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                //kalo ada pemenggalan disini
                yield return new WaitForSeconds(0.01f);
            }
            //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = str;
                break;
            }
            // setelah itu, selesaiin dialognya
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The button is disabled while the panel hides and is enabled again only after the
        // tutorial UI is back.
        isBtnEnable = false;
        dialogUIAnim.SetBool("IsShow", false);

        // The 0.5 s wait before deactivating dialogUIObj lets the IsShow false animation play out,
        // matching the 0.5 s given to the show animation.
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";

        ChangeMode("Play-Normal");
        analogJoystick.transform.localPosition = Vector3.zero;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        {//Simpan data player
            // Marks progress as StoryPart 4.
            CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 11;
            tempPlayer.StoryPart = 4;

            yield return null;
        }
    }

    /// <summary>
    /// Two-line monologue after which story object 7 and its spawner are activated and StoryPart 6
    /// is recorded. It has no yield before its first typing wait, so the camera, name and button
    /// setup run at once when the routine starts. It does not activate dialogUIObj or set IsShow to
    /// true itself, so the panel is visible only if it already is when this routine begins.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11bPart1() //talk with rondo about fire flower
    {
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0, -1); //ke player

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // This line is 41 characters with one stop (the final period), so it takes 40 × 0.01 s +
        // 0.05 s = 0.45 s of waits.
        string str = "Well, I guess I have to help him somehow.";
        txtDialogText.text = string.Empty;
        //itung berapa panjang teksnya
        //antisipasi
        for (int i = 0; i < str.Length; i++)
        {
            //masukin ke teks dialognya
            txtDialogText.text += str[i];
            //cek tanda  titiknya, jeda sesuatu
            if (str[i] == '.' || str[i] == '?' || str[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                //kalo ada pemenggalan disini
                yield return new WaitForSeconds(0.01f);
            }
            //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = str;
                break;
            }
            // setelah itu, selesaiin dialognya
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The second line repeats the camera, name and button setup before typing, as every line
        // in this file does.
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0, -1); //ke player

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";

        // str is reused for the second line rather than declared again.
        str = "I wonder where it is.";
        txtDialogText.text = string.Empty;
        //itung berapa panjang teksnya
        //antisipasi
        for (int i = 0; i < str.Length; i++)
        {
            //masukin ke teks dialognya
            txtDialogText.text += str[i];
            //cek tanda  titiknya, jeda sesuatu
            if (str[i] == '.' || str[i] == '?' || str[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                //kalo ada pemenggalan disini
                yield return new WaitForSeconds(0.01f);
            }
            //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = str;
                break;
            }
            // setelah itu, selesaiin dialognya
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.1f);
        // The dialog is hidden here, after the short pause, and the panel is deactivated 0.5 s
        // later.
        dialogUIAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);

        yield return new WaitForSeconds(0.1f);
        InGameManager.manager.MenuStatus = "Play-Normal";
        ChangeMode("Play-Normal");


        // Story object 7 is activated first; 0.1 s later its spawner at child(0).child(1) is
        // armed, mirroring how the first beat prepares story object 6.
        InGameManager.manager.StoryObjectChapter1[7].SetActive(true);
        yield return new WaitForSeconds(0.1f);

        InGameManager.manager.StoryObjectChapter1[7].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // Marks progress as StoryPart 6. The routine ends right after these assignments, with no
        // further yield.
        CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 11;
        tempPlayer.StoryPart = 6;
    }


    /// <summary>
    /// Spotting beat for story object 7. It pauses play, makes sure object 7 is active, and points
    /// the camera at its child(1).child(1) while the player comments. It then restores play and
    /// records StoryPart 8.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11bPart2()
    {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        yield return new WaitForEndOfFrame();

        // SetActive(true) leaves an already active object unchanged, so this line only has an
        // effect if story object 7 is inactive at this point.
        InGameManager.manager.StoryObjectChapter1[7].SetActive(true);

        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";


        // The object framed here, child(1).child(1) of story object 7, is the same one the next
        // routine hides when the flower is found.
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.StoryObjectChapter1[7].transform.GetChild(1).GetChild(1).transform, 0, -1);

        string str = "I think thats a Crystalake Flower.";
        txtDialogText.text = string.Empty;
        //itung berapa panjang teksnya
        //antisipasi
        for (int i = 0; i < str.Length; i++)
        {
            //masukin ke teks dialognya
            txtDialogText.text += str[i];
            //cek tanda  titiknya, jeda sesuatu
            if (str[i] == '.' || str[i] == '?' || str[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                //kalo ada pemenggalan disini
                yield return new WaitForSeconds(0.01f);
            }
            //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = str;
                break;
            }
            // setelah itu, selesaiin dialognya
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        // The button is disabled during the hide animation and enabled again once the tutorial UI
        // is restored.
        isBtnEnable = false;
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";

        ChangeMode("Play-Normal");
        analogJoystick.transform.localPosition = Vector3.zero;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        {//Simpan data player
            CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 11;
            // Marks progress as StoryPart 8.
            tempPlayer.StoryPart = 8;

            yield return null;
        }
    }

    /// <summary>
    /// Flower-found beat for story object 7, following the same steps as the matching routine for
    /// object 6. It hides the object framed in the previous beat, types the found message, restores
    /// play and records StoryPart 10.
    /// </summary>
    IEnumerator IeStoryChapter1Scene11bPart3() //check flower
    {
        yield return new WaitForEndOfFrame();

        InGameManager.manager.UIManager.ChangeMode("Play-Normal");
        InGameManager.manager.MenuStatus = "Pause";

        yield return new WaitForEndOfFrame();

        // Hides child(1).child(1) of story object 7, the object the camera showed in the previous
        // routine.
        InGameManager.manager.StoryObjectChapter1[7].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);

        for (int a = 0; a < tutorialUIList.Length; a++)
        {
            tutorialUIList[a].SetActive(false);
        }

        dialogUIObj.SetActive(true);
        dialogUIAnim.SetBool("IsShow", true);

        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        txtDialogText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);

        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story";


        // The camera returns to the player for the found message, after the previous beat pointed
        // it at the flower.
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform, 0, -1);

        string str = "\"You found 'Crystalake flower'.\"";
        txtDialogText.text = string.Empty;
        //itung berapa panjang teksnya
        //antisipasi
        for (int i = 0; i < str.Length; i++)
        {
            //masukin ke teks dialognya
            txtDialogText.text += str[i];
            //cek tanda  titiknya, jeda sesuatu
            if (str[i] == '.' || str[i] == '?' || str[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                //kalo ada pemenggalan disini
                yield return new WaitForSeconds(0.01f);
            }
            //pause jalanin dialognya pas ditap TAPI text LANGSUNG KELUAR SEMUA
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = str;
                break;
            }
            // setelah itu, selesaiin dialognya
            yield return null;
        }

        isDoneDialogText = true;
        while (isDoneDialogText)
        {
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }

        isBtnEnable = false;
        // Hiding starts here; dialogUIObj is deactivated only after the 0.5 s wait so the
        // animation can finish.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);
        dialogUIObj.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        tutorialUIList[0].SetActive(true);
        tutorialUIList[1].SetActive(true);
        tutorialUIList[2].SetActive(true);
        tutorialUIList[3].SetActive(true);
        tutorialUIList[4].SetActive(true);
        InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

        isBtnEnable = true;
        InGameManager.manager.MenuStatus = "Play-Normal";

        ChangeMode("Play-Normal");
        analogJoystick.transform.localPosition = Vector3.zero;
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        {//Simpan data player
            CharacterClass tempPlayer = InGameManager.manager.Player.CharacterInfo;
            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 11;
            // Marks progress as StoryPart 10, the highest part recorded in this file.
            tempPlayer.StoryPart = 10;

            yield return null;
        }
    }
    #endregion
}
