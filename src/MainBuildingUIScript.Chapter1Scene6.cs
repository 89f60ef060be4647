/*
 * Plays the chapter 1, scene 6 cutscene as coroutines on the shared MainBuildingUIScript partial
 * class. IeStoryChapter1Scene6Part1 pauses the menu and walks a story NPC first to a waypoint and
 * then to the player. It then runs a fixed series of dialog lines, each typed one character at a
 * time, and grants wood and stone. Next it starts IeNPCCHide to send the NPC away, restores
 * "Play-Normal" mode and writes chapter 1, scene 6, part 2 into the player's progress.
 * IeStoryChapter1Scene6Part2 jumps straight to that end state with no dialog, movement or rewards.
 * Both depend on the flags isSkipDialogText, isDoneDialogText and isBtnEnable, which must be
 * changed from outside these coroutines for a line to be skipped or finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public partial class MainBuildingUIScript : MonoBehaviour {

	/// <summary>
	/// Full cutscene path. Every dialog line repeats the same three steps: set the speaker name and
	/// camera target, type the line, then block until isDoneDialogText is cleared.
	/// </summary>
	IEnumerator IeStoryChapter1Scene6Part1()
	{
		// Waits for the end of the current frame before touching any scene objects.
		yield return new WaitForEndOfFrame ();

		// Holds the manager in "Pause" for the whole cutscene; it is switched back to
		// "Play-Normal" only near the end of this method.
		MainBuildingManager.manager.MenuStatus = "Pause";
		// The agents are found by fixed child-index paths under StoryObjectChapter1, so reordering
		// those scene hierarchies changes which object is found or makes GetChild throw.
		UnityEngine.AI.NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.AI.NavMeshAgent> ();
		// The second story NPC (shown as "Man") lives under StoryObjectChapter1[1] rather than
		// [0].
		UnityEngine.AI.NavMeshAgent NPCCAgent = MainBuildingManager.manager.StoryObjectChapter1 [1].transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.AI.NavMeshAgent> ();
		UnityEngine.AI.NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<UnityEngine.AI.NavMeshAgent> ();

		// Only local x and y are overwritten (3.26, 0.28); z keeps whatever value the NPC already
		// had.
		Vector3 tempPos = NPCCAgent.transform.localPosition;
		tempPos.x = 3.26f;
		tempPos.y = 0.28f;
		NPCCAgent.transform.localPosition = tempPos;
		// Camera follows the NPC without the extra arguments while it walks; the dialog shots
		// below pass 0f, -1f.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform);
		NPCCAgent.speed = 2f;
		// The agent is enabled only after the teleport, so pathing starts from the new position.
		NPCCAgent.enabled = true;

		// Walk to the spot
		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1 [1].transform.GetChild (1).GetChild (0).position;
		// Waypoint child 1/child 0 of StoryObjectChapter1[1] is the arrival spot; IeNPCCHide uses
		// child 1/child 1 as the exit spot.
		NPCCAgent.destination = tempDes;
		// Gives the agent a moment to compute its path, so the loop below does not read a
		// remainingDistance left over from before the new destination.
		yield return new WaitForSeconds (0.1f);
		// Polls once per physics step until the NPC is within 0.1 units of the destination.
		while (NPCCAgent.remainingDistance > 0.1f) {
			yield return new WaitForFixedUpdate ();
		}
		yield return new WaitForSeconds (0.1f);

		// The music changes the moment the NPC arrives, before the dialog box opens.
		AudioScript.audio.PlayBattleBGM ();

		// Opens the dialog box through the animator's "IsShow" bool, with an empty text field so
		// the first line types into a blank box.
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = "Man";
		txtInteractDialogText.text = string.Empty;
		// Buttons stay disabled for the 0.5 s opening animation and are re-enabled right after it.
		isBtnEnable = false;

		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		// Each agent is disabled before its facing animation is set, so no agent keeps moving
		// during the dialog.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveRight");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// Dialog shots always target the current speaker with the extra 0f, -1f arguments.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform, 0f, -1f);

		// Show Dialog to tell another NPC
		string text = "Help, there area monster heading to this town!";

		// Clears the text again because the typing loop appends to whatever is already in the
		// field.
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		// Typewriter effect: one character per pass, 0.05 s after '.', '?' or '!' and 0.01 s after
		// anything else, plus one extra frame. For example, "Yes sir." waits 7 × 0.01 + 0.05 =
		// 0.12 s plus eight frames.
		for (int i = 0; i < text.Length; i++) 
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
			}

			// The skip flag is checked only after each wait. It is reset here, so one press skips
			// only the current line, and the full text is written at once.
			if (isSkipDialogText) 
			{
				isSkipDialogText = false;
				txtInteractDialogText.text = text;
				break;
			}

			yield return null;
		}

		// Marks the line as fully shown and then spins until isDoneDialogText is set back to
		// false; nothing in these coroutines clears it.
		isDoneDialogText = true;
		while (isDoneDialogText) 
		{
			// Reapplies the stored BGM volume every frame while waiting, so a volume change made
			// during a dialog pause takes effect straight away.
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		// Plays the close animation for 0.5 s before deactivating the box; deactivating first
		// would cut the animation off.
		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);

		// Back to the plain follow camera for the NPC's second walk.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform);

		NPCCAgent.enabled = true;
		// The target is the player's position moved 0.75 units down on z, so the NPC stops next to
		// the player rather than on the same spot.
		tempDes = playerAgent.transform.position;
		tempDes.z -= 0.75f;
		NPCCAgent.destination = tempDes;
		// Same path-settling wait and arrival loop as the first walk.
		yield return new WaitForSeconds (0.1f);
		while (NPCCAgent.remainingDistance > 0.1f) 
		{
			yield return new WaitForFixedUpdate ();
		}
		yield return new WaitForSeconds (0.1f);

		// The dialog box reopens with the same open sequence as the first line.
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = "Man";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = false;

		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveForward");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform, 0f, -1f);

		// Show Dialog to tell another NPC
		text = "Help Abraham, monster is coming to town!";

		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		// After each line the agents are disabled and their animations set again, even when
		// nothing changes, before the camera moves to the next speaker.
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// Abraham speaks next, so he becomes the camera target.
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		text = "Calm yourself, we need to inform everyone.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		// The player's stored name is inserted into the line. Any '.', '?' or '!' in the name also
		// gets the longer 0.05 s pause.
		text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName + " you had encounter with this monster before, perhaps you can help.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// The camera turns to the player for the player's own reply.
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);

		// From Player
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		text = "Sure, I will help. Just tell me what to do.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// Abraham speaks the next three lines in a row, and each line repeats the full reset
		// block.
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		text = "You need to build several tower outside with help from this man.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		text = "Looks, I know this is sudden but theres no time left.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		text = "Here some resource to build a tower.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		// Prepares the box for the reward line. No agent or animation reset happens before this
		// line, unlike the others.
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		txtInteractDialogText.text = string.Empty;

		// MenuStatus is already "Pause" at this point; setting it again leaves it unchanged.
		MainBuildingManager.manager.MenuStatus = "Pause";
		isBtnEnable = false;
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform, 0f, -1f);

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";

		// tutorialUIList[4] is shown only while the reward line is on screen and hidden again once
		// it is finished.
		tutorialUIList [4].SetActive (true);
		// Resources are added before the line is typed, so they are granted even if the line is
		// skipped. Each run of this coroutine adds another 10 wood and 30 stone.
		MainBuildingManager.manager.Player.CharacterInfo.Wood += 10;
		MainBuildingManager.manager.Player.CharacterInfo.Stone += 30;
		// The literal quote marks are part of the typed text. The '.' just before the closing
		// quote gets the 0.05 s pause.
		text = "\"You got 10 Woods and 30 Stone.\"";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}
		// Hides the reward tutorial element, which is reactivated along with indices 0–3 at the
		// end of the cutscene.
		tutorialUIList [4].SetActive (false);

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// The NPC speaks again, so the camera returns to it.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform, 0f, -1f);

		// From NPC
		txtInteractDialogName.text = "Man";
		text = "Excuse me sir, I will inform everyone about this.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// Abraham gives the NPC its final reply.
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		txtInteractDialogName.text = "Abraham";
		text = "Ok, you dismissed.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		NPCCAgent.enabled = false;
		NPCCAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveLeft");
		// Last exchange with the NPC before it leaves.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform, 0f, -1f);

		// From NPC
		txtInteractDialogName.text = "Man";
		text = "Yes sir.";

		txtInteractDialogText.text = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		// Closes the dialog so the NPC's exit can be seen without the box covering it.
		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);

		// The plain follow camera tracks the NPC as it walks away.
		MainBuildingManager.manager.CameraManager.SetTarget (NPCCAgent.transform);

		// Only the player and Abraham are frozen and turned here; the NPC's agent is enabled again
		// inside IeNPCCHide.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveRight");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");

		// Runs the NPC's exit as a separate coroutine. This method waits only a fixed 1 s, so the
		// NPC may still be walking when the next dialog opens.
		StartCoroutine (IeNPCCHide (NPCCAgent));
		yield return new WaitForSeconds (1f);

		// Reopens the dialog for Abraham's closing line, using the same open sequence and button
		// lock as before.
		dialogUIObj.SetActive (true);
		dialogUIAnim.SetBool ("IsShow", true);
		txtInteractDialogName.text = "Abraham";
		txtInteractDialogText.text = string.Empty;
		isBtnEnable = false;

		yield return new WaitForSeconds (0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		// The NPC agent is left alone here because IeNPCCHide is moving it or has already
		// deactivated it.
		playerAgent.enabled = false;
		playerAgent.GetComponent<PlayerScript> ().CharacterAnimation ("MoveLeft");
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget (abrahamAgent.transform, 0f, -1f);

		// From Abraham
		text = "We counting on you.";

		txtInteractDialogText.text = string.Empty;
		isBtnEnable = true;
		for (int i = 0; i < text.Length; i++)
		{
			txtInteractDialogText.text += text [i];

			if (text [i] == '.' || text [i] == '?' || text [i] == '!') 
			{
				yield return new WaitForSeconds (0.05f);
			} 
			else 
			{
				yield return new WaitForSeconds (0.01f);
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
			AudioScript.audio.SetBGMVolume (DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame ();
		}

		dialogUIAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);
		dialogUIObj.SetActive (false);

		// Turns on tutorialUIList entries 0 through 4, so the list must hold at least five
		// elements.
		tutorialUIList [0].SetActive (true);
		tutorialUIList [1].SetActive (true);
		tutorialUIList [2].SetActive (true);
		tutorialUIList [3].SetActive (true);
		tutorialUIList [4].SetActive (true);

		// Waits one frame after the UI changes before repositioning the joystick.
		yield return new WaitForEndOfFrame ();
		// Puts the joystick back at its stored M_StartPos, so play does not resume with an offset
		// left from before the cutscene.
		this.analogJoystick.transform.localPosition = this.analogJoystick.GetComponent<Joystick> ().M_StartPos;

		// Switches the UI mode first and then sets the manager's status to match, handing control
		// back to the player.
		ChangeMode ("Play-Normal");

		MainBuildingManager.manager.MenuStatus = "Play-Normal";
		MainBuildingManager.manager.CameraManager.SetTarget (playerAgent.transform);

		// Changing Story
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 6;
		tempPlayer.StoryPart = 2;

		// Activates child 2/child 0 of StoryObjectChapter1[0], which Part2 also does, so both
		// paths end with that object on.
		MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
		// Tutorial 15 is shown only at the end of the full cutscene path; Part2 does not show it.
		ShowTutorial (15);

		yield return null;
	}

	/// <summary>
	/// Short path to the same end state as Part1. It does not touch the NPC, MenuStatus, tutorial
	/// UI, music or resources.
	/// </summary>
	IEnumerator IeStoryChapter1Scene6Part2()
	{
		// Waits for the end of the frame before placing Abraham.
		yield return new WaitForEndOfFrame ();

		UnityEngine.AI.NavMeshAgent abrahamAgent = MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.AI.NavMeshAgent> ();

		// Places Abraham at local x 0.65, y 0.1, keeping z, which is a different spot from where
		// Part1 leaves him.
		Vector3 tempPos = abrahamAgent.transform.localPosition;
		tempPos.x = 0.65f;
		tempPos.y = 0.1f;
		abrahamAgent.transform.localPosition = tempPos;
		// The agent is disabled so Abraham stays where he was placed, facing right.
		abrahamAgent.enabled = false;
		abrahamAgent.GetComponent<StoryNPCScript> ().NPCAnimation ("MoveRight");

		MainBuildingManager.manager.StoryObjectChapter1 [0].transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
		// Resets the joystick here without the extra end-of-frame wait that Part1 uses.
		this.analogJoystick.transform.localPosition = this.analogJoystick.GetComponent<Joystick> ().M_StartPos;

		// Changing Story
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 6;
		tempPlayer.StoryPart = 2;

		yield return null;
	}

	/// <summary>
	/// Walks the given NPC to its exit waypoint and then deactivates its GameObject. It runs
	/// alongside Part1 rather than being awaited by it.
	/// </summary>
	IEnumerator IeNPCCHide(UnityEngine.AI.NavMeshAgent NPCCAgent)
	{
		// The caller leaves this agent disabled, so it is re-enabled here before a destination is
		// set.
		NPCCAgent.enabled = true;
		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1 [1].transform.GetChild (1).GetChild (1).position;
		NPCCAgent.destination = tempDes;
		// Same short wait as the other walks, so remainingDistance reflects the new path before it
		// is polled.
		yield return new WaitForSeconds (0.1f);
		while (NPCCAgent.remainingDistance > 0.1f) 
		{
			yield return new WaitForFixedUpdate ();
		}
		yield return new WaitForSeconds (0.1f);

		// Deactivates the NPC's GameObject only after it arrives within 0.1 units of the exit
		// waypoint.
		NPCCAgent.gameObject.SetActive (false);
	}
}
