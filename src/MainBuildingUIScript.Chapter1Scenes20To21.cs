using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
	/// <summary>
	/// Plays part 4 of chapter 1, scene 20: Larry was saved. It runs when the last enemy of the
	/// story spawner under object 13 dies while the story is at part 3 (TerritoryEnemyScript sets
	/// part 4). The Larry death timer is stopped, IsLarryAlive is set to 1, the player talks with
	/// Larry, Larry walks off, Fernando joins the player, and progress moves to chapter 1, scene
	/// 21, part 1, which is dispatched at once.
	/// </summary>
	IEnumerator IeStoryChapter1Scene20Part4()
	{
		// The timer started at the end of part 3 is stopped first, so it cannot move the story to
		// part 5 while this scene runs. The field is null when part 4 is reached without part 3
		// having run in this session.
		if (enumLarryDie != null)
		{
			StopCoroutine(enumLarryDie);
		}

		// Delay beberapa saat
		yield return new WaitForEndOfFrame();
		AudioScript.audio.PlayVictoryBGM();
		// The victory music plays for 3 seconds before the building music takes over.
		yield return new WaitForSeconds(3);

		AudioScript.audio.PlayMainBuilding1(MainBuildingManager.manager.AmbientSound);
		// Part 3 left the UI in attack mode. The play layout comes back while MenuStatus is held
		// at Pause for the cutscene.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Pause";
		yield return new WaitForEndOfFrame();

		// Hilangkan tutorial yang ada di UI
		for (int i = 0; i < tutorialUIList.Length; i++)
		{
			tutorialUIList[i].SetActive(false);
		}

		// Records that the rescue branch ran. The death branch sets this flag to 0.
		MainBuildingManager.manager.Player.CharacterInfo.IsLarryAlive = 1;

		// Ambil NavMeshAgent Player dan NPC
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		// Under object 13, child 0/0 is Fernando's agent and child 0/1 is Larry's, as in part 3.
		NavMeshAgent fernandoAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
		NavMeshAgent larryAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(1).GetComponent<NavMeshAgent>();

		// Larry's call for help from part 3 repeats until it is stopped.
		larryAgent.GetComponent<StoryNPCScript>().StopBubbleChat();

		// Aktifkan pergerakan Player
		playerAgent.enabled = true;
		// Ambil posisi supaya Player berada di sebelah kiri Larry
		Vector3 tempDes = larryAgent.transform.position;
		// The player stops 0.75 units left of Larry, facing right while Larry faces left.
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
		// Ubah animasi Player berbicara dengan Larry
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		larryAgent.enabled = false;
		// Ubah animasi Larry berbicara dengan Player
		larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Are you alright, Larry?";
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
		// Ubah animasi Player berbicara dengan Larry
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		larryAgent.enabled = false;
		// Ubah animasi Larry berbicara dengan Player
		larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0, -1);

		txtInteractDialogName.text = "Larry";
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Why did you help me? I told everyone you are a bad person.";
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
		// Ubah animasi Player berbicara dengan Larry
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		larryAgent.enabled = false;
		// Ubah animasi Larry berbicara dengan Player
		larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Nobody deserves to be left to those monsters.";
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
		// Ubah animasi Player berbicara dengan Larry
		playerAgent.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
		larryAgent.enabled = false;
		// Ubah animasi Larry berbicara dengan Player
		larryAgent.GetComponent<StoryNPCScript>().NPCAnimation("MoveLeft");
		MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0, -1);

		txtInteractDialogName.text = "Larry";
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Thank you. But I'll still keep my eye on you!";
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

		// Larry walks 3 units to the right and is switched off by HideNPC once he arrives. The
		// camera follows him for a moment.
		MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform);
		larryAgent.enabled = true;
		larryAgent.speed = 2.5f;
		tempDes = larryAgent.transform.position;
		tempDes.x += 3f;
		larryAgent.destination = tempDes;
		HideNPC(larryAgent);
		yield return new WaitForSeconds(1f);

		// Fernando comes to the player and stops 0.75 units to the player's right, where Larry
		// stood. The camera follows him while he walks.
		MainBuildingManager.manager.CameraManager.SetTarget(fernandoAgent.transform);
		fernandoAgent.enabled = true;
		fernandoAgent.speed = 2f;
		tempDes = playerAgent.transform.position;
		tempDes.x += 0.75f;
		fernandoAgent.destination = tempDes;
		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tunggu sampai sisa jarak dari Fernando ke tujuan tidak mendekati 0 (Fernando sudah sampai ke tujuannye)
		while (fernandoAgent.remainingDistance > 0.1f)
		{
			yield return new WaitForFixedUpdate();
		}

		// Delay beberapa saat
		yield return new WaitForSeconds(0.1f);

		// Tampilkan dialog interaksi NPC Fernando
		dialogUIObj.SetActive(true);
		dialogUIAnim.SetBool("IsShow", true);
		txtInteractDialogName.text = "Fernando";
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
			string text = "That was brave of you " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ". You saved Larry's life.";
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
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "I just did what I had to do, sir Mayor.";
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
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

		// Simpan progress Player
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		// Both endings of scene 20 meet again at chapter 1, scene 21, part 1. The play state stays
		// paused, because the scene 21 sequence starts straight away.
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 21;
		tempPlayer.StoryPart = 1;
		StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

		yield return null;
	}

	/// <summary>
	/// Plays part 5 of chapter 1, scene 20: Larry died. IeLarryDie dispatches it when the 30
	/// second timer runs out before the enemies are cleared. Play is paused, IsLarryAlive is set to
	/// 0, Larry groans and is removed together with the remaining enemies, the player talks with
	/// Fernando, and progress moves to chapter 1, scene 21, part 1, which is dispatched at once.
	/// </summary>
	IEnumerator IeStoryChapter1Scene20bPart1()
	{
		// Delay beberapa saat
		yield return new WaitForEndOfFrame();
		// Play is paused first. The enemies only move and attack while MenuStatus contains "Play",
		// so they stand still from here on.
		MainBuildingManager.manager.UIManager.ChangeMode("Play-Normal");
		MainBuildingManager.manager.MenuStatus = "Pause";
		yield return new WaitForEndOfFrame();

		// Hilangkan tutorial yang ada di UI
		for (int i = 0; i < tutorialUIList.Length; i++)
		{
			tutorialUIList[i].SetActive(false);
		}

		// Records that the death branch ran, the opposite of the rescue branch.
		MainBuildingManager.manager.Player.CharacterInfo.IsLarryAlive = 0;

		// Ambil NavMeshAgent Player dan NPC
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		NavMeshAgent fernandoAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();
		NavMeshAgent larryAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(1).GetComponent<NavMeshAgent>();

		// The call for help from part 3 is stopped before the groan replaces it.
		larryAgent.GetComponent<StoryNPCScript>().StopBubbleChat();
		MainBuildingManager.manager.CameraManager.SetTarget(larryAgent.transform, 0, -1);
		larryAgent.GetComponent<StoryNPCScript>().ShowBubbleChat("Arggghh..");

		// The groan bubble stays up for 5 seconds before Larry is removed.
		yield return new WaitForSeconds(5f);

		larryAgent.GetComponent<StoryNPCScript>().StopBubbleChat();
		// Larry's object is deactivated after its bubble is stopped, because the bubble is stopped
		// through that object's StoryNPCScript.
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		// Enemies from the story spawner (child 3/0, switched on in part 3) are deleted before the
		// spawner itself is deactivated.
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(3).GetChild(0).GetComponent<SpawnEnemyTerritorialScript>().DeleteAllEnemy();
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(3).GetChild(0).gameObject.SetActive(false);

		// The battle music from part 3 gives way to the building music.
		AudioScript.audio.PlayMainBuilding1(MainBuildingManager.manager.AmbientSound);
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform);

		// Aktifkan pergerakan Player
		playerAgent.enabled = true;
		// Ambil posisi supaya Player berada di sebelah kiri Fernando
		Vector3 tempDes = fernandoAgent.transform.position;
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
		txtInteractDialogName.text = "Fernando";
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
			string text = "No... Larry is gone.";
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
		MainBuildingManager.manager.CameraManager.SetTarget(playerAgent.transform, 0, -1);

		txtInteractDialogName.text = MainBuildingManager.manager.Player.CharacterInfo.PlayerName;
		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "I was too late. I'm sorry, sir Mayor.";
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
			string text = "It's not your fault. There were too many monsters for one person.";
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

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "I will tell Larry's family myself.";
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
		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

		// Simpan progress Player
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		// The death branch joins the rescue branch at chapter 1, scene 21, part 1.
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 21;
		tempPlayer.StoryPart = 1;
		StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

		yield return null;
	}

	/// <summary>
	/// Plays part 1 of chapter 1, scene 21, after either ending of scene 20. Larry is no longer in
	/// the square. The player talks with Fernando, who sends the player to rest and to visit the
	/// inn tomorrow, the screen fades to black, and progress moves to chapter 1, scene 22, part 1,
	/// which is dispatched at once and opens on "The next day".
	/// </summary>
	IEnumerator IeStoryChapter1Scene21Part1()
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

		// Object 13 comes back whole when this part is loaded from a save. Larry (child 0/1) has
		// either gone home or died, and the marker over Fernando (child 1/0) belongs to part 2, so
		// both are switched off here.
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);

		// Ambil NavMeshAgent Player dan NPC
		NavMeshAgent playerAgent = MainBuildingManager.manager.Player.GetComponent<NavMeshAgent>();
		NavMeshAgent fernandoAgent = MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(0).GetChild(0).GetComponent<NavMeshAgent>();

		// Aktifkan pergerakan Player
		playerAgent.enabled = true;
		// Ambil posisi supaya Player berada di sebelah kiri Fernando
		Vector3 tempDes = fernandoAgent.transform.position;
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
		txtInteractDialogName.text = "Fernando";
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
			string text = "It's getting dark. You must be tired after all of that.";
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

		// Dialog diisi perhuruf selama Player tidak menekan tombol interaksi
		{
			string text = "Go get some rest. Tomorrow, come by the inn, the drinks there are the best in Tiverton.";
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
			string text = "Alright, see you tomorrow sir Mayor.";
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

		// The screen fades to black and stays black. Scene 22 part 1 shows "The next day" and
		// fades it back in.
		storyBlackScreenAnim.gameObject.SetActive(true);
		storyBlackScreenAnim.SetInteger("Fade", -1);
		yield return new WaitForSeconds(0.1f);
		storyBlackScreenAnim.SetInteger("Fade", 2);
		yield return new WaitForSeconds(0.5f);

		analogJoystick.transform.localPosition = analogJoystick.GetComponent<Joystick>().M_StartPos;

		// Simpan progress Player
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		// Progress is set to chapter 1, scene 22, part 1. Its case hides every story object,
		// Fernando included, while the screen is still black.
		tempPlayer.Chapter = 1;
		tempPlayer.Scene = 22;
		tempPlayer.StoryPart = 1;
		StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);

		yield return null;
	}

	/// <summary>
	/// Larry's timer, started at the end of scene 20 part 3 and kept in enumLarryDie. Once 30
	/// seconds have passed, the story moves to chapter 1, scene 20, part 5 (Larry died), unless the
	/// coroutine is stopped first by part 4 (Larry saved).
	/// </summary>
	private IEnumerator IeLarryDie()
	{
		yield return new WaitForSeconds(30f);
		CharacterClass tempPlayer = MainBuildingManager.manager.Player.CharacterInfo;
		// The last enemy moves the story to part 4 at once but dispatches it 0.75 s later. The
		// check keeps a timer running out in that gap from sending the story to part 5 as well.
		if (tempPlayer.Chapter == 1 && tempPlayer.Scene == 20 && tempPlayer.StoryPart == 3)
		{
			tempPlayer.Chapter = 1;
			tempPlayer.Scene = 20;
			tempPlayer.StoryPart = 5;
			StoryUIRepresentativeScene(tempPlayer.Chapter, tempPlayer.Scene);
		}
	}
}
