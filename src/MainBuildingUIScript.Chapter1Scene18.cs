/*
 * Plays a scripted story scene as a Unity coroutine. It plays victory music and walks the player
 * to a marked spot. It then runs an exchange with the NPC "Athlor", who vanishes in smoke,
 * followed by a closing line from the player. Each spoken line is typed out character by character
 * and then waits for the shared `isDoneDialogText` flag to be cleared elsewhere;
 * `isSkipDialogText` cuts the typing short. At the end it restores the tutorial UI and normal
 * play, advances the player's story progress and swaps the active story objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour {
	#region CH 1
	/// <summary>
	/// The whole scene runs inside this one iterator, so every pause is a yield. It must be started
	/// as a coroutine, and it depends on `StoryObjectChapter1[10]` having the child layout indexed
	/// below.
	/// </summary>
	IEnumerator IeStoryChapter1Scene18Part3() {		
		yield return new WaitForEndOfFrame();
		AudioScript.audio.PlayVictoryBGM();
		// Lets three seconds of victory music play before switching to the ambient building track.
		yield return new WaitForSeconds(3);

		AudioScript.audio.PlayMainBuilding1(MainBuildingManager.manager.AmbientSound);
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		// The menu status stays "Pause" for the whole cutscene and is set back to "Play-Normal"
		// only at the end.
		MainBuildingManager.manager.MenuStatus = "Pause";
		yield return new WaitForEndOfFrame();

		// Hides every tutorial element. Only indices 0 to 4 are shown again later, so the list
		// needs at least five entries.
		for (int i = 0; i < tutorialUIList.Length; i++) {
			tutorialUIList[i].SetActive(false);
		}
		
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// The NPC agent is found by position in the hierarchy (child 0 of child 0), so reordering
		// children under story object 10 breaks this lookup.
		NavMeshAgent athlorAgent = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
	
		playerAgent.enabled = true;
		// The walk target is child 0 of child 1 of the same story object.
		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(1).GetChild(0).transform.position;
		playerAgent.destination = tempDes;
		// Waits briefly before polling, so the distance check reads the path toward the new
		// destination rather than an older value.
		yield return new WaitForSeconds(0.1f);
		// Polls each physics step until the player is within 0.1 units of the target.
		while (playerAgent.remainingDistance > 0.1f) {
			yield return new WaitForFixedUpdate();
		}

		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = "Athlor";
		txtInteractDialogText.text = string.Empty;
		// Blocks the interact button while the dialog box animates in over the next 0.5 seconds.
		isBtnEnable = false;
		yield return new WaitForSeconds(0.5f);

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		// Both agents are disabled and given facing animations before each line, so neither moves
		// during the talk. This same setup is repeated before every later line.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		// The camera follows whoever speaks: Athlor's lines target his transform and the player's
		// lines target the player.
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0, -1);
		string tempChat = "Where were we, Oh yeah in the middle of introduction.";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		// Typewriter effect: each pass appends one character and then waits. After '.', '?' or '!'
		// it waits 0.05 s, otherwise 0.01 s, plus one extra frame. For example, "Before?" takes 6
		// × 0.01 + 0.05 = 0.11 s plus at least seven frames.
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			// The skip flag is checked after each character's wait. It shows the full line and
			// clears the flag, so that one skip does not also cut short the next line.
			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		// Marks the line as finished and then waits for other code to clear the flag. Meanwhile
		// the BGM volume is reapplied every frame, so changes to the stored setting take effect
		// during the dialog.
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// Same per-line setup as above, repeated so each line starts from a known state.
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0, -1);
		txtInteractDialogName.text = "Athlor";
		tempChat = "I know who you are, we have met before.";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
		// Player lines show the name stored in the player's character info.
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempChat = "Before?";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0, -1);
		txtInteractDialogName.text = "Athlor";
		// Same typing loop as the first line, with a longer sentence and therefore more pauses at
		// punctuation.
		tempChat = "Yes, we have fought before. I'm sure by now you knowed you were a Rhazien Shade.";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempChat = "Yes, Dorzan told me that.";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0, -1);
		txtInteractDialogName.text = "Athlor";
		// Each '.' in this line adds the longer 0.05 s pause, so the three sentences read with
		// breaks between them.
		tempChat = "But do not worry. You not as bad as you think, later some incident you abandoned Rhazien Shade and fought against them.";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		tempChat = "So now I were part of White Mist too?";
		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform, 0, -1);
		txtInteractDialogName.text = "Athlor";
		// Here `tempChat` is empty and the sentence is written straight to the text field. The
		// typing loop runs zero times and the whole line appears at once.
		tempChat = string.Empty;
		txtInteractDialogText.text = "Nope, well is nice to meet you but I got some duty to do, farewell then.";
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		// Even with no typing, the coroutine still waits here for the flag to be cleared before
		// hiding the dialog.
		isDoneDialogText = true;
		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// Plays the hide animation for 0.5 s before deactivating the dialog object, so the
		// animation can finish.
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);

		// Uses the overload without extra arguments, unlike the dialog shots.
		MainBuildingManager.manager.CameraManager.SetTarget(athlorAgent.transform);
		// The smoke effect is child 0 of child 3 of story object 10. It plays for 0.2 s before
		// Athlor is deactivated, so he disappears behind it.
		ParticleSystem tempSmoke = MainBuildingManager.manager.StoryObjectChapter1[10].transform.GetChild(3).GetChild(0).GetComponent<ParticleSystem>();
		tempSmoke.Play();
		yield return new WaitForSeconds(0.2f);
		athlorAgent.gameObject.SetActive(false);

		// Reopens the dialog box for the player's closing line, with the button blocked during the
		// 0.5 s show animation.
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = false;
		yield return new WaitForSeconds(0.5f);

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		// `athlorAgent` still refers to the now inactive NPC object; the per-line setup is applied
		// to it unchanged.
		athlorAgent.enabled = false;
		athlorAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
		tempChat = "Now I need to clear my name. First I need help other people in need.";
		txtInteractDialogText.text = string.Empty;
		// Re-enables the button before typing starts, so this line can be advanced or skipped.
		isBtnEnable = true;
		for (int i = 0; i < tempChat.Length; i++) {
			txtInteractDialogText.text += tempChat[i];
			if (tempChat[i] == '.' || tempChat[i] == '?' || tempChat[i] == '!')
				yield return new WaitForSeconds(0.05f);
			else yield return new WaitForSeconds(0.01f);

			if (isSkipDialogText) {
				isSkipDialogText = false;
				txtInteractDialogText.text = tempChat;
				break;
			}
			yield return null;
		}
		// Last wait for a finished line before the cutscene ends.
		isDoneDialogText = true;

		while (isDoneDialogText) {
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// Hides the dialog the same way as before, then returns the camera to the player.
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);
		playerAgent.enabled = false;
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

		// Shows exactly the first five tutorial elements hidden at the start. Any element past
		// index 4 stays hidden.
		tutorialUIList[0].SetActive(true);
		tutorialUIList[1].SetActive(true);
		tutorialUIList[2].SetActive(true);
		tutorialUIList[3].SetActive(true);
		tutorialUIList[4].SetActive(true);
		yield return new WaitForEndOfFrame();

		// Returns both the UI mode and the menu status to normal play, ending the pause set at the
		// start.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Play-Normal";		
		// Moves the joystick back to its recorded start position.
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

		// Advances the player's story progress to chapter 1, scene 19, part 1.
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 19;
		tempPlayer.StoryPart = 1;
		// Deactivates this scene's story object and activates the next one, index 11.
		MainBuildingManager.manager.StoryObjectChapter1[10].SetActive(false);
		MainBuildingManager.manager.StoryObjectChapter1[11].SetActive(true);

		// A final frame yield before the coroutine ends.
		yield return null;
	}
	#endregion
}
