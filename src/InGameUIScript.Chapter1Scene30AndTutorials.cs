/*
 * Plays a scripted story cutscene and shows or hides tutorial popups, all as coroutines on the
 * in-game UI. The cutscene moves Godfrey and three troops along the NavMesh, plays Damien's death
 * and two typewriter dialog lines that wait on the shared flags isSkipDialogText and
 * isDoneDialogText, then fades to black and returns to the main menu. The tutorial pair share
 * tempMenuStatus: show saves the current MenuStatus and pauses, and hide restores it, so each show
 * must be followed by exactly one hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

using UnityStandardAssets.CrossPlatformInput;

public partial class InGameUIScript : MonoBehaviour {

    //FUNCTION......................................................
    //-------------------------------------------------------------------------------------------   

    //STORY CHAPTER 1.............................
    //-------------------------------------------------------------------------------------------   
    private IEnumerator IeStoryChapter1Scene30Part1 () {
        // Waits until the end of the current frame before switching the UI mode.
        yield return new WaitForEndOfFrame ();

        InGameManager.manager.UIManager.ChangeMode ("Play-Normal");
        // The menu stays paused for the whole cutscene, and nothing here restores it because the
        // coroutine ends by leaving for the main menu.
        InGameManager.manager.MenuStatus = "Pause";

        // Hides every tutorial panel so none stays over the cutscene.
        for (int i = 0; i < tutorialUIList.Length; i++) {
            tutorialUIList[i].SetActive (false);
        }


        NavMeshAgent playerAgent = InGameManager.manager.Player.GetComponent<NavMeshAgent> ();
        // Damien's agent is found by a fixed child path under story object 12, so any change to
        // that hierarchy makes this lookup throw.
        NavMeshAgent damienAgent = InGameManager.manager.StoryObjectChapter1[12].transform.GetChild (1).GetChild (0).GetChild (0).GetComponent<NavMeshAgent> ();


        //SLIDING BEFORE GODFREY COMING
        //--------------------------------          
        NavMeshAgent godfreyAgent = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (0).GetChild (0).GetComponent<NavMeshAgent> ();
        // Godfrey is child 0 and the troops are children 1 to 3 of the same parent under story
        // object 13.
        NavMeshAgent troops1Agent = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (0).GetChild (1).GetComponent<NavMeshAgent> ();
        NavMeshAgent troops2Agent = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (0).GetChild (2).GetComponent<NavMeshAgent> ();
        NavMeshAgent troops3Agent = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (0).GetChild (3).GetComponent<NavMeshAgent> ();
        InGameManager.manager.CameraManager.SetTarget (godfreyAgent.transform);
        godfreyAgent.enabled = true;
        troops1Agent.enabled = true;   
        troops2Agent.enabled = true;  
        troops3Agent.enabled = true;   

        //-GODFREY
        Vector3 tempDes = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (1).GetChild (0).position;
        godfreyAgent.destination = tempDes;
        // NavMeshAgent path computation can be pending right after setting a destination, and
        // remainingDistance may read 0 then, which would end the follow loop at once, so this
        // short wait comes first.
        yield return new WaitForSeconds (0.1f);

        //-OTHERS
        while (godfreyAgent.remainingDistance > 0.1f)
        {
            //TROOPS 1
            tempDes = godfreyAgent.transform.position;
            // Troops hold fixed offsets from Godfrey: troop 1 at x-0.75, z+1, troop 2 at x-1.25,
            // and troop 3 at x-0.75, z-1. For Godfrey at (10, 0, 5), troop 1 is sent to (9.25, 0,
            // 6).
            tempDes.x -= 0.75f;
            tempDes.z += 1;            
            troops1Agent.destination = tempDes;

            //TROOPS 2
            tempDes = godfreyAgent.transform.position;
            tempDes.x -= 1.25f;          
            troops2Agent.destination = tempDes;

            //TROOPS 3
            tempDes = godfreyAgent.transform.position;
            tempDes.x -= 0.75f;  
            tempDes.z -= 1;          
            troops3Agent.destination = tempDes;
            
            // Destinations are refreshed once per physics step until Godfrey is within 0.1 units
            // of his target.
            yield return new WaitForFixedUpdate ();
        }
      
        //GODFREY KILLS DAMIEN
        //--------------------------------          
        //-CAMERA      
        yield return new WaitForSeconds (0.1f);
        InGameManager.manager.CameraManager.SetTarget (damienAgent.transform);
        damienAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("Die");
        yield return new WaitForSeconds (3.0f);


        //TALK
        //--------------------------------
        dialogUIObj.SetActive (true);
        dialogUIAnim.SetBool ("IsShow", true);   
        // Enables the interact button in Story mode so player input can skip or advance the dialog
        // below.
        isBtnEnable = true; 
        buttonScript.InteractButtonKind = "Story"; 

        //-SET
        txtDialogName.text = "???";
        txtDialogText.text = string.Empty;

        //-CAMERA
        InGameManager.manager.CameraManager.SetTarget (godfreyAgent.transform, 0, -1);

        //-CHARACTER
        //TOWARDS CHAR
        playerAgent.enabled = false;
        // Both agents are disabled before their animations play, so the NavMesh no longer drives
        // these two characters during the dialog.
        playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");          
        godfreyAgent.enabled = false;
        godfreyAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");       
        yield return new WaitForSeconds (0.5f);
        buttonScript.InteractButtonKind = "Story"; 

        //DIALOG    
        string[] tempText = { "*Stare*"
                            };

        //-GODFREY       
        for (int i = 0; i < tempText.Length; i++) {  
            // Typewriter effect: each character is appended, then the coroutine waits 0.05 s after
            // '.', '?' or '!' and 0.01 s otherwise, plus one more frame. "*Stare*" has none of
            // those marks, so it takes 7 × (0.01 s + a frame).
            string textToWrite = tempText[i];
            txtDialogText.text = string.Empty;
            for (int j = 0; j < textToWrite.Length; j++) {
                txtDialogText.text += textToWrite[j];
                if (textToWrite[j] == '.' || textToWrite[j] == '?' || textToWrite[j] == '!') yield return new WaitForSeconds (0.05f);
                else yield return new WaitForSeconds (0.01f);

                // The skip flag is consumed here and the full line is shown at once.
                if (isSkipDialogText == true) {
                    isSkipDialogText = false;
                    txtDialogText.text = textToWrite;
                    break;
                }

                yield return null;
            }

            // The line then stays until isDoneDialogText is set back to false, and the music
            // volume is reapplied from the saved setting every frame while waiting.
            isDoneDialogText = true;
            while (isDoneDialogText == true) {
                AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume); //MUSIC.VOLUME  
                yield return new WaitForEndOfFrame ();
            }
        }

        //-CHARACTER        
        //TOWARDS CHAR
        playerAgent.enabled = false;
        playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveRight");         
        godfreyAgent.enabled = false;
        godfreyAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");   


        //-CAMERA
        InGameManager.manager.CameraManager.SetTarget (playerAgent.transform, 0, -1);


        //TRAITOR
        //--------------------------------    
        //-SET
        txtDialogName.text = InGameManager.manager.Player.CharacterInfo.PlayerName;
        isBtnEnable = true;
        buttonScript.InteractButtonKind = "Story"; 

        //DIALOG    
        txtDialogName.text = "???";
        // The player name set just above is overwritten with "???" before this line is shown.
        tempText = new string[]
        {"TRAITOR!!!",
        };


        //ATTACK.........
        GameObject tempSuperSlash = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (2).GetChild (0).gameObject;
        // The slash attack is triggered before the shout is typed, so both play together.
        tempSuperSlash.GetComponent<Animator> ().SetTrigger ("Attack");

        //-GODFREY       
        for (int i = 0; i < tempText.Length; i++) {  
            string textToWrite = tempText[i];
            txtDialogText.text = string.Empty;
            for (int j = 0; j < textToWrite.Length; j++) {
                txtDialogText.text += textToWrite[j];
                if (textToWrite[j] == '.' || textToWrite[j] == '?' || textToWrite[j] == '!') yield return new WaitForSeconds (0.05f);
                else yield return new WaitForSeconds (0.01f);

                if (isSkipDialogText == true) {
                    isSkipDialogText = false;
                    txtDialogText.text = textToWrite;
                    break;
                }

                yield return null;
            }

            isDoneDialogText = true;
            while (isDoneDialogText == true) {
                AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume); //MUSIC.VOLUME  
                yield return new WaitForEndOfFrame ();
            }
        }

        //-HIDE UI
        dialogUIAnim.SetBool ("IsShow", false);            
        yield return new WaitForSeconds (0.1f);

        dialogUIObj.SetActive (false);

        //-CAMERA
        InGameManager.manager.CameraManager.SetTarget (playerAgent.transform);


        //IDLE
        godfreyAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("Attack");   
        // Its animator is turned off once Godfrey's attack animation starts.
        tempSuperSlash.GetComponent<Animator> ().enabled = false;


        //KILLS THE OTHERS
        GameObject[] tempBullet = new GameObject[5];
        // The first five children of the slash object get their GodfreySlashAttackScript enabled.
        // Fewer than five children makes GetChild throw.
        for (int i = 0; i < 5; i++ ) {
            tempBullet[i] = InGameManager.manager.StoryObjectChapter1[13].transform.GetChild (2).GetChild (0).GetChild (i).gameObject;
            tempBullet[i].GetComponent<GodfreySlashAttackScript> ().enabled = true;
        }
        yield return new WaitForSeconds (1);



        //[CUTSCENE - TO BE CONTINUE]
        //--------------------------------                   
        //BLACK SCREEN
        storyBlackScreenAnim.gameObject.SetActive (true);
        // The Fade value 2 is the fade-to-black state.
        storyBlackScreenAnim.SetInteger ("Fade", 2); //to black
        yield return new WaitForSeconds (0.5f);

        //-TEXT
        txtPrologue.text = "To be continue...";
        txtPrologue.GetComponent<Animator> ().SetBool ("IsShow", true);
        yield return new WaitForSeconds (3.0f);

        //-HIDE TEXT
        txtPrologue.GetComponent<Animator> ().SetBool ("IsShow", false);
        yield return new WaitForSeconds (0.75f);


        //LOAD SCENE
        InGameManager.manager.MoveToMainMenu ();
        // The joystick is put back at its start position so no drag offset is left behind.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick> ().M_StartPos;
        yield return null;       
    }



    //[UI-TUTORIAL]
    //-------------------------------------------------------------------------------------------   
    private IEnumerator IeShowTutorial (int _tutorialType) {
        //IS SHOW
        tutorialUIObj.SetActive (true);

        // Picks the hint text by tutorial number 0 to 23. Any other number leaves the previous
        // text in place, but the image lookup below uses the same number and fails if
        // tutorialImageList has no entry for it.
        switch (_tutorialType) {
            case 0: txtTutorial.text = "Drag the joystick at the left screen to move the character"; break;
            case 1: txtTutorial.text = "Press the weapon icon to change to battle mode"; break;
            case 2: txtTutorial.text = "Drag the big weapon icon to aim and attack"; break;
            case 3: txtTutorial.text = "Click on a circle in the field to open tower menu"; break;
            case 4: txtTutorial.text = "Choose the tower you want to build, remember to see requirements resource"; break;
            case 5: txtTutorial.text = "Go to resource shop to buy resources (To build towers)"; break;
            case 6: txtTutorial.text = "Drag slider to set how much you want to buy\nClick at a button to buy"; break;
            case 7: txtTutorial.text = "Go to potion shop to buy health potion"; break;
            case 8: txtTutorial.text = "Click at potion button to buy"; break;
            case 9: txtTutorial.text = "Go to weapon shop to buy weapon"; break;
            case 10: txtTutorial.text = "Choose a weapon to see more detail"; break;
            case 11: txtTutorial.text = "Click at buy button to buy that weapon"; break;
            case 12: txtTutorial.text = "Go to armor shop to buy armor"; break;
            case 13: txtTutorial.text = "Choose a armor to see more detail"; break;
            case 14: txtTutorial.text = "Click at buy button to buy that armor"; break;
            case 15: txtTutorial.text = "Go to castle to save your progress"; break;
            case 16: txtTutorial.text = "Click on the slot to save the game there"; break;
            case 17: txtTutorial.text = "Go to inn to have a rest"; break;
            case 18: txtTutorial.text = "Click on the rest button to recover your health"; break;
            case 19: txtTutorial.text = "Congratulation, you just got your first level up.\nDon't forget to see the player status"; break;
            case 20: txtTutorial.text = "You can see all the detail of your character status"; break;
            case 21: txtTutorial.text = "When you got some of status point, you can add it to Strength or Agility"; break;
            case 22: txtTutorial.text = "Pick a skill when you got some skill point"; break;
            case 23: txtTutorial.text = "You can also see all of your tower status"; break;    
        }
        imgTutorial.sprite = tutorialImageList[_tutorialType];



        //IN GAME
        yield return new WaitForEndOfFrame ();
        // Waits for the end of the frame after the panel is activated before starting the show
        // animation.
        tutorialAnim.SetBool ("IsShow", true);

        //STILL IN MENU
        tempMenuStatus = InGameManager.manager.MenuStatus;
        // The menu state before the tutorial is kept for IeHideTutorial. A second show before a
        // hide would overwrite it with "Pause", and the game would then stay paused after closing.
        InGameManager.manager.MenuStatus = "Pause";

        //DISABLE BUTTON
        isBtnEnable = false;

        //ENABLE BUTTON AFTER SOME TIME
        yield return new WaitForSeconds (2.0f);
        txtTutorial.text += "\nTouch the screen to close";
        // Input stays blocked for 2 s so the hint is not dismissed by accident. Then the close
        // hint is appended and touches are accepted again.
        isBtnEnable = true;        
    }

    //-------------------------------------------------------------------------------------------    
    private IEnumerator IeHideTutorial () {
        tutorialAnim.SetBool ("IsShow", false);
        // Blocks input for the 0.5 s hide animation so a touch cannot reopen or double-close the
        // panel.
        isBtnEnable = false;

        yield return new WaitForSeconds (0.5f);
        isBtnEnable = true;

        //END. STILL IN MENU
        InGameManager.manager.MenuStatus = tempMenuStatus;
        // The saved menu state is restored before the panel is deactivated.
        tutorialUIObj.SetActive (false);
    }
}
