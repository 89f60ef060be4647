using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
	/// <summary>
	/// Plays the first part of chapter 1, scene 20. It walks the player to the courier and runs
	/// four typed dialog lines. The courier then leaves on its own, control returns to the player,
	/// progress moves to part 2, and story object 13 is switched on.
	/// </summary>
	IEnumerator IeStoryChapter1Scene20Part1()
	{
		// Delay beberapa saat
		yield return new WaitForEndOfFrame();
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Pause";
		yield return new WaitForEndOfFrame();

		// Hilangkan tutorial yang ada di UI
		for (int i = 0; i < tutorialUIList.Length; i++)
		{
			tutorialUIList[i].SetActive(false);
		}

		// Mengambil NavMeshAgent dari Player dan NPC yang mengatur pergerakan mereka
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// The lookups rely on the layout under StoryObjectChapter1[12]. Child 0/0 holds the
		// courier's NavMeshAgent, and children 1/0 and 1/1 are the two walk targets.
		NavMeshAgent courirAgent = MainBuildingManager.manager.StoryObjectChapter1[12].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

		// Posisikan Player ke tempat yang diinginkan dan posisi
		// kamera ikut berubah menyesuaikan dengan Player.
		playerAgent.enabled = false;
		{
			// The agent is disabled first because an enabled NavMeshAgent keeps driving the
			// transform and would undo this teleport. Only local x and y are replaced, so local z
			// stays as it was.
			Vector3 tempPos = playerAgent.transform.localPosition;
			tempPos.x = -11.189f;
			tempPos.y = -3.613f;
			playerAgent.transform.localPosition = tempPos;

			// The camera takes the player's world x and z but keeps its own y, so its height does
			// not change.
			tempPos = MainBuildingManager.manager.CameraManager.transform.position;
			tempPos.x = MainBuildingManager.manager.Player.transform.position.x;
			tempPos.z = MainBuildingManager.manager.Player.transform.position.z;
			MainBuildingManager.manager.CameraManager.transform.position = tempPos;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.1f);
		}

		// The agent is re-enabled only after the teleport, so pathing starts from the new spot.
		playerAgent.enabled = true;
		{
			// Ambil posisi tujuan Player berada disamping Courir
			Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(0).position;
			// The 0.1 s wait after setting a destination lets the path be computed. Checked at
			// once, remainingDistance can still read 0 and end the wait loop straight away.
			playerAgent.destination = tempDes;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.1f);
			// Tunggu sampai sisa jarak dari Player ke tujuan tidak mendekati 0 (Player sudah sampai ke tujuannye)
			while (playerAgent.remainingDistance > 0.1f)
			{
				// Leaves the loop only once remainingDistance is 0.1 or less. The check runs once
				// per physics step.
				yield return new WaitForFixedUpdate();
			}
			// Delay beberapa saat
			yield return new WaitForSeconds(0.1f);

			// Tampilkan dialog interaksi NPC Courir
			dialogUIObj.SetActive(true);
			dialogUIAnim.SetBool("IsShow", true);
			txtInteractDialogName.text = "Courir";
			txtInteractDialogText.text = "";
			// The button stays off for the 0.5 s show animation, so a press cannot skip or advance
			// a box that is not yet on screen.
			isBtnEnable = false;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.5f);
			isBtnEnable = true;
			buttonScript.InteractButtonKind = "Story";
			// Both agents are disabled while talking so neither drifts, and the facing animations
			// are not overridden by movement.
			playerAgent.enabled = false;
			// Ubah animasi Player berbicara dengan Courir
			playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
			courirAgent.enabled = false;
			// Ubah animasi Courir berbicara dengan Player
			courirAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
			MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

			// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
			{
				// The player's name is spliced in, with the closing quote after the period. A name
				// holding '.', '?' or '!' gets the longer pause at that letter.
				string text = "An invitation for '" + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ".'";
				txtInteractDialogText.text = "";
				isBtnEnable = true;
				// Each letter waits 0.05 s if it is '.', '?' or '!', and 0.01 s otherwise, plus
				// one extra frame. For "Help help!" that is 9 × 0.01 + 0.05 = 0.14 s, plus at
				// least 10 frames.
				for (int i = 0; i < text.Length; i++)
				{
					txtInteractDialogText.text += text[i];
					if (text[i] == '.' || text[i] == '?' || text[i] == '!')
					{
						yield return new WaitForSeconds(0.05f);
					}
					else
					{
						yield return new WaitForSeconds(0.01f);
					}

					// The skip flag is cleared as it is used, so it cannot carry over and
					// instantly finish the next line. The full text is written at once.
					if (isSkipDialogText)
					{
						isSkipDialogText = false;
						txtInteractDialogText.text = text;
						break;
					}
					yield return null;
				}
			}
			// The line is marked done, and the loop below waits until this flag is cleared
			// elsewhere. The BGM volume is reapplied every frame while waiting.
			isDoneDialogText = true;
			// Cek dialog sudah selesai dibaca oleh Player
			while (isDoneDialogText)
			{
				AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
				yield return new WaitForEndOfFrame();
			}

			// Matikan dialog interaksi setelah selesai dialog
			dialogUIAnim.SetBool("IsShow", false);
			yield return new WaitForSeconds(0.5f);
			dialogUIObj.SetActive(false);

			// The camera follows the courier while it walks up to the player.
			MainBuildingManager.manager.CameraManager.SetTarget(courirAgent.transform);
			courirAgent.enabled = true;
			courirAgent.speed = 2f;
			// The courier stops 0.75 units to the right of the player. This matches the player
			// facing right and the courier facing left.
			tempDes = playerAgent.transform.position;
			tempDes.x += 0.75f;
			courirAgent.destination = tempDes;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.1f);

			// Tunggu sampai sisa jarak dari Courir ke tujuan tidak mendekati 0 (Courir sudah sampai ke tujuannye)
			while (courirAgent.remainingDistance > 0.1f)
			{
				yield return new WaitForFixedUpdate();
			}

			// Delay beberapa saat
			yield return new WaitForSeconds(0.1f);

			// Tampilkan dialog interaksi NPC Courir
			dialogUIObj.SetActive(true);
			dialogUIAnim.SetBool("IsShow", true);
			txtInteractDialogName.text = "Courir";
			txtInteractDialogText.text = "";
			isBtnEnable = false;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.5f);
			isBtnEnable = true;
			buttonScript.InteractButtonKind = "Story";
			playerAgent.enabled = false;
			// Ubah animasi Player berbicara dengan Courir
			playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
			courirAgent.enabled = false;
			// Ubah animasi Courir berbicara dengan Player
			courirAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
			MainBuildingManager.manager.CameraManager.SetTarget(courirAgent.transform, 0, -1);

			// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
			{
				string text = "You have been invited by the Mayor. He's waiting for you at the market.";
				txtInteractDialogText.text = "";
				isBtnEnable = true;
				for (int i = 0; i < text.Length; i++)
				{
					txtInteractDialogText.text += text[i];
					if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
						txtInteractDialogText.text = text;
						break;
					}
					yield return null;
				}
			}
			isDoneDialogText = true;
			// Cek dialog sudah selesai dibaca oleh Player
			while (isDoneDialogText)
			{
				AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
				yield return new WaitForEndOfFrame();
			}

			// The dialog box stays open between back-to-back lines. Only the speaker name and the
			// text are swapped.
			isBtnEnable = true;
			buttonScript.InteractButtonKind = "Story";
			playerAgent.enabled = false;
			// Ubah animasi Player berbicara dengan Courir
			playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
			courirAgent.enabled = false;
			// Ubah animasi Courir berbicara dengan Player
			courirAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
			MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

			txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
			// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
			{
				string text = "Ok, I accept his invitation.";
				txtInteractDialogText.text = "";
				// There is no isBtnEnable reset here. It is still true from the setup before the
				// previous line.
				for (int i = 0; i < text.Length; i++)
				{
					txtInteractDialogText.text += text[i];
					if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
						txtInteractDialogText.text = text;
						break;
					}
					yield return null;
				}
			}
			isDoneDialogText = true;
			// Cek dialog sudah selesai dibaca oleh Player
			while (isDoneDialogText)
			{
				AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
				yield return new WaitForEndOfFrame();
			}

			isBtnEnable = true;
			buttonScript.InteractButtonKind = "Story";
			playerAgent.enabled = false;
			// Ubah animasi Player berbicara dengan Courir
			playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
			courirAgent.enabled = false;
			// Ubah animasi Courir berbicara dengan Player
			courirAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
			MainBuildingManager.manager.CameraManager.SetTarget(courirAgent.transform, 0, -1);

			txtInteractDialogName.text = "Courir";
			// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
			{
				string text = "Alright, the Mayor is waiting for you.";
				txtInteractDialogText.text = "";
				for (int i = 0; i < text.Length; i++)
				{
					txtInteractDialogText.text += text[i];
					if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
						txtInteractDialogText.text = text;
						break;
					}
					yield return null;
				}
			}
			isDoneDialogText = true;
			// Cek dialog sudah selesai dibaca oleh Player
			while (isDoneDialogText)
			{
				AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
				yield return new WaitForEndOfFrame();
			}

			// Matikan dialog interaksi setelah selesai dialog
			dialogUIAnim.SetBool("IsShow", false);
			yield return new WaitForSeconds(0.5f);
			dialogUIObj.SetActive(false);
			MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

			// The walk-away runs as its own coroutine. This scene does not wait for it and carries
			// on after 1 s.
			StartCoroutine(IeCourirWalkAway());

			yield return new WaitForSeconds(1f);
			// Tampilkan dialog interaksi Player
			dialogUIObj.SetActive(true);
			dialogUIAnim.SetBool("IsShow", true);
			txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
			txtInteractDialogText.text = "";
			isBtnEnable = false;
			// Delay beberapa saat
			yield return new WaitForSeconds(0.5f);
			isBtnEnable = true;

			buttonScript.InteractButtonKind = "Story";
			playerAgent.enabled = false;
			// Ubah animasi Player berbicara dengan Courir
			playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");

			MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

			// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
			{
				string text = "I need to meet the Mayor.";
				txtInteractDialogText.text = "";
				isBtnEnable = true;
				for (int i = 0; i < text.Length; i++)
				{
					txtInteractDialogText.text += text[i];
					if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
						txtInteractDialogText.text = text;
						break;
					}
					yield return null;
				}
			}
			isDoneDialogText = true;
			// Cek dialog sudah selesai dibaca oleh Player
			while (isDoneDialogText)
			{
				AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
				yield return new WaitForEndOfFrame();
			}

			// Matikan dialog interaksi setelah selesai dialog
			dialogUIAnim.SetBool("IsShow", false);
			yield return new WaitForSeconds(0.5f);
			dialogUIObj.SetActive(false);
			// The player agent is left disabled when normal play resumes.
			playerAgent.enabled = false;
			MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
			// Tutorial slots 0 to 4 are switched back on, so tutorialUIList needs at least five
			// entries.
			tutorialUIList[0].SetActive(true);
			tutorialUIList[1].SetActive(true);
			tutorialUIList[2].SetActive(true);
			tutorialUIList[3].SetActive(true);
			tutorialUIList[4].SetActive(true);
			// Delay beberapa saat
			yield return new WaitForEndOfFrame();
			MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
			MainBuildingManager.manager.MenuStatus = "Play-Normal";
			// The joystick knob is put back to its start position, so no leftover offset is read
			// as input.
			analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

			// Simpan progress Player dan aktifkan NPC Fernando
			CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
			// Progress is set to chapter 1, scene 20, part 2, which is the state before the mayor
			// meeting.
			tempPlayer.Chapter = 1;
			tempPlayer.Scene = 20;
			tempPlayer.StoryPart = 2;
			// Object 13 holds Fernando, Larry and the enemy spawner that part 3 uses.
			MainBuildingManager.manager.StoryObjectChapter1[13].SetActive(true);
		}
		yield return null;
	}

	/// <summary>
	/// Walks the courier to target 1/1 under object 12 at 2.5 speed, then deactivates it.
	/// </summary>
	IEnumerator IeCourirWalkAway()
	{
		NavMeshAgent courirAgent = MainBuildingManager.manager.StoryObjectChapter1[12].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
		courirAgent.enabled = true;
		courirAgent.speed = 2.5f;

		Vector3 tempDes = MainBuildingManager.manager.StoryObjectChapter1[12].transform.GetChild(1).GetChild(1).position;
		courirAgent.destination = tempDes;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tunggu sampai sisa jarak dari Courir ke tujuan tidak mendekati 0 (Courir sudah sampai ke tujuannye)
		while (courirAgent.remainingDistance > 0.1f && courirAgent.isActiveAndEnabled)
		{
			yield return new WaitForFixedUpdate();
		}
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Matikan Courir
		courirAgent.gameObject.SetActive(false);

		yield return null;
	}

	/// <summary>
	/// Plays part 3: meeting the mayor, walking out with him, and Larry's call for help. It ends in
	/// attack mode with battle music, progress set to part 3, and the Larry death coroutine
	/// started.
	/// </summary>
	IEnumerator IeStoryChapter1Scene20Part3()
	{
		// Delay beberapa saat
		yield return new WaitForEndOfFrame();
		// As at the start of part 1, the UI keeps the play layout while MenuStatus is set to Pause
		// for the cutscene.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Pause";
		yield return new WaitForEndOfFrame();

		// Hilangkan tutorial yang ada di UI
		for (int i = 0; i < tutorialUIList.Length; i++)
		{
			tutorialUIList[i].SetActive(false);
		}

		// Ambil NavMeshAgent Player dan NPC
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// Under object 13, child 0/0 is Fernando's agent and child 0/1 is Larry's.
		NavMeshAgent fernandoAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
		NavMeshAgent larryAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(1).GetComponent<NavMeshAgent>();

		// Aktifkan pergerakan Player
		playerAgent.enabled = true;
		// Ambil posisi supaya Player berada di sebelah kiri Fernando
		Vector3 tempDes = fernandoAgent.transform.position;
		// The player stops 0.75 units left of Fernando, which fits the player facing right and
		// Fernando facing left.
		tempDes.x -= 0.75f;
		playerAgent.destination = tempDes;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tunggu sampai sisa jarak dari Player ke tujuan tidak mendekati 0 (Player sudah sampai ke tujuannye)
		while (playerAgent.remainingDistance > 0.1f)
		{
			yield return new WaitForFixedUpdate();
		}

		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tampilkan dialog interaksi NPC Fernando
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		// This first line is shown under "Mayor". The name switches to "Fernando" once he
		// introduces himself.
		txtInteractDialogName.text = "Mayor";
		txtInteractDialogText.text = "";
		isBtnEnable = false;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player berbicara dengan Fernando
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando berbicara dengan Player
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0, -1);

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "You must be " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ", you are quite famous around here.";
			txtInteractDialogText.text = "";
			isBtnEnable = true;
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player berbicara dengan Fernando
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando berbicara dengan Player
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0, -1);

		txtInteractDialogName.text = "Fernando";
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "By the way the name is Fernando. I am the mayor of Tiverton.";
			txtInteractDialogText.text = "";
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player berbicara dengan Fernando
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando berbicara dengan Player
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);
		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Well hello sir Mayor.";
			txtInteractDialogText.text = "";
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player berbicara dengan Fernando
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando berbicara dengan Player
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0, -1);

		txtInteractDialogName.text = "Fernando";
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "There are so many thing that I want to ask you. But we better go somewhere else.";
			txtInteractDialogText.text = "";
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// Matikan dialog interaksi setelah selesai dialog
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);

		// Aktifkan Fernando untuk berjalan keluar rumah
		fernandoAgent.enabled = true;
		// The player agent is re-enabled here so it can follow Fernando in the loop below.
		playerAgent.enabled = true;
		// Fernando walks to child 2/0 under object 13.
		tempDes = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(2).GetChild(0).position;
		fernandoAgent.destination = tempDes;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tunggu sampai sisa jarak dari Fernando ke tujuan tidak mendekati 0 (Fernando sudah sampai ke tujuannye)
		while (fernandoAgent.remainingDistance > 0.1f)
		{
			// The player is retargeted every physics step to 0.75 units right of Fernando's
			// current position, so it trails beside him as he walks.
			tempDes = fernandoAgent.transform.position;
			tempDes.x += 0.75f;
			playerAgent.destination = tempDes;
			yield return new WaitForFixedUpdate();
		}
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Aktifkan spawner enemy Larry
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(3).GetChild(0).GetComponent<SpawnEnemyTerritorialScript>().IsSpawn = true;

		// Tampilkan dialog interaksi NPC Larry
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = "Larry";
		txtInteractDialogText.text = "";
		isBtnEnable = false;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.5f);
		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player menghadap ke depan
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando menghadap ke depan
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Help help!";
			txtInteractDialogText.text = "";
			isBtnEnable = true;
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player menghadap ke depan
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando menghadap ke depan
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
		// The camera moves to Larry for his second call.
		MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0, -1);

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Someone help!";
			txtInteractDialogText.text = "";
			isBtnEnable = true;
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		isBtnEnable = true;
		buttonScript.InteractButtonKind = "Story";
		playerAgent.enabled = false;
		// Ubah animasi Player berbicara dengan Fernando
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando berbicara dengan Player
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveRight");
		MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform, 0, -1);
		txtInteractDialogName.text = "Fernando";
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Oh no, Larry is in danger. Do something " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ".";
			txtInteractDialogText.text = "";
			for (int i = 0; i < text.Length; i++)
			{
				txtInteractDialogText.text += text[i];
				if (text[i] == '.' || text[i] == '?' || text[i] == '!')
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
					txtInteractDialogText.text = text;
					break;
				}
				yield return null;
			}
		}
		isDoneDialogText = true;
		// Cek dialog sudah selesai dibaca oleh Player
		while (isDoneDialogText)
		{
			AudioScript.audio.SetBGMVolume(DatabaseManager.manager.BGMVolume);
			yield return new WaitForEndOfFrame();
		}

		// Matikan dialog interaksi setelah selesai dialog
		dialogUIAnim.SetBool("IsShow", false);
		yield return new WaitForSeconds(0.5f);
		dialogUIObj.SetActive(false);
		fernandoAgent.enabled = false;
		// Ubah animasi Fernando menghadap ke depan
		fernandoAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveForward");
		// Tampilkan bubble chat Larry
		larryAgent.GetComponent<StoryNPCScript>().ShowBubbleChat("Help!!!");

		// Kembalikan kontrol ke Player
		playerAgent.enabled = false;
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);
		tutorialUIList[0].SetActive(true);
		tutorialUIList[1].SetActive(true);
		tutorialUIList[2].SetActive(true);
		tutorialUIList[3].SetActive(true);
		tutorialUIList[4].SetActive(true);
		yield return new WaitForEndOfFrame();
		// The scene ends in attack mode rather than normal play, so the player can fight the
		// spawned enemies.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Attack");
		MainBuildingManager.manager.MenuStatus = "Play-Attack";
		// Musik battle main
		AudioScript.audio.PlayBattleBGM();
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

		// Simpan progress Player
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		// Progress is set to chapter 1, scene 20, part 3.
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 20;
		tempPlayer.StoryPart = 3;

		// Penentuan kematian Larry
		enumLarryDie = IeLarryDie();
		StartCoroutine(enumLarryDie);
		yield return null;
	}
}
