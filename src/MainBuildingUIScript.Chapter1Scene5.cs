/*
 * Runs two story cutscenes as coroutines on this partial UI script. The first plays a dialogue
 * between Abraham, the player and Devina, and sends Devina walking off; she is deactivated when
 * she arrives. It then walks Abraham to a point while a helper coroutine keeps steering the player
 * after him, and on arrival it records chapter 1, scene 5, part 2, fades, plays a door sound and
 * moves to Abraham's house. The second places both characters there, has the player trail Abraham,
 * plays two more lines and advances progress to chapter 1, scene 6, part 1. Every line is typed
 * one character at a time and then held until isDoneDialogText is set back to false from outside
 * the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour {

	#region Custom Methods 

    /// <summary>Custom method</summary>
    private IEnumerator IeStoryChapter1Scene5(){
        // Defers all setup to the end of the frame in which the coroutine was started.
        yield return new WaitForEndOfFrame();

        // Puts the shared menu status into "Pause" for the length of the cutscene.
        MainBuildingManager.manager.MenuStatus = "Pause";
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

        // Hides every tutorial UI object so none of them sits over the dialogue panel.
        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }

        // Devina is child 0 and Abraham child 2 under the first child of StoryObjectChapter1[0];
        // reordering that hierarchy changes which agent each variable holds.
        NavMeshAgent devinaAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(2).GetComponent<NavMeshAgent>();
        {
            NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();

            // A second end-of-frame wait separates getting the agents from the first animation and
            // UI calls.
            yield return new WaitForEndOfFrame();

            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
            devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
            txtInteractDialogName.text = "Abraham";
            txtInteractDialogText.text = string.Empty;

            MainBuildingManager.manager.MenuStatus = "Pause";
            // Enables the interact button and sets its kind to "Story" before the first line
            // starts typing.
            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";
            // Every speaker block retargets the camera on the speaker with the same offsets, 0 and
            // -1.
            MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

            // Abraham
            {
                txtInteractDialogName.text = "Abraham";
                string dialogText = "Come' lets go to my place, by the way what is your name?";
                txtInteractDialogText.text = string.Empty;
                // Typewriter loop: appends one character per pass, then waits 0.05 s after '.',
                // '?' or '!' and 0.01 s after any other character, plus one more frame from the
                // yield return null at the end of the pass.
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    // The skip flag is reset as it is read, so one skip only finishes the current
                    // line, which is then shown in full at once.
                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                // Setting the flag and polling it every frame holds the finished line on screen
                // until it is cleared from outside; BGM volume is reapplied each frame so a
                // changed setting applies during the hold.
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }

            // Player
            {
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

                // The player's speaker label is read from CharacterInfo.PlayerName rather than
                // written as a fixed string.
                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                string dialogText = "I don't know, I don't remember.";
                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }

            // Abraham
            {
                MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

                txtInteractDialogName.text = "Abraham";
                string dialogText = "I see, what do you want to be called?";
                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }

            // Player
            {
                MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0.0f, -1.0f);

                txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                // The player's name is appended to the line and typed with it; the three periods
                // of "Hmm..." each get the longer 0.05 s wait, and so does any '.', '?' or '!'
                // inside the name.
                string dialogText = "Hmm... call me " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }

            // Sets fresh animations for all three characters before Devina speaks.
            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
            devinaAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
            abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

            // Devina
            {
                MainBuildingManager.manager.CameraManager.SetTarget(devinaAgent.transform, 0.0f, -1.0f);

                txtInteractDialogName.text = "Devina";
                string dialogText = "Nice name, well I better get going, I still have something to do.";
                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }
            }

            {
                // Devina's target is the first grandchild of StoryObjectChapter1[1].
                Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[1].transform.GetChild(0).GetChild(0).transform.position;
                devinaAgent.destination = tempDes;
                // HideNPC runs as its own coroutine, so Devina keeps walking while Abraham's next
                // two lines play.
                HideNPC(devinaAgent);

                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
                abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");

                // Abraham
                {
                    MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

                    txtInteractDialogName.text = "Abraham";
                    string dialogText = "Why don't we go to my house, you must be really tired, you can rest over there.";
                    txtInteractDialogText.text = string.Empty;
                    for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                    {
                        txtInteractDialogText.text += dialogText[dialogIndex];
                        if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                            yield return new WaitForSeconds(0.05f);
                        }
                        else{
                            yield return new WaitForSeconds(0.01f);
                        }

                        if (isSkipDialogText) {
                            isSkipDialogText = false;
                            txtInteractDialogText.text = dialogText;
                            break;
                        }
                        yield return null;
                    }
                    isDoneDialogText = true;
                    while (isDoneDialogText){
                        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                        yield return new WaitForEndOfFrame();
                    }
                }
                {
                    MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

                    txtInteractDialogName.text = "Abraham";
                    // Example: "Follow me kid." has 13 characters before its period, so typing
                    // takes 13 × 0.01 + 0.05 = 0.18 s plus 14 frames unless skipped.
                    string dialogText = "Follow me kid.";
                    txtInteractDialogText.text = string.Empty;
                    for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                    {
                        txtInteractDialogText.text += dialogText[dialogIndex];
                        if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                            yield return new WaitForSeconds(0.05f);
                        }
                        else{
                            yield return new WaitForSeconds(0.01f);
                        }

                        if (isSkipDialogText) {
                            isSkipDialogText = false;
                            txtInteractDialogText.text = dialogText;
                            break;
                        }
                        yield return null;
                    }
                    isDoneDialogText = true;
                    while (isDoneDialogText){
                        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                        yield return new WaitForEndOfFrame();
                    }
                }

                // Clears the animator's "IsShow" flag and then waits 0.5 s before Abraham starts
                // moving.
                dialogUIAnim.SetBool("IsShow", false);

                yield return new WaitForSeconds(0.5f);

                // The agent is enabled before its destination is set, because a NavMeshAgent only
                // accepts a destination while it is active.
                abrahamAgent.enabled = true;

                // Abraham's target is the second grandchild of StoryObjectChapter1[1].
                tempDes = MainBuildingManager.manager.StoryObjectChapter1[1].transform.GetChild(0).GetChild(1).transform.position;
                abrahamAgent.destination = tempDes;
            }

            // The player's agent must be active so the follow coroutine can keep setting its
            // destination.
            playerAgent.enabled = true;
        }

        // The IEnumerator is kept in a variable so that this same instance can be passed to
        // StopCoroutine once Abraham arrives.
        IEnumerator enumPlayerFollowNPC = IePlayerFollowNPC(abrahamAgent);
        StartCoroutine(enumPlayerFollowNPC);

        // The short wait gives the agent time to compute its path; remainingDistance is not
        // reliable while the path is still pending, and the loop below could exit at once.
        yield return new WaitForSeconds(0.1f);

        // Polls every physics step until Abraham is within 0.1 units of his destination.
        while (abrahamAgent.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }

        StopCoroutine(enumPlayerFollowNPC);

        // Returns the on-screen joystick to its stored start position before the scene changes.
        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        // Records progress as chapter 1, scene 5, story part 2 on the player's CharacterInfo.
        CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
        tempPlayer.Chapter = 1;
        tempPlayer.Scene = 5;
        tempPlayer.StoryPart = 2;

        // Sets the white screen's "Fade" integer to 2, and the 0.5 s wait comes before the door
        // sound and the move.
        whiteScreenAnim.SetInteger("Fade", 2);

        yield return new WaitForSeconds(0.5f);

        AudioScript.audio.PlayDoor();

        // Ends this cutscene by moving to Abraham's house.
        MainBuildingManager.manager.MoveToMainBuilding1AbrahamHouse();

        yield return null;
    }

    /// <summary>{Custom method}</summary>
    private IEnumerator IePlayerFollowNPC(NavMeshAgent _npc){
        // The loop never ends by itself: each physics step it points the player's agent at the
        // NPC's current position, so the caller has to stop it with StopCoroutine.
        while (true)
        {
            MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>().destination = _npc.transform.position;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>{Custom method}</summary>
    private void HideNPC(NavMeshAgent _npc)
    {
        // Starts IeHideNPC and returns at once without waiting for the NPC to arrive.
        StartCoroutine(IeHideNPC(_npc));
    }

    /// <summary>{Custom method}</summary>
    private IEnumerator IeHideNPC(NavMeshAgent _npc)
    {
        // Same 0.1 s delay as elsewhere so remainingDistance is read only after a path has had
        // time to be computed.
        yield return new WaitForSeconds(0.1f);

        while (_npc.remainingDistance > 0.1f)
        {
            yield return new WaitForFixedUpdate();
        }
        // The NPC's whole GameObject is deactivated once it is within 0.1 units of its
        // destination.
        _npc.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>Custom method</summary>
    private IEnumerator IeStoryChapter1Scene5Part2(){
        // Runs the cutscene inside the house, with the same pause and tutorial-hiding setup as the
        // first scene.
        yield return new WaitForEndOfFrame();

        MainBuildingManager.manager.MenuStatus = "Pause";
        AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);

        for (int i = 0; i < tutorialUIList.Length; i++)
        {
            tutorialUIList[i].SetActive(false);
        }

        // Abraham's agent is taken from the first grandchild of StoryObjectChapter1[0].
        NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
        {
            NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
            {
                // Only x and y of each local position are overwritten, with fixed values (Abraham
                // 2.74, 0.28; player 4.08, 0.31), and z is kept as it was.
                Vector3 tempPos = abrahamAgent.transform.localPosition;
                tempPos.x = 2.74f;
                tempPos.y = 0.28f;
                abrahamAgent.transform.localPosition = tempPos;

                tempPos = playerAgent.transform.localPosition;
                tempPos.x = 4.08f;
                tempPos.y = 0.31f;
                playerAgent.transform.localPosition = tempPos;

                // Both agents are enabled here so they can take destinations.
                abrahamAgent.enabled = true;
                playerAgent.enabled = true;

                {
                    // Abraham
                    Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[0].transform.GetChild(1).GetChild(0).position;
                    abrahamAgent.destination = tempDes;

                    yield return new WaitForSeconds(0.1f);
                    // While Abraham walks, the player is re-aimed at him every physics step with a
                    // 0.75 stopping distance, so the player halts about 0.75 units short instead
                    // of walking into him.
                    while (abrahamAgent.remainingDistance > 0.1f)
                    {
                        tempDes = abrahamAgent.transform.position;
                        playerAgent.stoppingDistance = 0.75f;
                        playerAgent.destination = tempDes;
                        yield return new WaitForFixedUpdate();
                    }

                    yield return new WaitForSeconds(0.1f);

                    // After Abraham stops, the stopping distance goes back to 0 and the player is
                    // sent to a point 0.75 units along +x from Abraham; for example, Abraham at x
                    // = 3 gives a target x of 3.75.
                    playerAgent.stoppingDistance = 0.0f;
                    tempDes = abrahamAgent.transform.position;
                    tempDes.x += 0.75f;
                    playerAgent.destination = tempDes;
                }
            }

            yield return new WaitForSeconds(0.1f);

            // Waits, after the same 0.1 s path delay, until the player is within 0.1 units of that
            // spot.
            while (playerAgent.remainingDistance > 0.1f)
            {
                yield return new WaitForFixedUpdate();
            }

            yield return new WaitForSeconds(0.1f);

            // Shows the dialogue panel and keeps the interact button disabled for the 0.5 s that
            // follow, then enables it.
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsShow", true);
            txtInteractDialogName.text = "Abraham";
            txtInteractDialogText.text = string.Empty;
            isBtnEnable = false;
            buttonScript.InteractButtonKind = "Story";

            yield return new WaitForSeconds(0.5f);

            isBtnEnable = true;
            buttonScript.InteractButtonKind = "Story";

            MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

            // Both agents are disabled so they stay in place during the dialogue; the player, on
            // Abraham's +x side, gets "MoveLeft" and Abraham gets "MoveRight".
            abrahamAgent.enabled = false;
            abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
            playerAgent.enabled = false;
            playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");

            // Abraham
            {
                string dialogText = "This is my house, make yourself comfy, I know you have a million question.";

                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
                isDoneDialogText = true;
                while (isDoneDialogText){
                    AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
                    yield return new WaitForEndOfFrame();
                }

                // Reapplies the button state, agent states, animations and camera target before
                // the second line.
                isBtnEnable = true;
                buttonScript.InteractButtonKind = "Story";

                playerAgent.enabled = false;
                playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
                abrahamAgent.enabled = false;
                abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");

                MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0.0f, -1.0f);

                txtInteractDialogName.text = "Abraham";
                // The string variable is reused for the second line, whose hold on screen comes
                // after the enclosing blocks close.
                dialogText = "Let me explain it, so you were a....";
                txtInteractDialogText.text = string.Empty;
                for (int dialogIndex = 0; dialogIndex < dialogText.Length; dialogIndex++)
                {
                    txtInteractDialogText.text += dialogText[dialogIndex];
                    if (dialogText[dialogIndex] == '.' || dialogText[dialogIndex] == '?' || dialogText[dialogIndex] == '!'){
                        yield return new WaitForSeconds(0.05f);
                    }
                    else{
                        yield return new WaitForSeconds(0.01f);
                    }

                    if (isSkipDialogText) {
                        isSkipDialogText = false;
                        txtInteractDialogText.text = dialogText;
                        break;
                    }
                    yield return null;
                }
            }
        }

        // Holds the last line until the done flag is cleared from outside, as after every other
        // line.
        isDoneDialogText = true;
        while (isDoneDialogText){
            AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
            yield return new WaitForEndOfFrame();
        }
            

        // Clears "IsShow" and waits 0.5 s before deactivating the dialogue object.
        dialogUIAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(0.5f);

        dialogUIObj.SetActive(false);

        analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

        {
            // Advances progress to chapter 1, scene 6, part 1, then activates
            // StoryObjectChapter1[1] and passes the chapter and scene just written (1 and 6) to
            // StoryUIRepresentativeScene.
            CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
            tempPlayer.Chapter = 1;
            tempPlayer.Scene = 6;
            tempPlayer.StoryPart = 1;

            MainBuildingManager.manager.StoryObjectChapter1[1].SetActive(true);
            StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

            yield return null;
        }
    }

	#endregion Custom Methods 


}
