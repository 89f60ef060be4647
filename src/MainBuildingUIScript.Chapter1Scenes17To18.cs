/*
 * Runs two chapter-one story cutscenes as coroutines. The first is a dialogue with Abraham that
 * ends in a fade and a scene change. The second is a night meeting with Athlor: it walks both
 * characters into place, turns on an enemy spawner and leaves the game in attack mode. Every
 * spoken line follows one pattern: freeze both NavMesh agents, set their animations and the camera
 * target, type the text one character at a time, then wait in a loop until isDoneDialogText is set
 * back to false. The typing works with the class fields isSkipDialogText, isBtnEnable and
 * buttonScript.InteractButtonKind, and the first coroutine leaves the black screen active for the
 * second one to fade out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public partial class MainBuildingUIScript : MonoBehaviour
{
	/// <summary>
	/// Plays the eleven-line conversation between the player and Abraham, then fades to black and
	/// shows a location caption for 2 seconds. It then activates story object 10 and records
	/// progress as chapter 1, scene 18, part 1.
	/// </summary>
	IEnumerator IeStoryChapter1Scene17Part2()
    {
		// Yields to the end of the frame once before the mode switch and once after it, so the
		// switch and the tutorial hiding happen on later frames than the call that started the
		// coroutine.
		yield return new WaitForEndOfFrame();

		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		// MenuStatus is set to Pause here and checked again at the end; StoryUIRepresentativeScene
		// is called only if it is still Pause then.
		MainBuildingManager.manager.MenuStatus = "Pause";

		yield return new WaitForEndOfFrame();

		// Hides every tutorial panel, whatever the list length, so none stays on screen during the
		// cutscene.
		for (int setActive = 0; setActive < tutorialUIList.Length; setActive++)
		{
			tutorialUIList[setActive].SetActive(false);
		}

		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// Abraham's agent is found by position in the hierarchy, as the first child of the first
		// child of story object 9. If those children are reordered, GetComponent returns null and
		// the first use of abrahamAgent fails.
		NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1[9].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

		// 1
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = "";
		// The button is disabled for 0.5 seconds after the dialog is shown, then re-enabled with
		// its kind set to Story for the lines that follow.
		isBtnEnable = false;
		yield return new WaitForSeconds(0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		// Both agents are disabled so pathfinding does not move the characters while the named
		// animations play. The block is repeated before every line because the camera target
		// changes from line to line.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		// The camera follows whoever speaks: the player's transform for the player's lines and
		// Abraham's transform for his.
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

		string tempString = "Abraham, I want to ask something.";
		txtInteractDialogText.text = "";
		isBtnEnable = true;

		// Types the line one character per step. The characters '.', '?' and '!' wait 0.05 seconds
		// and any other character waits 0.01 seconds, and the trailing yield adds one more frame
		// per character.
		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			// Skip is checked after the wait, so the current character is already shown before the
			// full line replaces the partial text. The flag is cleared first so the next line does
			// not skip as soon as it starts.
			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
				break;
			}

			yield return null;
		}
		// Marks the line as fully shown. The loop below has no exit of its own, so the coroutine
		// stays there until isDoneDialogText is set to false, and that is what moves the scene to
		// the next line.
		isDoneDialogText = true;

		while (isDoneDialogText)
		{
			// Applies the stored background music volume again on every frame of the wait, so
			// changes to DatabaseManager.manager.BGMVolume take effect while the line stays on
			// screen.
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// 2
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		// The camera moves to Abraham for his reply; the animations are set again even though
		// neither agent has moved since the last line.
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "Yes, what is it?";
		txtInteractDialogText.text = "";

		// Worked timing: "Yes, what is it?" has 16 characters. Fifteen wait 0.01 seconds and the
		// final '?' waits 0.05, which gives 0.2 seconds of waits plus 16 frames; the comma does
		// not get the longer pause.
		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 3
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempString = "What is Rhazien Shade? and who is Dorzan?";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 4
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "Rhazien Shade is a criminals group working n silence, by the way how did you know the name Dorzan?";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 5
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempString = "I met him and we talked.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 6
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "Well, Dorzan is a Knight and there is the Chief, unfortunately I don't know who is the chief.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 7
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "I see, Its better for you to meet White Mist right now.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 8
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempString = "What is this White Mist?";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 9
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "Its the opposite of Rhazien Shade, they stop Rhazien Shade by working in the silence.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 10
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		tempString = "I will tell you where to find them.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// 11
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(abrahamAgent.transform, 0f, -1f);

		txtInteractDialogName.text = "Abraham";
		// The ellipsis gives this line three 0.05 second pauses at its end, one for each '.'.
		tempString = "Meet them a night at ...";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
				break;
			}

			yield return null;
		}
		// This last line has no wait loop. The fade starts 0.5 seconds after the line finishes
		// typing or is skipped, so it cannot be held on screen, and isDoneDialogText is still true
		// when the scene ends.
		isDoneDialogText = true;

		// Close Dialog
		yield return new WaitForSeconds(0.5f);
		// Activates the black screen and sets its Fade parameter to -1, then to 2 after 0.1
		// seconds. The dialog is hidden after a further 0.5 seconds, behind the screen.
		storyBlackScreenAnim.gameObject.SetActive(true);
		storyBlackScreenAnim.SetInteger("Fade", -1);
		yield return new WaitForSeconds(0.1f);

		storyBlackScreenAnim.SetInteger("Fade", 2);
		yield return new WaitForSeconds(0.5f);
		dialogUIAnim.SetBool("IsShow", false);

		// scene change
		txtPrologue.text = "Night - At meeting point";
		txtPrologue.GetComponent<Animator>().SetBool("IsShow", true);
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
		yield return new WaitForSeconds(2f);

		txtPrologue.GetComponent<Animator>().SetBool("IsShow", false);
		dialogUIObj.SetActive(false);
		// Story object 10 holds what IeStoryChapter1Scene18Part1 looks up by child index: the
		// Athlor agent, the walk target, the camera point and the enemy spawner.
		MainBuildingManager.manager.StoryObjectChapter1[10].SetActive(true);

		// Puts the on-screen joystick back at its stored start position so no drag offset carries
		// into the next scene.
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 18;
		tempPlayer.StoryPart = 1;
		// StoryUIRepresentativeScene runs with chapter 1 and scene 18 only if MenuStatus is still
		// the Pause value set at the start; if anything changed MenuStatus during the scene, the
		// call is skipped.
		if (MainBuildingManager.manager.MenuStatus == "Pause")
		{
			StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
		}
		
		yield return null;
	}


	/// <summary>
	/// Opens scene 18 behind the black screen left by the previous part. It teleports the player,
	/// fades in and walks the player and then Athlor to their marks. It then plays two lines,
	/// starts enemy spawning with a warning line and battle music, and switches to attack mode with
	/// the first five tutorial panels showing.
	/// </summary>
	IEnumerator IeStoryChapter1Scene18Part1()
    {
		yield return new WaitForEndOfFrame();

		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Pause";

		yield return new WaitForEndOfFrame();

		for (int setActive = 0; setActive < tutorialUIList.Length; setActive++)
		{
			tutorialUIList[setActive].SetActive(false);
		}

		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// Athlor's agent is found the same way as Abraham's, at child 0 of child 0, here under
		// story object 10.
		NavMeshAgent athlorAgent = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

		// teleport up
		Vector3 tempPos = playerAgent.transform.transform.localPosition;
		tempPos.x = 7.3f;
		tempPos.y = 6.75f;
		playerAgent.transform.transform.localPosition = tempPos;
		yield return new WaitForSeconds(0.5f);
		// Sets Fade to 0 and hides the black screen half a second later. This relies on the screen
		// object still being active from IeStoryChapter1Scene17Part2.
		storyBlackScreenAnim.SetInteger("Fade", 0);
		yield return new WaitForSeconds(0.5f);
		storyBlackScreenAnim.gameObject.SetActive(false);

		playerAgent.enabled = true;
		// The walk target is the first child of child 1 under story object 10, taken in world
		// space.
		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(1).GetChild(0).position;
		playerAgent.destination = tempDes;
		// The 0.1 second wait gives the agent time to take up the new destination before
		// remainingDistance is polled.
		yield return new WaitForSeconds(0.1f);

		// Polls once per physics step until the player is within 0.1 units of the target.
		while (playerAgent.remainingDistance > 0.1f)
		{
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(0.1f);
		athlorAgent.enabled = true;
		// Athlor is sent 0.75 units along x from the player's target, so a target x of 2.0 puts
		// him at 2.75, beside the player rather than on the same point.
		tempDes.x += 0.75f;
		athlorAgent.destination = tempDes;
		yield return new WaitForSeconds(0.1f);

		// Athlor's own walk is awaited the same way, so the conversation starts only after both
		// characters have arrived.
		while (athlorAgent.remainingDistance > 0.1f)
		{
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(0.1f);

		// start conversation
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = "";
		isBtnEnable = false;
		yield return new WaitForSeconds(0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		// The animations are swapped relative to scene 17: the player gets MoveRight and Athlor
		// gets MoveLeft, which fits Athlor stopping at the larger x.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0f, -1f);

		string tempString = "Are you the White Mist?";
		txtInteractDialogText.text = "";
		isBtnEnable = true;

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// Athlor 2
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);

		// This is Athlor's first line, so the name label and the camera switch to him.
		txtInteractDialogName.text = "Athlor";
		tempString = "I am Athlor and yes I am a part of White Mist.";
		txtInteractDialogText.text = "";

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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

		// close dialog
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);

		// look at a monster
		playerAgent.enabled = false;
		// Both characters get MoveLeft here, away from Athlor's offset.
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		// Spawning is switched on through IsSpawn on the component found at child 0 of child 2
		// under story object 10.
		MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(2).GetChild(0).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;

		// The camera point for this shot is child 1 of the same group that holds the walk target.
		Transform targetCamera = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(1).GetChild(1).transform;
		MainBuildingManager.manager.CameraManager.SetTarget(targetCamera);

		yield return new WaitForSeconds(0.5f);

		// Athlor UI
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = "Athlor";
		txtInteractDialogText.text = "";
		isBtnEnable = false;
		yield return new WaitForSeconds(0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		// Battle music starts as the warning line opens, and the wait loop after the line still
		// applies the stored volume on every frame.
		AudioScript.audio.PlayBattleBGM();
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0f, -1f);

		tempString = "Oh no, they are here! We under attack!";
		txtInteractDialogText.text = "";
		isBtnEnable = true;

		for (int str = 0; str < tempString.Length; str++)
		{
			txtInteractDialogText.text += tempString[str];
			if (tempString[str] == '.' || tempString[str] == '?' || tempString[str] == '!')
				yield return new WaitForSeconds(0.05f);
			else
				yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText)
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = tempString;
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
		// The dialog is closed the same way as before, by hiding it through its animator first and
		// deactivating the object 0.5 seconds later.
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);

		// The player agent stays disabled, and the camera goes back to the player through the
		// single-argument SetTarget.
		playerAgent.enabled = false;
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

		// tutorial UI part 1
		tutorialUIList[0].SetActive(true);
		tutorialUIList[1].SetActive(true);
		tutorialUIList[2].SetActive(true);
		tutorialUIList[3].SetActive(true);
		tutorialUIList[4].SetActive(true);
		yield return new WaitForEndOfFrame();

		// Mode and MenuStatus both switch to Play-Attack one frame after the panels are shown.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Attack");
		MainBuildingManager.manager.MenuStatus = "Play-Attack";

		analogJoystick.transform.localPosition = analogJoystick.GetComponent<UnityStandardAssets.CrossPlatformInput.Joystick>().M_StartPos;

		// Progress moves to part 2 of scene 18; unlike the previous part, no
		// StoryUIRepresentativeScene call follows.
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 18;
		tempPlayer.StoryPart = 2;

		yield return null;
	}
}
