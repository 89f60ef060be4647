/*
 * Reacts to trigger volumes the player walks into, matching first on the volume's tag and then on
 * its GameObject name. NextArea volumes play a sound and ask the active scene's UI manager to
 * change area or open a shop or panel. InteractArea volumes named with Sign show a prompt, which
 * OnTriggerExit hides again. Story volumes set the character's chapter, scene and story part and
 * show the next story UI. Which branch runs depends on whether MainBuildingManager or
 * InGameManager is non-null.
 */
using UnityEngine;

public class PlayerDetectionColliderScript : MonoBehaviour
{
    /// <summary>
    /// Only the first matching branch runs, and tags other than NextArea, InteractArea and Story
    /// are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {     
        if (other.tag == "NextArea")
        {
            // MainBuildingManager takes precedence here, and the InGameManager branch is reached
            // only when it is null.
            if(MainBuildingManager.manager != null)
            {
                // Transitions happen only while the menu status contains Play, so entering a gate
                // during any other status does nothing.
                if(MainBuildingManager.manager.MenuStatus.Contains("Play"))
                {                    
                    // Matching is by exact GameObject name, so a renamed gate in the scene no
                    // longer triggers anything.
                    if(other.name == "NextArea-ShopMainBuilding2" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterShopMainBuilding2();
                    }
                    else if(other.name == "NextArea-MainBuilding2" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterMainBuilding2();
                    }
                    else if(other.name == "NextArea-InGame" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        // Gate-style areas open the animator on their NextAreaScript before the
                        // transition, so these objects must carry that component.
                        other.GetComponent<NextAreaScript>().GateAnim.SetBool("IsOpen", true);
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterWorldGame();
                    }
                    else if(other.name == "NextArea-SaveGate" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        other.GetComponent<NextAreaScript>().GateAnim.SetBool("IsOpen", true);
                        AudioScript.audio.PlayGate();
                        // The gate's position and its animator are both handed to the save-game
                        // button handler.
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickOpenSaveGame(other.transform.position, other.GetComponent<NextAreaScript>().GateAnim);
                    }
                    else if(other.name == "NextArea-ItemShop" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        // Shop areas play no gate sound and pass only the trigger position to
                        // their button handler.
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickPotionShop(other.transform.position);
                    }
                    else if(other.name == "NextArea-WeaponShop" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickWeaponShop(other.transform.position);
                    }
                    else if(other.name == "NextArea-ArmorShop" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickArmorShop(other.transform.position);
                    }
                    else if(other.name == "NextArea-ResourceShop" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickResourceShop(other.transform.position);
                    }
                    else if(other.name == "NextArea-MainBuilding1" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        // MainBuilding1, its Inn and its houses each play the gate sound before
                        // calling the matching UI manager entry method.
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterMainBuilding1();
                    }
                    else if(other.name == "NextArea-MainBuilding1Inn" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterMainBuilding1Inn();
                    }
                    else if(other.name == "NextArea-MainBuilding1NadyaRosheHouse" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterMainBuilding1NadyaRosheHouse();
                    }
                    else if(other.name == "NextArea-MainBuilding1AbrahamHouse" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        MainBuildingManager.manager.UIManager.EnterMainBuilding1AbrahamHouse();
                    }
                    else if(other.name == "NextArea-RestArea" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        // The rest area rings a bell instead of playing the gate sound.
                        AudioScript.audio.PlayBell();
                        MainBuildingManager.manager.UIManager.ButtonScript.ClickOpenInn(other.transform.position);
                    }
                    else if(other.name == "NextArea-SecondFloor")
                    {
                        // Unlike every other NextArea case, the second-floor stair fires without
                        // checking IsAvailableMoveScene.
                        AudioScript.audio.PlayStair();
                        MainBuildingManager.manager.UIManager.EnterSecondFloorNadyaRosheHouse();
                    }
                    else if(other.name == "NextArea-FirstFloor" && MainBuildingManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayStair();
                        MainBuildingManager.manager.UIManager.EnterFirstFloorNadyaRosheHouse();
                    }
                }
            }
            else if(InGameManager.manager != null)
            {
                if(InGameManager.manager.MenuStatus.Contains("Play"))
                {
                    // In-game scenes lead back only to the two main buildings, chosen by the
                    // number 1 or 2.
                    if(other.name == "NextArea-MainBuilding1" && InGameManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        InGameManager.manager.UIManager.EnterMainBuilding(1);
                    }
                    else if(other.name == "NextArea-MainBuilding2" && InGameManager.manager.IsAvailableMoveScene)
                    {
                        AudioScript.audio.PlayGate();
                        InGameManager.manager.UIManager.EnterMainBuilding(2);
                    }
                }
            }
        } 
        else if(other.tag == "InteractArea")
        {
            if(MainBuildingManager.manager != null)
            {
                if(other.name.Contains("Sign"))
                {
                    // Objects named with Sign must carry InteractAreaScript, since its fields are
                    // read without a null check.
                    InteractAreaScript interact = other.GetComponent<InteractAreaScript>();
                    MainBuildingManager.manager.UIManager.ButtonScript.ShowInteractArea(interact.InteractKind, interact.InteractType);
                }
            }
            else if(InGameManager.manager != null)
            {
                if(other.name.Contains("Sign"))
                {
                    InteractAreaScript interact = other.GetComponent<InteractAreaScript>();
                    InGameManager.manager.UIManager.ButtonScript.ShowInteractArea(interact.InteractKind, interact.InteractType);
                }
            }
        }
        else if(other.tag == "Story")
        {
            // Story checks InGameManager first, the reverse of the other branches.
            if(InGameManager.manager != null)
            {
                // This sets chapter 1, scene 2, part 2 (written 1-2-2 below) with no check of the
                // current story position.
                if(other.name == "Collider-BasicWeapon")
                {
                    // Disabling the collider stops this trigger from firing again on a later entry
                    // in this scene.
                    other.enabled = false;
                    InGameManager.manager.Player.CharacterInfo.Chapter = 1;
                    InGameManager.manager.Player.CharacterInfo.Scene = 2;
                    InGameManager.manager.Player.CharacterInfo.StoryPart = 2;
                    InGameManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Chapter1Scene3" &&
                        InGameManager.manager.Player.CharacterInfo.Chapter == 1 &&
                        InGameManager.manager.Player.CharacterInfo.Scene == 2 &&
                        InGameManager.manager.Player.CharacterInfo.StoryPart == 2)
                {
                    // This fires only when the story sits exactly at 1-2-2; otherwise the collider
                    // stays enabled and can fire later.
                    other.enabled = false;
                    InGameManager.manager.Player.CharacterInfo.Chapter = 1;
                    InGameManager.manager.Player.CharacterInfo.Scene = 2;
                    InGameManager.manager.Player.CharacterInfo.StoryPart = 3;
                    InGameManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Flower")
                {
                    // The flower always moves the story to chapter 1, scene 11, whatever scene it
                    // was in before.
                    other.enabled = false;
                    InGameManager.manager.Player.CharacterInfo.Chapter = 1;
                    InGameManager.manager.Player.CharacterInfo.Scene = 11;
                    // Part 2 becomes part 3 and any other part jumps to 9; for example, arriving
                    // at part 5 gives 1-11-9.
                    if(InGameManager.manager.Player.CharacterInfo.StoryPart == 2)
                        InGameManager.manager.Player.CharacterInfo.StoryPart = 3;
                    else
                        InGameManager.manager.Player.CharacterInfo.StoryPart = 9;

                    InGameManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Chapter1Scene11bPart2")
                {
                    // This case deactivates the whole GameObject instead of only the collider.
                    other.gameObject.SetActive(false);
                    InGameManager.manager.Player.CharacterInfo.Chapter = 1;
                    InGameManager.manager.Player.CharacterInfo.Scene = 11;
                    InGameManager.manager.Player.CharacterInfo.StoryPart = 7;
                    InGameManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Chapter1Scene28Part2")
                {
                    // This sets 1-28-2 without checking the prior state and disables only the
                    // collider.
                    other.enabled = false;
                    InGameManager.manager.Player.CharacterInfo.Chapter = 1;
                    InGameManager.manager.Player.CharacterInfo.Scene = 28;
                    InGameManager.manager.Player.CharacterInfo.StoryPart = 2;
                    InGameManager.manager.UIManager.ShowNextStoryUIScene();
                }
            }
            else if(MainBuildingManager.manager != null)
            {
                // One collider name serves two story points: 1-11-4 moves to part 11, 1-13-2 moves
                // to part 3, and any other position does nothing.
                if(other.name == "Collider-Chapter1Scene11aPart4" &&
                   MainBuildingManager.manager.Player.CharacterInfo.Chapter == 1 &&
                   MainBuildingManager.manager.Player.CharacterInfo.Scene == 11 &&
                   MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 4)
                {
                    // Deactivating the object after the first match stops the other story point
                    // under this name from firing in the same scene load.
                    other.gameObject.SetActive(false);
                    MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
                    MainBuildingManager.manager.Player.CharacterInfo.Scene = 11;
                    MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 11;
                    MainBuildingManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Chapter1Scene11aPart4" &&
                   MainBuildingManager.manager.Player.CharacterInfo.Chapter == 1 &&
                   MainBuildingManager.manager.Player.CharacterInfo.Scene == 13 &&
                   MainBuildingManager.manager.Player.CharacterInfo.StoryPart == 2)
                {
                    other.gameObject.SetActive(false);
                    MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
                    MainBuildingManager.manager.Player.CharacterInfo.Scene = 13;
                    MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 3;
                    MainBuildingManager.manager.UIManager.ShowNextStoryUIScene();
                }
                else if(other.name == "Collider-Chapter1Scene13bPart2")
                {
                    // This trigger needs no prior story state and also lands on 1-13-3.
                    other.gameObject.SetActive(false);
                    MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
                    MainBuildingManager.manager.Player.CharacterInfo.Scene = 13;
                    MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 3;
                    MainBuildingManager.manager.UIManager.ShowNextStoryUIScene();
                }
            }
        }
    }

    /// <summary>
    /// Leaving any InteractArea hides the prompt, including areas without Sign in their name that
    /// never showed one.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(other.tag == "InteractArea")
        {
            if(MainBuildingManager.manager != null)
            {
                // Hiding goes to whichever manager exists, with MainBuildingManager checked first.
                MainBuildingManager.manager.UIManager.ButtonScript.HideInteractArea();
            }
            else if(InGameManager.manager != null)
            {
                InGameManager.manager.UIManager.ButtonScript.HideInteractArea();
            }
        }
    }
}
