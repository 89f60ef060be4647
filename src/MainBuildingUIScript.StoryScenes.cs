/*
 * Picks what the town view shows for the player's current chapter-1 story step. Every call first
 * runs CloseMinimap. It then branches on the chapter, on the manager's name (four building names
 * are handled), on the scene number and on the player's StoryPart. Most matching branches switch
 * off the StoryObjectChapter1 entries the step does not keep, call SetQuestIcon with a label and a
 * position, and set the manager's IsAvailableMoveScene flag; some also start a step coroutine or
 * battle music. Scenes without their own case go to a per-building default, which hides every
 * story object and then either sets a label or calls DisableQuestIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Reads shared state only through MainBuildingManager.manager: its name, its
    /// StoryObjectChapter1 array, its IsAvailableMoveScene flag and Player.CharacterInfo
    /// (StoryPart, IsRondoAlive). All of these must be set before the call, because none of them is
    /// checked for null. The only writes are to GameObject active states, to that flag, to one
    /// IconInformationScript field, and the calls to SetQuestIcon, DisableQuestIcon, coroutines and
    /// audio.
    /// </summary>
    private void StoryUIRepresentativeScene(int _chapter, int _scene)
    {
        // Runs before any branch test, so every call closes the minimap. This includes calls for
        // other chapters, building names that match none of the four below, and scene/part pairs
        // that otherwise change nothing.
        CloseMinimap();

        // Only chapter 1 has per-scene handling. Every other chapter value, including 0 or a
        // negative number, goes to the final else. That else hides all chapter-1 story objects and
        // removes the quest icon.
        if (_chapter == 1)
        {
            // The building is told apart by an exact, case-sensitive string comparison of the
            // manager's name. If the chapter is 1 but the name matches none of the four strings,
            // nothing else runs after CloseMinimap. No objects are hidden, no icon call is made
            // and IsAvailableMoveScene keeps its old value.
            if (MainBuildingManager.manager.name == "MainBuilding1")
            {
                // Within each scene case, StoryPart picks the step. When StoryPart matches none of
                // the values a case lists, that case does nothing. Objects, the icon and
                // IsAvailableMoveScene stay as they were. For example, scene 12 with StoryPart 3
                // reaches case 12, fails the single test for part 1 and breaks without any change.
                switch (_scene)
                {
                    case 4:
                        // Scene 4 is the one case here with no StoryPart test. It runs the same
                        // way whatever part the player is on.
                        SetQuestIcon("Welcome to Tiverton", new Vector3(0f, -1.2f, 0f));
                        // This hide loop, and every loop like it below, only calls
                        // SetActive(false). The skipped indices (0, 1 and 2 here) are left in
                        // whatever state they already had and are never switched on. With a
                        // five-entry array, entries 3 and 4 are hidden and entries 0 to 2 are
                        // untouched.
                        for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                        {
                            if (i != 0 && i != 1 && i != 2)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        // The flag is set before StartCoroutine. The coroutine body runs at once
                        // up to its first yield, so that first part already sees the flag as true
                        // and the unneeded objects already hidden.
                        MainBuildingManager.manager.IsAvailableMoveScene = true;
                        StartCoroutine(IeStoryChapter1Scene4());

                        break;
                    case 5:
                        // Scene 5 has two parts here. Part 1 keeps entries 0 to 2 and starts the
                        // part-1 coroutine. Part 2 only relabels and sets the flag, and the part-2
                        // coroutine for this scene is started in Abraham's house instead.
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Follow Abraham", new Vector3(-5.5f, -1.38f, 0f));
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0 && i != 1 && i != 2)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            StartCoroutine(IeStoryChapter1Scene5());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            // Part 2 never touches StoryObjectChapter1, so the objects keep
                            // whatever active state an earlier call left them in. No coroutine
                            // starts here.
                            SetQuestIcon("Battle using Tower", new Vector3(0f, -4.57f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                        }

                        break;
                    case 7:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(4.6f, 1.1f, 0f));
                            // Scene 7 part 2 keeps entry 3 and hides all other entries, which
                            // makes index 3 the one story object this step relies on.
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 3)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            // Turns on the first five tutorialUIList entries. The list must hold
                            // at least five items, or indexing throws after the icon, the hiding
                            // and the flag have already been applied. Nothing in this method turns
                            // these entries off again.
                            tutorialUIList[0].SetActive(true);
                            tutorialUIList[1].SetActive(true);
                            tutorialUIList[2].SetActive(true);
                            tutorialUIList[3].SetActive(true);
                            tutorialUIList[4].SetActive(true);
                        }

                        break;
                    case 8:
                        // All three scene-8 parts use the same label and position. Part 1 keeps
                        // entry 3 and starts the part-1 coroutine. Part 2 hides everything with no
                        // coroutine. Part 3 hides everything and starts the part-3 coroutine. Any
                        // other part leaves the scene as it was.
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Buy some Potion", new Vector3(6.76f, -2.74f, 0f));
                            // In this branch the flag is set before the hide loop rather than
                            // after it. Nothing reads the flag between the two steps, so the order
                            // does not change the result.
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 3)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene8Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Buy some Potion", new Vector3(6.76f, -2.74f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            SetQuestIcon("Buy some Potion", new Vector3(6.76f, -2.74f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                            StartCoroutine(IeStoryChapter1Scene8Part3());
                        }

                        break;
                    case 11:
                        // The scene-11 chain tests parts 2, 4, 11, 6, 8 and 10 in that order. The
                        // values are distinct, so the order of the tests does not change which
                        // branch runs. Parts 2, 6 and 8 do the same thing: the same label and
                        // position, the flag set to true, and every story object hidden.
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Get the flower", new Vector3(0f, -4.57f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                        {
                            SetQuestIcon("Meet Rondo", new Vector3(2.05f, -1.85f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 5)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // Entry 5 is kept as it was, but its fourth child (GetChild(3)) is
                            // switched off. Entry 5 must have at least four children or GetChild
                            // fails. Scene 13 part 2 switches the same child back on when Rondo is
                            // alive.
                            MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(3).gameObject.SetActive(false);
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 11)
                        {
                            SetQuestIcon("Meet Abraham", new Vector3(-5.84f, -1.44f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            // Follows questIconMapV2 to its second child, then that child's first
                            // child, and sets IndexPositionAnimation to 2 on the
                            // IconInformationScript found there. The path must exist and hold that
                            // component, or the line throws and the rest of the branch does not
                            // run. The same chain is repeated in scenes 12, 17 and 19.
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 5)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // The coroutine starts last, after the label, the animation index, the
                            // flag and the hiding are in place, so its first part runs against
                            // that finished setup.
                            StartCoroutine(IeStoryChapter1Scene11aPart4());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 6)
                        {
                            SetQuestIcon("Get the flower", new Vector3(0f, -4.57f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 8)
                        {
                            SetQuestIcon("Get the flower", new Vector3(0f, -4.57f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 10)
                        {
                            // Part 10 keeps entry 6 instead of entry 5 and has its own label
                            // position. The code below then switches off one grandchild of entry 6
                            // before the coroutine starts.
                            SetQuestIcon("Meet Flora", new Vector3(2.57f, -3.75f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 6)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // Walks to the first child of entry 6's second child and switches it
                            // off. Entry 6 needs at least two children, and the second needs at
                            // least one. Scene 13 part 2 switches this same object off again on
                            // the path where Rondo is not alive.
                            MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                            StartCoroutine(IeStoryChapter1Scene11bPart4());
                        }

                        break;
                    case 12:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Meet Abraham", new Vector3(-5.84f, -1.44f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                // Scene 12 part 1 keeps two entries, 5 and 6, and leaves both as
                                // they were. Every other entry is hidden.
                                if (i != 5 && i != 6)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }

                        break;
                    case 13:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Meet Flora", new Vector3(2.39f, -4.04f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            // IsRondoAlive is compared with 1 exactly, so any other value (0, 2 or
                            // -1) takes the else path, which uses entry 6. For example, with
                            // StoryPart 2 and IsRondoAlive 0, all entries but 6 are hidden and
                            // entry 6's children are toggled as shown in the else block.
                            if (MainBuildingManager.manager.Player.CharacterInfo.IsRondoAlive == 1)
                            {
                                for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                                {
                                    if (i != 5)
                                    {
                                        MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                    }
                                }
                                // After the other entries are hidden, this re-arranges entry 5's
                                // children. The fourth child is switched on, the third is switched
                                // off, and the first child of each of children 1 and 0 is switched
                                // off. Entry 5 needs at least four children, and its children 0
                                // and 1 each need at least one.
                                MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(3).gameObject.SetActive(true);
                                MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(2).gameObject.SetActive(false);
                                MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                                MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                            }
                            else
                            {
                                for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                                {
                                    if (i != 6)
                                    {
                                        MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                    }
                                }
                                // The not-alive path toggles entry 6 instead. It switches on child
                                // 1's second child, switches off child 1's first child and
                                // switches on child 2's first child. Entry 6 therefore needs at
                                // least three children.
                                MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                                MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                                MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            // Part 3 never sets IsAvailableMoveScene, so the flag keeps the value
                            // from before the call. Each path switches off one child of its kept
                            // entry and then starts its own coroutine: 3a when Rondo is alive, 3b
                            // when not.
                            SetQuestIcon("Meet Flora", new Vector3(2.39f, -4.04f, 0f));
                            if (MainBuildingManager.manager.Player.CharacterInfo.IsRondoAlive == 1)
                            {
                                for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                                {
                                    if (i != 5)
                                    {
                                        MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                    }
                                }
                                MainBuildingManager.manager.StoryObjectChapter1[5].transform.GetChild(3).gameObject.SetActive(false);
                                StartCoroutine(IeStoryChapter1Scene13Part3a());
                            }
                            else
                            {
                                for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                                {
                                    if (i != 6)
                                    {
                                        MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                    }
                                }
                                MainBuildingManager.manager.StoryObjectChapter1[6].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                                StartCoroutine(IeStoryChapter1Scene13Part3b());
                            }
                        }

                        break;
                    case 14:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Scene 14 part 1 keeps entry 8 only, then starts its coroutine once
                            // the flag and the hiding are done.
                            SetQuestIcon("Chase stranger", new Vector3(2.16f, 5.24f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 8)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene14Part1());
                        }

                        break;
                    case 17:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Ask Abraham about Dorzan", new Vector3(-5.84f, -1.44f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 9)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            // Unlike part 1, part 2 of scene 17 does not set IsAvailableMoveScene.
                            // The flag keeps its earlier value while the part-2 coroutine runs.
                            // Both parts keep entry 9.
                            SetQuestIcon("Ask Athlor about Dorzan", new Vector3(6.59f, 5.54f, 0f));
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 9)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene17Part2());
                        }

                        break;
                    case 18:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Ask Athlor about Dorzan", new Vector3(6.59f, 5.54f, 0f));
                            // Scene 18 parts 1 and 2 set the flag to false, and part 3 sets it to
                            // true. All three keep entry 10. In part 1 the flag is set before the
                            // hide loop, in part 2 after it. Neither order changes the result,
                            // since nothing reads the flag in between.
                            MainBuildingManager.manager.IsAvailableMoveScene = false;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 10)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene18Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Fight Rhazien Shade", new Vector3(6.59f, 5.54f, 0f));
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 10)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            MainBuildingManager.manager.IsAvailableMoveScene = false;
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            SetQuestIcon("Help old woman", new Vector3(-5.9f, 0.63f, 0f));
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 10)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            StartCoroutine(IeStoryChapter1Scene18Part3());
                        }

                        break;
                    case 19:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Help old woman", new Vector3(-5.9f, 0.63f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            // Scene 19 parts 1 and 2 keep entry 11 and set the same icon animation
                            // index as scene 11. Part 2 also starts its coroutine.
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 11)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            // Part 2 changes both the label and its x position (-6.69 instead of
                            // -5.9) compared with part 1.
                            SetQuestIcon("Kill the Demon", new Vector3(-6.69f, 0.63f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 11)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene19Part2());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            SetQuestIcon("Kill the Demon", new Vector3(-6.69f, 0.63f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            questIconMapV2.transform.GetChild(1).GetChild(0).GetComponent<IconInformationScript>().IndexPositionAnimation = 2;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                // Part 3 hides every entry and starts nothing here. For this step,
                                // the coroutine is started only in the NadyaRoshe house branch of
                                // scene 19.
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }

                        break;
                    case 20:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Meet the Mayor", new Vector3(4.26f, -0.02f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 12)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene20Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Meet the Mayor", new Vector3(4.26f, -0.02f, 0f));
                            // Scene 20 parts 2 and 3 set the flag to false, and parts 1, 4 and 5
                            // set it to true. Parts 2, 4 and 5 keep entry 13, part 1 keeps entry
                            // 12, and part 3 keeps both.
                            MainBuildingManager.manager.IsAvailableMoveScene = false;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 13)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            SetQuestIcon("Help Larry", new Vector3(2.78f, -3.86f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = false;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 13 && i != 12)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene20Part3());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                        {
                            SetQuestIcon("Meet the Mayor", new Vector3(2.78f, -0.13f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 13)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene20Part4());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 5)
                        {
                            SetQuestIcon("Meet the Mayor", new Vector3(2.78f, -0.13f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 13)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // Part 5 keeps entry 13 like part 4 but starts a different coroutine,
                            // IeStoryChapter1Scene20bPart1.
                            StartCoroutine(IeStoryChapter1Scene20bPart1());
                        }

                        break;
                    case 21:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Scene 21 part 1 keeps entry 13 and starts its coroutine. Any other
                            // part of scene 21 leaves everything unchanged.
                            SetQuestIcon("Visit inn", new Vector3(5.73f, 3f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 13)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene21Part1());
                        }
                        
                        break;
                    case 22:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Both scene-22 parts here hide every entry. Part 1 starts its
                            // coroutine. Part 2 only relabels, and its coroutine is started in the
                            // inn branch.
                            SetQuestIcon("Visit inn", new Vector3(5.73f, 3f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                            StartCoroutine(IeStoryChapter1Scene22Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Visit inn", new Vector3(5.73f, 3f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }

                        break;
                    case 24:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // In scene 24, parts 1 and 2 keep entry 14 and parts 3 and 4 keep
                            // entry 15. Parts 2 and 4 start coroutines, while parts 1 and 3 only
                            // set the label and the flag.
                            SetQuestIcon("Talk to Fernando", new Vector3(4.37f, -0.07f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 14)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Talk to Athlor", new Vector3(6.41f, 5.37f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 14)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene24Part2());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            SetQuestIcon("Talk to Athlor", new Vector3(6.41f, 5.37f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 15)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                        {
                            SetQuestIcon("Talk to Abraham", new Vector3(-5.34f, -1.49f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 15)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene24Part4());
                        }

                        break;
                    case 25:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Scene 25 keeps entry 16 in both parts. Part 2 changes the label to
                            // the exit position and starts its coroutine.
                            SetQuestIcon("Talk to Abraham", new Vector3(-5.34f, -1.49f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 16)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Go Outside", new Vector3(-0.1f, -4.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 16)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene25Part2());
                        }

                        break;
                    case 26:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Scene 26 part 1 hides every entry and starts nothing, leaving only
                            // the label and the flag.
                            SetQuestIcon("Go outside", new Vector3(-0.1f, -4.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }

                        break;
                    default:
                        // MainBuilding1's default hides every entry first, whatever the scene.
                        // Unlike the other three buildings' defaults, it sets IsAvailableMoveScene
                        // only in the two matched branches below. For scene 9: everything is
                        // hidden, DisableQuestIcon runs and the flag is unchanged. For scene 6
                        // part 1: everything is hidden, no icon call is made and the flag is
                        // unchanged.
                        for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                        {
                            MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                        }
                        if (_scene == 6)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Battle using Tower", new Vector3(-0.1f, -4.42f, 0f));
                                // Battle music starts only for scene 6 part 2. The icon is set
                                // first and the flag last in this branch.
                                AudioScript.audio.PlayBattleBGM();
                                MainBuildingManager.manager.IsAvailableMoveScene = true;
                            }
                        }
                        else if (_scene == 28)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Fight Damien Trevil", new Vector3(-0.1f, -4.42f, 0f));
                                MainBuildingManager.manager.IsAvailableMoveScene = true;
                            }
                        }
                        else
                        {
                            // DisableQuestIcon is reached only for scene numbers this chain does
                            // not list. A listed scene with an unmatched part (such as 28 with
                            // part 2) calls neither SetQuestIcon nor DisableQuestIcon, so the icon
                            // stays as it was.
                            DisableQuestIcon();
                        }

                        break;
                }
            }
            else if (MainBuildingManager.manager.name == "MainBuilding1-Inn")
            {
                switch (_scene)
                {
                    case 22:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            // The inn handles only scene 22 with its own case. Part 2 keeps entry
                            // 0 and starts the part-2 coroutine. Any other part of scene 22 falls
                            // through the if and changes nothing, because this case never reaches
                            // the default below.
                            SetQuestIcon("Visit inn", new Vector3(3f, -1.09f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene22Part2());
                        }

                        break;
                    default:
                        // The inn default hides every entry and sets the flag to true before
                        // looking at the scene. Both therefore happen for every scene other than
                        // 22, even when no label matches. Every label in this chain uses the same
                        // position, (0.28, -3.05).
                        for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                        {
                            MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                        }
                        MainBuildingManager.manager.IsAvailableMoveScene = true;
                        // The chain lists scenes 6, 7, 8, 11, 12, 13, 17, 19, 20, 24, 25, 26 and
                        // 28. Scene 11 with part 3 is a listed scene with an unmatched part:
                        // objects are hidden and the flag is set to true, but the icon is left
                        // unchanged. An unlisted scene such as 9 calls DisableQuestIcon.
                        if (_scene == 6)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Battle using Tower", new Vector3(0.28f, -3.05f, 0f));
                                // Battle music starts only for scene 6 part 2. In the inn, the
                                // flag was already set to true above.
                                AudioScript.audio.PlayBattleBGM();
                            }
                        }
                        else if (_scene == 7)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 8)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy some Potion", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 11)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Get the flower", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                            {
                                SetQuestIcon("Meet Rondo", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 6)
                            {
                                SetQuestIcon("Get the flower", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 8)
                            {
                                SetQuestIcon("Get the flower", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 10)
                            {
                                SetQuestIcon("Meet Flora", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 12)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Meet Abraham", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 13)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Meet Flora", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 17)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Ask Abraham about Dorzan", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 19)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Help old woman", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                            {
                                SetQuestIcon("Kill the demon", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 20)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Meet the Mayor", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 24)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Fernando", new Vector3(0.28f, -3.05f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                            {
                                SetQuestIcon("Talk to Athlor", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 25)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Abraham", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 26)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Go outside", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else if (_scene == 28)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Fight Damien Trevil", new Vector3(0.28f, -3.05f, 0f));
                            }
                        }
                        else
                        {
                            DisableQuestIcon();
                        }

                        break;
                }
            }
            else if (MainBuildingManager.manager.name == "MainBuilding1-AbrahamHouse")
            {
                // Abraham's house gives its own cases to scenes 5, 6, 12 and 13. Every other scene
                // goes to the default at the end of this switch.
                switch (_scene)
                {
                    case 5:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            // Scene 5 part 2 keeps entry 0 and starts the coroutine that continues
                            // the step begun in MainBuilding1 scene 5 part 1.
                            SetQuestIcon("Follow Abraham", new Vector3(0f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene5Part2());
                        }

                        break;
                    case 6:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Part 1 keeps entries 0 and 1. Part 2 keeps only entry 0 and is the
                            // branch that also starts battle music. Both use the same label and
                            // position.
                            SetQuestIcon("Battle using Tower", new Vector3(3.01f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0 && i != 1)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene6Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Battle using Tower", new Vector3(3.01f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene6Part2());
                            // StartCoroutine runs the coroutine up to its first yield before
                            // returning. The coroutine's opening part therefore runs before
                            // PlayBattleBGM is called.
                            AudioScript.audio.PlayBattleBGM();
                        }

                        break;
                    case 12:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Meet Abraham", new Vector3(0f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 2)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // Part 1 keeps entry 2 and switches on the first child of its third
                            // child. Entry 2 needs at least three children, and the third needs at
                            // least one.
                            MainBuildingManager.manager.StoryObjectChapter1[2].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Meet Abraham", new Vector3(0f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 2)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene12Part2());
                        }

                        break;
                    case 13:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Scene 13 part 1 keeps entry 2 and starts the part-1 coroutine. Part
                            // 2 hides every entry and starts nothing, while MainBuilding1 handles
                            // its own scene 13 part 2.
                            SetQuestIcon("Meet Flora", new Vector3(3.01f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 2)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene13Part1());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Meet Flora", new Vector3(3.01f, 0.42f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }

                        break;
                    default:
                        // Same pattern as the inn default: every entry is hidden and the flag is
                        // set to true for every scene that reaches it. All labels here use the
                        // position (3.01, 0.42). Scenes 6 and 13 are absent from this chain
                        // because their cases above take them first.
                        for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                        {
                            MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                        }
                        MainBuildingManager.manager.IsAvailableMoveScene = true;
                        // A listed scene with an unmatched part leaves the icon unchanged. Only
                        // scene numbers missing from the chain reach DisableQuestIcon.
                        if (_scene == 7)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 8)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy some Potion", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 11)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Get the flower", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                            {
                                SetQuestIcon("Meet Rondo", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 6)
                            {
                                SetQuestIcon("Get the flower", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 8)
                            {
                                SetQuestIcon("Get the flower", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 10)
                            {
                                SetQuestIcon("Meet Flora", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 12)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Meet Abraham", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 17)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Ask Abraham about Dorzan", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 19)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Help old woman", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                            {
                                SetQuestIcon("Kill the demon", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 20)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Meet the Mayor", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 22)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Visit inn", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 24)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Fernando", new Vector3(3.01f, 0.42f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                            {
                                SetQuestIcon("Talk to Athlor", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 25)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Abraham", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 26)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Go outside", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else if (_scene == 28)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Fight Damien Trevil", new Vector3(3.01f, 0.42f, 0f));
                            }
                        }
                        else
                        {
                            DisableQuestIcon();
                        }
                        
                        break;
                }
            }
            else if (MainBuildingManager.manager.name == "MainBuilding1-NadyaRosheHouse")
            {
                // The NadyaRoshe house gives its own cases to scenes 19 and 20. Every other scene
                // goes to the default.
                switch (_scene)
                {
                    case 19:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            // Part 1 hides every entry and points the label at this house's exit
                            // position, (-0.14, -5.37).
                            SetQuestIcon("Help old woman", new Vector3(-0.14f, -5.37f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                        {
                            // Part 3 sets the flag to false and keeps entry 0. Its label uses its
                            // own position, (0, 8.01), and the scene-19 part-3 coroutine starts
                            // last.
                            SetQuestIcon("Kill the demon", new Vector3(0f, 8.01f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = false;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            StartCoroutine(IeStoryChapter1Scene19Part3());
                        }
                        else
                        {
                            // This is the only explicit case with a catch-all. Any scene-19 part
                            // other than 1 or 3 hides every entry and calls DisableQuestIcon,
                            // instead of leaving things unchanged as the other cases do.
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                            DisableQuestIcon();
                        }

                        break;
                    case 20:
                        if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                        {
                            SetQuestIcon("Go outside", new Vector3(-0.14f, -5.37f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                if (i != 0)
                                {
                                    MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                                }
                            }
                            // Scene 20 part 1 keeps entry 0 and starts the house-specific
                            // coroutine. Part 2 hides every entry and only relabels.
                            StartCoroutine(IeStoryChapter1Scene20Part1NadiaRosheHouse());
                        }
                        else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                        {
                            SetQuestIcon("Meet the Mayor", new Vector3(-0.14f, -5.37f, 0f));
                            MainBuildingManager.manager.IsAvailableMoveScene = true;
                            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                            {
                                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                            }
                        }

                        break;
                    default:
                        // Same pattern as the other house defaults: every entry is hidden and the
                        // flag is set to true for any scene reaching this point. All labels use
                        // (-0.14, -5.37).
                        for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
                        {
                            MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
                        }
                        MainBuildingManager.manager.IsAvailableMoveScene = true;
                        if (_scene == 6)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Battle using Tower", new Vector3(-0.14f, -5.37f, 0f));
                                AudioScript.audio.PlayBattleBGM();
                            }
                        }
                        else if (_scene == 7)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy 10 Wood and 30 Stone at Resource Shop", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 8)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Buy some Potion", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 11)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Get the flower", new Vector3(-0.14f, -5.37f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                            {
                                SetQuestIcon("Meet Rondo", new Vector3(-0.14f, -5.37f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 6)
                            {
                                SetQuestIcon("Get the flower", new Vector3(-0.14f, -5.37f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 8)
                            {
                                SetQuestIcon("Get the flower", new Vector3(-0.14f, -5.37f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 10)
                            {
                                SetQuestIcon("Meet Flora", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 12)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Meet Abraham", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 13)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Meet Flora", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 17)
                        {
                            // Here scene 17 tests StoryPart 2, while the other buildings' defaults
                            // test part 1 for scene 17.
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Ask Abraham about Dorzan", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 22)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                            {
                                SetQuestIcon("Visit inn", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 24)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Fernando", new Vector3(-0.14f, -5.37f, 0f));
                            }
                            else if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 3)
                            {
                                SetQuestIcon("Talk to Athlor", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 25)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Talk to Abraham", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 26)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Go outside", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else if (_scene == 28)
                        {
                            if (MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 1)
                            {
                                SetQuestIcon("Fight Damien Trevil", new Vector3(-0.14f, -5.37f, 0f));
                            }
                        }
                        else
                        {
                            // Reached only for scene numbers this chain does not list. Listed
                            // scenes with unmatched parts leave the icon unchanged.
                            DisableQuestIcon();
                        }
                        
                        break;
                }
            }
        }
        else
        {
            // Any chapter other than 1 clears every chapter-1 story object and the quest icon.
            // IsAvailableMoveScene is not touched on this path.
            for (int i = 0; i < MainBuildingManager.manager.StoryObjectChapter1.Length; i++)
            {
                MainBuildingManager.manager.StoryObjectChapter1[i].SetActive(false);
            }
            DisableQuestIcon();
        }
    }
}
