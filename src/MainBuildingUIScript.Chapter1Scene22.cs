/*
 * Plays the two story beats of Chapter 1, Scene 22 as coroutines on the main building UI. Each
 * beat chains timed waits, dialog panel animations, NavMesh movement and typewriter text, then
 * writes the next chapter, scene and part onto the player's CharacterInfo. Every dialog line uses
 * the same handshake over shared fields: isSkipDialogText cuts the typing short, and the coroutine
 * then waits until isDoneDialogText is cleared outside its own loop. Part 1 ends by returning
 * control in "Play-Normal" mode. Part 2 ends with a fade and MoveToGreenland.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour {

	#region Storyline

	/// <summary>
	/// Shows the "next day" caption, fades in from black, types one line for Fernando, then shows
	/// the tutorial UI and records progress as part 2 of the same scene.
	/// </summary>
	IEnumerator IeStoryChapter1Scene22Part1(){
		// Waits one frame so the UI references and the player exist before anything is driven.
		yield return new WaitForEndOfFrame();
		UnityEngine.AI.NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent> ();
		txtPrologue.text = "The next day";
		txtPrologue.GetComponent<Animator> ().SetBool ("IsShow", true);
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform);
		yield return new WaitForSeconds (2f);
		txtPrologue.GetComponent<Animator> ().SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		// A Fade value of 0 on the black screen, followed by deactivating it half a second later,
		// hides the overlay before the dialog panel appears.
		storyBlackScreenAnim.SetInteger ("Fade", 0);
		yield return new WaitForSeconds (0.5f);
		storyBlackScreenAnim.gameObject.SetActive (false);
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = "Fernando";
		txtInteractDialogText.text = string.Empty;
		// isBtnEnable stays false for the half-second show animation and is switched on again
		// afterwards.
		isBtnEnable = false;
		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		// The agent is disabled before the forced animation, so NavMesh steering does not fight
		// the scripted pose.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveForward");
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);
		string textToDisplay = "I think I will drink at inn.";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		// Typewriter effect. Each character is followed by a 0.05s wait after '.', '?' or '!' and
		// 0.01s otherwise, plus one extra frame. For the 28 characters here, that is at least
		// 27×0.01 + 0.05 = 0.32s. The skip flag is checked only after each wait, and the loop then
		// jumps straight to the full text.
		for (int i=0; i < textToDisplay.Length; i++){ 
			txtInteractDialogText.text += textToDisplay[i];
			if ((textToDisplay [i] == '.') || (textToDisplay [i] == '?') || (textToDisplay [i] == '!')) {
				yield return new WaitForSeconds (0.05f);
			} else {
				yield return new WaitForSeconds (0.01f);
			}

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = textToDisplay;
				break;
			}

			yield return null;
		}
		// This loop never resets the flag itself, so it holds here until the flag is cleared
		// elsewhere. BGM volume is reapplied every frame while it waits.
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);
		// Indices 0 to 4 are set directly, so tutorialUIList must have at least five entries.
		tutorialUIList [0].SetActive (true);
		tutorialUIList [1].SetActive (true);
		tutorialUIList [2].SetActive (true);
		tutorialUIList [3].SetActive (true);
		tutorialUIList [4].SetActive (true);
		yield return new WaitForEndOfFrame ();
		// Recentres the joystick before normal play resumes.
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick> ().M_StartPos;
		ChangeMode ("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Play-Normal";

		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 22;
		// Progress is written only after control has been handed back, so the next entry point for
		// this scene is part 2.
		tempPlayer.StoryPart = 2;
		yield return null;
	}

	/// <summary>
	/// Walks the player to a marker, runs a short exchange while an NPC approaches from behind,
	/// plays a stun sound, fades out, records Scene 23 part 1 and moves to Greenland.
	/// </summary>
	IEnumerator IeStoryChapter1Scene22Part2(){
		yield return new WaitForEndOfFrame ();
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		// MenuStatus is set to "Pause" right after the UI switches to "Play-Normal", which keeps
		// the menu state paused during the scripted walk.
		MainBuildingManager.manager.MenuStatus = "Pause";
		MainBuildingManager.manager.Player.CharacterInfo.IsLarryAlive = 1;
		yield return new WaitForEndOfFrame ();
		// Hides every tutorial entry, whatever the list length, unlike part 1, which uses fixed
		// indices.
		for (int a = 0; a < tutorialUIList.Length; a++) {
			tutorialUIList [a].SetActive (false);
		}
		UnityEngine.AI.NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent> ();
		// The NPC agent is found at child 0 of child 0 of the first Chapter 1 story object. The
		// player's destination is child 0 of child 1 of the same object.
		UnityEngine.AI.NavMeshAgent dorzanAgent = MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.AI.NavMeshAgent> ();
		playerAgent.enabled = true;
		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (1).GetChild (0).position;
		playerAgent.destination = tempDes;
		// The short wait lets the agent compute its path before remainingDistance is polled. Until
		// then, that value can still be stale.
		yield return new WaitForSeconds (0.1f);
		// Arrival is accepted once the agent is within 0.1 units. It is polled on the physics
		// step.
		while (playerAgent.remainingDistance > 0.1f) {
			yield return new WaitForFixedUpdate ();
		}
		yield return new WaitForSeconds (0.1f);
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = false;
		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveBackward");
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);
		string textToDisplay = "I think I need a drink.";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		for (int i=0; i < textToDisplay.Length; i++){ 
			txtInteractDialogText.text += textToDisplay[i];
			if ((textToDisplay [i] == '.') || (textToDisplay [i] == '?') || (textToDisplay [i] == '!')) {
				yield return new WaitForSeconds (0.05f);
			} else {
				yield return new WaitForSeconds (0.01f);
			}

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = textToDisplay;
				break;
			}

			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);
		dorzanAgent.enabled = true;
		dorzanAgent.speed = 3;
		// The NPC target is the player's position shifted 0.75 units down the world z axis. A
		// player at z = 5 gives z = 4.25.
		tempDes = playerAgent.transform.position;
		tempDes.z -= 0.75f;
		dorzanAgent.destination = tempDes;
		// The camera follows the NPC during the approach, then switches back to the player with an
		// offset of 0, -1 for the next line.
		MainBuildingManager.manager.CameraManager.SetTarget (dorzanAgent.transform);
		yield return new WaitForSeconds (0.1f);
		while (dorzanAgent.remainingDistance > 0.1f) {
			yield return new WaitForFixedUpdate ();
		}
		yield return new WaitForSeconds (0.1f);
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = false;
		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveBackward");
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);
		textToDisplay = "Huh?!";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		for (int i=0; i < textToDisplay.Length; i++){ 
			txtInteractDialogText.text += textToDisplay[i];
			if ((textToDisplay [i] == '.') || (textToDisplay [i] == '?') || (textToDisplay [i] == '!')) {
				yield return new WaitForSeconds (0.05f);
			} else {
				yield return new WaitForSeconds (0.01f);
			}

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = textToDisplay;
				break;
			}

			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		// The next two lines follow without hiding the panel, so the dialog stays open. Both
		// agents are disabled so the animations override movement.
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveBackward");
		dorzanAgent.enabled = false;
		dorzanAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveBackward");
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);
		// The name is cleared so the sound-effect text shows with no speaker, and the stun sound
		// starts as it begins typing.
		txtInteractDialogName.text = string.Empty;
		textToDisplay = "Plak..";
		AudioScript.audio.PlayStun ();
		txtInteractDialogText.text = string.Empty;
		for (int i=0; i < textToDisplay.Length; i++){ 
			txtInteractDialogText.text += textToDisplay[i];
			if ((textToDisplay [i] == '.') || (textToDisplay [i] == '?') || (textToDisplay [i] == '!')) {
				yield return new WaitForSeconds (0.05f);
			} else {
				yield return new WaitForSeconds (0.01f);
			}

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = textToDisplay;
				break;
			}

			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveBackward");
		dorzanAgent.enabled = false;
		dorzanAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveBackward");
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		textToDisplay = "Arggh...";
		txtInteractDialogText.text = string.Empty;
		// Unlike the first lines of this part, the last two lines do not reset isBtnEnable to
		// false, so input is not held off before they type.
		for (int i=0; i < textToDisplay.Length; i++){ 
			txtInteractDialogText.text += textToDisplay[i];
			if ((textToDisplay [i] == '.') || (textToDisplay [i] == '?') || (textToDisplay [i] == '!')) {
				yield return new WaitForSeconds (0.05f);
			} else {
				yield return new WaitForSeconds (0.01f);
			}

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = textToDisplay;
				break;
			}

			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);
		storyBlackScreenAnim.gameObject.SetActive (true);
		// Fade is set to -1 and then, 0.1s later, to 2 to restart the black-screen transition. The
		// white screen follows half a second after that.
		storyBlackScreenAnim.SetInteger ("Fade", -1);
		yield return new WaitForSeconds (0.1f);
		storyBlackScreenAnim.SetInteger ("Fade", 2);
		yield return new WaitForSeconds (0.5f);
		whiteScreenAnim.SetInteger ("Fade", 2);
		yield return new WaitForSeconds (0.5f);
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick> ().M_StartPos;
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		// Scene 23 part 1 is written before MoveToGreenland, so the saved progress points to the
		// next scene when the move happens.
		tempPlayer.Scene = 23;
		tempPlayer.StoryPart = 1;
		MainBuildingManager.manager.MoveToGreenland ();
		yield return null;
	}

	#endregion
}
