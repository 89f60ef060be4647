/*
 * Drives the story presentation for chapter 1, along with the prologue-skip controls, the tutorial
 * panels and the in-game HUD pieces of this partial class. ShowNextStoryUIScene reads the player's
 * chapter and scene and passes them to StoryUIRepresentativeScene. That method uses the scene
 * number and the player's StoryPart to pick which StoryObjectChapter1 entries stay enabled, what
 * SetQuestIcon shows, whether IsAvailableMoveScene is set, and which story coroutine starts. The
 * skip methods share one guard (chapter 1, scene 1, part 1). The HUD methods set sprites, the
 * health fill and the level/experience text from the player's CharacterInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class InGameUIScript : MonoBehaviour {
	#region Story UI
	/// <summary>
	/// Each case first runs a sweep that deactivates every StoryObjectChapter1 entry except the
	/// indices the scene needs. Indices that are spared are not switched on; they keep whatever
	/// state they already had unless a branch calls SetActive(true) on them. The branch then sets
	/// the quest icon, usually sets IsAvailableMoveScene, and may start a coroutine. Any index used
	/// here must be within the length of StoryObjectChapter1, or the explicit SetActive calls
	/// throw.
	/// </summary>
	private void StoryUIRepresentativeScene (int _chapter, int _scene)
	{
		// Runs on every call, including calls where nothing else below changes.
		CloseMinimap ();
		// Both conditions must hold for the switch to run. In chapter 1, if the manager's object
		// name differs from the string, the method ends after closing the minimap, and story
		// objects, the quest icon and the movement flag are left as they were. Only other chapters
		// reach the else branch.
		if (_chapter == 1) {
			if (InGameManager.manager.name == "InGame-Greenland") {
				// Inside a case, a StoryPart value with no branch of its own changes nothing more
				// than that case's unconditional sweep, if it has one. The quest icon and
				// IsAvailableMoveScene keep their earlier values in that situation.
				switch (_scene) {
				case 1:
					// Hall
					SetQuestIcon ("Take a weapon", new Vector3( -5.264f, 15.491f, 0f));
					// Unlike the other cases, this one stores its enumerator in a field, so the
					// running coroutine can be referenced later through enumPrologStory. This case
					// also runs no sweep, so every story object keeps its current state.
					enumPrologStory = IeStoryChapter1Scene1 ();
					InGameManager.manager.IsAvailableMoveScene = false;
					StartCoroutine (enumPrologStory);
					break;
				case 2:
					// Yard
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						// Indices 0, 1 and 2 are spared. Part 1 does not activate them, so they
						// stay as they were.
						if (i != 0 && i != 1 && i != 2) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
					}

					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Take a weapon", new Vector3 (-5.264f, 15.491f, 0f));
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene2Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Someone need help!", new Vector3 (0.11f, 16.018f, 0f));
						// Indices 1 and 2 were only spared by the sweep, so they are switched on
						// here to make them visible for part 2.
						InGameManager.manager.StoryObjectChapter1 [1].SetActive (true);
						InGameManager.manager.StoryObjectChapter1 [2].SetActive (true);
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene2Part2 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Someone need help!", new Vector3 (0.11f, 16.018f, 0f));
						// Only index 2 is activated. Index 1 keeps whatever state it already had.
						InGameManager.manager.StoryObjectChapter1 [2].SetActive (true);
						// Part 3 leaves IsAvailableMoveScene at its previous value.
						StartCoroutine (IeStoryChapter1Scene2Part3 ());
					}
					break;
				case 3:
					// Windhill
					SetQuestIcon ("Welcome to Tiverton", new Vector3(8.84f, -4.13f, 0f));
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						// Index 2 is spared here too. Movement is allowed before the scene
						// coroutine starts.
						if (i != 2) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
					}
					InGameManager.manager.IsAvailableMoveScene = true;
					StartCoroutine (IeStoryChapter1Scene3 ());
					break;
				case 6:
					// Sanuga Field
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						if (i != 3) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
					}
					// Index 3 is both spared and switched on explicitly, so it is active for every
					// StoryPart in this scene, including parts with no branch.
					InGameManager.manager.StoryObjectChapter1[3].SetActive (true);
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Fight with tower", new Vector3 (7.72f, -10.45f, 0f));
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene6Part2 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(8.84f, -4.13f, 0f));
						// This branch does not touch IsAvailableMoveScene, so the flag keeps its
						// previous value.
						StartCoroutine (IeStoryChapter1Scene6Part3 ());
					}
					break;
				case 7:
					// Craft Room
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Part 1 spares indices 3 and 4. The sweep sits inside the branch, so
							// parts other than 1 and 2 change no objects at all.
							if (i != 3 && i != 4) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						SetQuestIcon ("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3 (8.84f, -4.13f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene7Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						// Tutorial
						SetQuestIcon ("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(8.84f, -4.13f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						// Part 2 starts no coroutine. Instead it opens tutorial panels 0 to 4, so
						// tutorialUIList needs at least five entries.
						tutorialUIList [0].SetActive (true);
						tutorialUIList [1].SetActive (true);
						tutorialUIList [2].SetActive (true);
						tutorialUIList [3].SetActive (true);
						tutorialUIList [4].SetActive (true);
					}
					break;
				case 8:
					// Scene 8 handles only part 2. It has the same hide-all and tutorial setup as
					// the craft room, with a different quest text.
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						SetQuestIcon ("Buy some Potion", new Vector3(8.84f, -4.13f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						// Tutorial
						tutorialUIList [0].SetActive (true);
						tutorialUIList [1].SetActive (true);
						tutorialUIList [2].SetActive (true);
						tutorialUIList [3].SetActive (true);
						tutorialUIList [4].SetActive (true);
					}
					break;
				case 9:
					// Tiverton
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Someone scream", new Vector3 (16.34f, -4.53f, 0f));
						// Movement is locked while the part 1 coroutine runs. Index 5 is spared by
						// the sweep below.
						InGameManager.manager.IsAvailableMoveScene = false;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 5) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						StartCoroutine (IeStoryChapter1Scene9Part1 ());
					}
					break;
				case 10:
					// This sweep runs for every StoryPart before the branch. For parts other than
					// 1 and 2, it is the only change.
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						if (i != 5) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
					}
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Get the flower", new Vector3 (17.83f, -1.08f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						// Parts 1 and 2 share the icon text and the movement setting. They differ
						// only in which coroutine starts, the "a" or the "b" variant.
						StartCoroutine (IeStoryChapter1Scene10aPart1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Get the flower", new Vector3 (17.83f, -1.08f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene10bPart1 ());
					}
					break;
				case 11:
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						// The first pass spares indices 5 and 6 for every part. Several branches
						// below then run a second pass that narrows or replaces that choice.
						if (i != 5 && i != 6) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
					}
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Get the flower", new Vector3 (17.83f, -1.08f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11aPart1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// The second pass in part 2 also deactivates index 5, leaving at most
							// index 6 in the state it was in.
							if (i != 6) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						SetQuestIcon ("Get the flower", new Vector3 (17.83f, -1.08f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11aPart2 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Give the flower to Rondo", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11aPart3 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 4) {
						SetQuestIcon ("Give the flower to Rondo", new Vector3(8.81f, -7.36f, 0f));
						// Part 4 hides every object and starts no coroutine. Only the icon and the
						// movement flag are set.
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						InGameManager.manager.IsAvailableMoveScene = true;
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 5) {
						SetQuestIcon ("Give the flower to Flora", new Vector3 (8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11bPart1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 6) {
						SetQuestIcon ("Give the flower to Flora", new Vector3(8.81f, -7.36f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Parts 6 to 9 spare index 7 in their second pass, but the first pass
							// already deactivated it. After this line no story object is active
							// unless something else turns index 7 back on. Parts 6 and 8 also
							// leave IsAvailableMoveScene unchanged and start nothing.
							if (i != 7) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 7) {
						SetQuestIcon ("Give the flower to Flora", new Vector3(8.81f, -7.36f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 7) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11bPart2 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 8) {
						SetQuestIcon ("Give the flower to Flora", new Vector3(8.81f, -7.36f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 7) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 9) {
						SetQuestIcon ("Give the flower to Flora", new Vector3(8.81f, -7.36f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 7) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene11bPart3 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 10) {
						SetQuestIcon ("Give the flower to Flora", new Vector3(8.81f, -7.36f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					} else {
						// This catch-all handles StoryPart 0, negative values and anything above
						// 10. It hides everything, allows movement and chooses the icon text from
						// IsRondoAlive.
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						// Only the exact value 1 selects the first text. Any other value,
						// including 0 or 2, selects the second.
						if (InGameManager.manager.Player.CharacterInfo.IsRondoAlive == 1) {
							SetQuestIcon ("Give the flower to Rondo", new Vector3(8.81f, -7.36f, 0f));
						} else {
							SetQuestIcon ("Give the flower to Flora", new Vector3 (8.81f, -7.36f, 0f));
						}
					}
					break;
				case 12:
					// Scenes 12, 13, 17, 19, 20, 22, 24 and 25 follow one pattern. For their
					// listed parts they hide every object, allow movement and set the icon,
					// without starting a coroutine.
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						SetQuestIcon ("Meet Abraham", new Vector3(8.81f, -7.36f, 0f));
					}
					break;
				case 13:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						SetQuestIcon ("Meet Flora", new Vector3(8.81f, -7.36f, 0f));
					}
					break;
				case 14:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Fight Dorzan", new Vector3(-5.43f, 5.5f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 8) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						// In this method, only this branch switches the music to the battle track,
						// and it does so before locking movement.
						AudioScript.audio.PlayBattleBGM ();
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene14Part2 ());
					}
					break;
				case 15:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Fight Dorzan", new Vector3(-5.43f, 5.5f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 8) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene15Part1 ());
					}
					break;
				case 16:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Ask Abraham about Rhazien Shade", new Vector3(8.86f, -7.41f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 8) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene16Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Ask Abraham about Rhazien Shade", new Vector3(8.86f, -7.41f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 8) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene16Part3 ());
					} else {
						// Any StoryPart other than 1 and 3 lands here. Unlike those two branches,
						// it also deactivates index 8.
						SetQuestIcon ("Ask Abraham about Rhazien Shade", new Vector3(8.86f, -7.41f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 17:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Meet Abraham about Dorzan", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 19:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Help old woman", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						// Part 3 differs from part 1 only in its quest text. Part 2 has no branch,
						// so it changes nothing.
						SetQuestIcon ("Kill the demon", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 20:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Meet the Mayor", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 22:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Visit inn", new Vector3(8.81f, -7.36f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 23:
					// Dark Forest
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Fight Dorzan", new Vector3(13.86f, 8.97f, 0f));
						InGameManager.manager.IsAvailableMoveScene = false;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Index 9 is spared for the part 1 coroutine, and movement is locked
							// while that coroutine runs.
							if (i != 9) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						StartCoroutine (IeStoryChapter1Scene23Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Talk to Fernando", new Vector3(8.86f, -7.41f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 9) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
						StartCoroutine (IeStoryChapter1Scene23Part3 ());
					} else {
						// This branch handles every part of scene 23 except 1 and 3. It hides all
						// objects, including index 9.
						SetQuestIcon ("Talk to Fernando", new Vector3(8.86f, -7.41f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 24:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Talk to Fernando", new Vector3(8.86f, -7.41f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						SetQuestIcon ("Talk to Athlor", new Vector3(8.86f, -7.41f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 25:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Talk to Abraham", new Vector3(8.86f, -7.41f, 0f));
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
						}
					}
					break;
				case 26:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Defend Tiverton", new Vector3(7.67f, -10.33f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Index 10 is spared and movement is locked while the scene 26
							// coroutine runs.
							if (i != 10) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene26Part1 ());
					}
					break;
				case 27:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Interogated Rhazien Member", new Vector3(5.38f, -9.46f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 10) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						// Part 1 of scene 27 sets different quest text but starts the same
						// coroutine as scene 26, with the same spared index 10.
						StartCoroutine (IeStoryChapter1Scene26Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Fight Damien Trevil", new Vector3(9.30f, 8.73f, 0f));
						// Index 11 is activated before the sweep runs. The sweep skips indices 10
						// and 11, so the activation survives.
						InGameManager.manager.StoryObjectChapter1 [11].SetActive (true);
						InGameManager.manager.IsAvailableMoveScene = true;
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 10 && i != 11) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						StartCoroutine (IeStoryChapter1Scene27Part2 ());
					}
					break;
				case 28:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Fight Damien Trevil", new Vector3(9.30f, 8.73f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// In part 1 index 12 is spared, movement stays allowed and no
							// coroutine starts. Part 2 spares the same index but locks movement
							// and starts a coroutine.
							if (i != 12) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = true;
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 2) {
						SetQuestIcon ("Fight Damien Trevil", new Vector3(9.30f, 8.73f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 12) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene28Part2 ());
					}
					break;
				case 29:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Fight Damien Trevil", new Vector3(9.30f, 8.73f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Parts 1 of scenes 29 and 30 spare indices 12 and 13 and lock
							// movement.
							if (i != 12 && i != 13) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene29Part1 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 3) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							// Parts 3 and 5 change neither the quest icon nor
							// IsAvailableMoveScene. They only narrow the objects to index 12 and
							// start their coroutine.
							if (i != 12) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						StartCoroutine (IeStoryChapter1Scene29Part3 ());
					} else if (InGameManager.manager.Player.CharacterInfo.StoryPart == 5) {
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 12) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						StartCoroutine (IeStoryChapter1Scene29Part5 ());
					}
					break;
				case 30:
					if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
						SetQuestIcon ("Fight Damien Trevil", new Vector3(9.30f, 8.73f, 0f));
						for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
							if (i != 12 && i != 13) {InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);}
						}
						InGameManager.manager.IsAvailableMoveScene = false;
						StartCoroutine (IeStoryChapter1Scene30Part1 ());
					}
					break;
				default:
					// This path covers every scene number without a case, such as 4, 5, 18, 21, 0
					// or anything above 30. It hides all objects, allows movement and removes the
					// quest marker.
					for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
						InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
					}
					InGameManager.manager.IsAvailableMoveScene = true;
					// No Objective
					DisableQuestIcon ();
					break;
				}
			}
		} else {
			// Hide all object
			for (int i = 0; i < InGameManager.manager.StoryObjectChapter1.Length; i++) {
				// This runs for any chapter other than 1. It resets the objects, the movement flag
				// and the quest icon in the same way as the default case.
				InGameManager.manager.StoryObjectChapter1 [i].SetActive (false);
			}
			InGameManager.manager.IsAvailableMoveScene = true;
			// No Objective
			DisableQuestIcon ();
		}
			
	}
	/// <summary>
	/// Takes the chapter and scene from the player's CharacterInfo, so it reflects whatever
	/// progress those fields hold at the time of the call. StoryPart is read later, inside the
	/// dispatcher.
	/// </summary>
	public void ShowNextStoryUIScene ()
	{
		CharacterClass _char = InGameManager.manager.Player.CharacterInfo;
		StoryUIRepresentativeScene (_char.Chapter, _char.Scene);
	}

	/// <summary>
	/// Acts only at the very start of the story (chapter 1, scene 1, part 1). It sets
	/// isSkipPrologue, shows the "touch again" prompt and starts a coroutine to hide it. At any
	/// other point the call does nothing.
	/// </summary>
	public void WantToSkipPrologue ()
	{
		if (InGameManager.manager.Player.CharacterInfo.Chapter == 1) {
			if (InGameManager.manager.Player.CharacterInfo.Scene == 1) {
				if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
					isSkipPrologue = true;
					// Sets the "IsShow" animator bool to true on the prompt's animator. The
					// coroutine started next is kept in enumHideSkipPrologue, so that exact
					// instance can be referenced afterwards.
					txtTouchAgainToSkip.SetBool ("IsShow", true);
					enumHideSkipPrologue = IeHideSkipPrologue ();
					StartCoroutine (enumHideSkipPrologue);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same three-level guard as WantToSkipPrologue. It does not read isSkipPrologue
	/// itself, so that guard is its only check before IeSkipPrologue starts.
	/// </summary>
	public void SkipPrologue ()
	{
		if (InGameManager.manager.Player.CharacterInfo.Chapter == 1) {
			if (InGameManager.manager.Player.CharacterInfo.Scene == 1) {
				if (InGameManager.manager.Player.CharacterInfo.StoryPart == 1) {
					// Do Skip Prologue
					StartCoroutine (IeSkipPrologue ());
				}
			}
		}
	}
	#endregion

	#region Tutorial
	public void ShowTutorial (int _tutorialType)
	{
		// The coroutine is not stored, so once started it cannot be referenced through a field,
		// unlike the one HideTutorial keeps.
		StartCoroutine (IeShowTutorial (_tutorialType));
	}

	public void HideTutorial ()
	{
		// The running hide coroutine is kept in enumTutorial. Each call overwrites the field with
		// a new instance.
		enumTutorial = IeHideTutorial ();
		StartCoroutine (enumTutorial);
	}
		
	#endregion

	#region In Game UI
	/// <summary>
	/// Maps the class and gender names to slots 0 to 3 of characterPlayerInHPBarList. For example,
	/// "Archer" with "Female" returns slot 3. The comparisons are exact and case-sensitive.
	/// </summary>
	private Sprite SetCharacterInHPBarSprite (string _className, string _genderName)
	{
		if (_className == "Swordman") {
			if (_genderName == "Male") {
				return characterPlayerInHPBarList [0];
			}
			else if (_genderName == "Female") {
				return characterPlayerInHPBarList [1];
			}
		} else if (_className == "Archer") {
			if (_genderName == "Male") {
				return characterPlayerInHPBarList [2];
			}
			else if (_genderName == "Female") {
				return characterPlayerInHPBarList [3];
			}
		}

		// Returned for any other class name or gender string, so callers receive no sprite in that
		// case.
		return null;
	}

	IEnumerator IeEnterMainBuilding (int _pos)
	{
		// This coroutine, IeBackToMainMenu and IeShowGameOver share one pattern. Each starts the
		// fade, waits half a second, then asks the manager to change location. Only this one plays
		// the gate sound.
		AudioScript.audio.PlayGate ();
		whiteScreenAnim.SetInteger ("Fade", 2);
		// WaitForSeconds counts scaled time, so the move is delayed for as long as Time.timeScale
		// is 0.
		yield return new WaitForSeconds (0.5f);
		InGameManager.manager.MoveToMainBuilding (_pos);
	}

	IEnumerator IeBackToMainMenu ()
	{
		whiteScreenAnim.SetInteger ("Fade", 2);
		yield return new WaitForSeconds (0.5f);
		InGameManager.manager.MoveToMainMenu ();
	}

	IEnumerator IeShowGameOver ()
	{
		whiteScreenAnim.SetInteger ("Fade", 2);
		yield return new WaitForSeconds (0.5f);
		InGameManager.manager.MoveToGameOverScreen ();
	}

	void SetInGameUI ()
	{
		// Resets the potion display and clears every ailment and buff icon before choosing the
		// attack-button art.
		SetPotionUI ();
		HideAllStatusAilment ();
		HideAllBuff ();
		// btn attack UI
		if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
			// Only "Swordman" and "Archer" change the two button sprites. Any other class leaves
			// the sprites as they were.
			modeAttackButton.sprite = swordmanAttackButtonIcon;
			rightstickButtonBackground.sprite = swordmanRightstickButtonBackground;
		} else if (InGameManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
			modeAttackButton.sprite = archerAttackButtonIcon;
			rightstickButtonBackground.sprite = archerRightstickButtonBackground;
		}
	}

	void SetPlayerHealthBar ()
	{
		// Both values are cast to float, so 30 health out of 120 gives 0.25 instead of integer
		// division's 0. A MaxHealth of 0 yields a non-finite value rather than an exception.
		float _fill = (float)InGameManager.manager.Player.CharacterInfo.Health / (float)InGameManager.manager.Player.CharacterInfo.MaxHealth;
		// Each call moves the fill only part of the way toward the target, so the bar needs
		// repeated calls to settle. For example, starting at 1.0 with a target of 0.5 and
		// deltaTime 0.016, t is 0.16 and the fill becomes 0.92. With deltaTime of 0.1 or more,
		// Lerp clamps t to 1 and the bar snaps to the target.
		healthBar.fillAmount = Mathf.Lerp (healthBar.fillAmount, _fill, Time.deltaTime * 10);
	}

	public void ShakeHealthBar ()
	{
		healthBarAnim.SetTrigger ("Shake");
	}

	void ShowCommonStatus (int _level, float _exp, float maxExp)
	{
		// Refreshes the health bar, the level/experience line and the resource display in that
		// order, using values the caller passes in.
		SetPlayerHealthBar ();
		// Experience is shown as a percentage with the "P" format, which multiplies by 100. For
		// example, exp 50 with maxExp 200 prints "25.00 %" in the invariant culture; other
		// cultures may change the separators. A maxExp of 0 produces non-finite text.
		CommonStatusTxt.text = "Lv. " + _level + "\t" + 
			"Exp. " + ((float)_exp / (float)maxExp).ToString ("P");
		SetResourceUI ();
	}
	#endregion
}
