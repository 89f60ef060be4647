/*
 * Runs one town or building scene: it holds the scene's player, camera, UI and audio references
 * and exposes them through the static manager so other scripts can reach them. Start resets the
 * menu state, applies the saved volumes, picks music from the story progress or from this object's
 * name, and starts a per-second play-time counter. The menuStatus string it holds is the state
 * that MainBuildingButtonScript checks before each button acts. Scene travel goes through
 * MoveToOtherScene, which records the destination in menuStatus, can copy character data to
 * DatabaseManager, and loads a loading or game-over scene additively; SetPlayerLocation places the
 * player according to the scene they came from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainBuildingManager : MonoBehaviour
{
    /// <summary>
    /// Global access point for the current scene's manager, reassigned in Awake so it always refers
    /// to the latest instance.
    /// </summary>
    public static MainBuildingManager manager;

    private DatabaseManager database;

    [SerializeField]
    private MainBuildingUIScript uiManager;
    [SerializeField]
    private CameraScript cameraManager;
    [SerializeField]
    private PlayerScript player;
    [SerializeField]
    private AudioSource[] ambientSounds;
    [SerializeField]
    private GameObject[] storyObjectChapter1;
    [SerializeField]
    private NPCScript[] npc;
    [SerializeField]
    private StoryNPCScript[] storyNPC;

    /// <summary>
    /// Starts as "Play-Normal"; the button script only accepts play-time input while this contains
    /// "Play", so changing it is what locks or unlocks each UI group.
    /// </summary>
    private string menuStatus = "Play-Normal";
    /// <summary>
    /// Gates every MoveTo* scene change except main menu and game over; other code can switch it
    /// off through IsAvailableMoveScene.
    /// </summary>
    private bool isAvailableMoveScene = true;

    public MainBuildingUIScript UIManager { get { return uiManager; } }

    public CameraScript CameraManager { get { return cameraManager; } }
    
    public string MenuStatus { get { return menuStatus; } set { menuStatus = value; } }

    public PlayerScript Player { get { return player; } }

    public AudioSource[] AmbientSound { get { return ambientSounds;} }

    public GameObject[] StoryObjectChapter1 { get { return storyObjectChapter1; } }

    public bool IsAvailableMoveScene { get { return isAvailableMoveScene; } set { isAvailableMoveScene = value; } }

    public NPCScript[] NPC { get { return npc; } }

    public StoryNPCScript[] StoryNPC { get { return storyNPC; } }

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // When an instance already exists, Destroy(manager) removes the existing component, not
        // this one, and manager is then pointed at this one.
        if (manager != null)
        {
            Destroy(manager);
            manager = this;
        }
        else
        {
            manager = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Reset on each Start so a value left over from an earlier scene never blocks play input.
        menuStatus = "Play-Normal";

        // Must be assigned before LoadVolume, which reads the volumes from it.
        database = DatabaseManager.manager;

        Player.PreparationPlayerAssets();

        LoadVolume();

        // The story check comes first, so chapter 1, scene 6, story part 2 plays the battle music
        // whatever this object is called; a name that matches none of the branches starts no music
        // here.
        if (player.CharacterInfo.Chapter == 1 && player.CharacterInfo.Scene == 6 && player.CharacterInfo.StoryPart == 2)
        {
            AudioScript.audio.PlayBattleBGM();
        }
        else if (manager.name == "MainBuilding1")
        {
            AudioScript.audio.PlayMainBuilding1(ambientSounds);
        }
        else if (manager.name == "MainBuilding1-Inn")
        {
            AudioScript.audio.PlayInnMainBuilding1(ambientSounds);
        }
        else if (manager.name == "MainBuilding1-AbrahamHouse")
        {
            AudioScript.audio.PlayAbrahamHouseMainBuilding1(ambientSounds);
        }
        else if (manager.name == "MainBuilding1-NadyaRosheHouse")
        {
            AudioScript.audio.PlayNadyaRosheMainBuilding1(ambientSounds);
        }
        else if (manager.name == "MainBuilding2")
        {
            AudioScript.audio.PlayMainBuilding2(ambientSounds);
        }
        else if (manager.name == "ShopMainBuilding2")
        {
            AudioScript.audio.PlayShopMainBuilding(ambientSounds);
        }

        // Starts the play-time counter once per scene load.
        TimeCount();
    }

    private void LoadVolume()
    {
        AudioScript.audio.SetBGMVolume(database.BGMVolume);
        AudioScript.audio.SetSFXVolume(database.SFXVolume);
    }

    /// <summary>
    /// UI buttons
    /// </summary>
    public void MoveToGreenland()
    {
        // Travel is refused while the player's status is "Story" or while IsAvailableMoveScene is
        // false.
        if(player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("Greenland", true);
        }
        
    }

    public void MoveToMainBuilding1()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("MainBuilding1", true);
        }
    }

    public void MoveToMainBuilding1Inn()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("MainBuilding1Inn", true);
        }
    }

    public void MoveToMainBuilding1NadyaRosheHouse()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("MainBuilding1NadyaRosheHouse", true);
        }
    }

    public void MoveToMainBuilding1AbrahamHouse()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("MainBuilding1AbrahamHouse", true);
        }
    }

    public void MoveToShopMainBuilding2()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("ShopMainBuilding2", true);
        }
    }

    public void MoveToMainBuilding2()
    {
        if (player.Status != "Story" && isAvailableMoveScene)
        {
            MoveToOtherScene("MainBuilding2", true);
        }
    }

    /// <summary>
    /// Move to other scene
    /// </summary>
    public void MoveToMainMenu()
    {
        // Unlike the building moves, this skips the story and availability checks and does not
        // copy character data to the database.
        MoveToOtherScene("MainMenu", false);
    }

    public void MoveToGameOverScreen()
    {
        // Passing "GameOver" makes MoveToOtherScene load GameOverScreen instead of LoadingScreen.
        MoveToOtherScene("GameOver", false);
    }

    /// <summary>
    /// To save data in database
    /// </summary>
    /// <param name="_slot"></param>
    public void SaveGame(int _slot)
    {
        // The slot is saved together with this manager's GameObject name, so that name is what
        // identifies the scene in the save.
        DatabaseManager.manager.OnSave(_slot, manager.name);
    }

    private void TimeCount()
    {
        StartCoroutine(IeTimeCount());
    }

    /// <summary>
    /// Chooses a spawn point from the pair of this object's name and the previous scene; only x and
    /// y change, the player's z is kept, and a facing animation is played. A pair that matches no
    /// branch leaves the player where they are, but the camera is still moved.
    /// </summary>
    public void SetPlayerLocation(string _prevScene)
    {
        // Example: arriving in MainBuilding1 from "MainBuilding1-Inn" puts the player at (9.71,
        // 0.96) facing forward.
        if (manager.name == "MainBuilding1")
        {
            if (_prevScene == "InGame-Greenland")
            {
                Player.transform.localPosition = new Vector3(
                    0f, -10.8f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            }
            else if (_prevScene == "MainBuilding1-Inn")
            {
                Player.transform.localPosition = new Vector3(
                    9.71f, 0.96f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
            else if (_prevScene == "MainBuilding1-NadyaRosheHouse")
            {
                Player.transform.localPosition = new Vector3(
                    -11.200f, -3.68f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
            else if (_prevScene == "MainBuilding1-AbrahamHouse")
            {
                Player.transform.localPosition = new Vector3(
                    -9.399f, -6.98f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
            }
            else if (_prevScene == "MainMenu")
            {
                // Loading MainBuilding1 from the main menu uses this fixed point, while the Inn
                // and MainBuilding2 branches restore the saved LastPosition instead.
                Player.transform.localPosition = new Vector3(0f, 11.43f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
        }
        else if (manager.name == "MainBuilding1-Inn")
        {
            if (_prevScene == "MainBuilding1")
            {
                Player.transform.localPosition = new Vector3(
                    0f, -1.44f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            }
            else if (_prevScene == "MainMenu")
            {
                Player.transform.localPosition = new Vector3(DatabaseManager.manager.Character.LastPosition.x, 
                    DatabaseManager.manager.Character.LastPosition.y, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
        }
        else if (manager.name == "MainBuilding1-NadyaRosheHouse")
        {
            if (_prevScene == "MainBuilding1")
            {
                Player.transform.localPosition = new Vector3(
                    0.04f, -5.98f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            }
        }
        else if (manager.name == "MainBuilding1-AbrahamHouse")
        {
            if (_prevScene == "MainBuilding1")
            {
                Player.transform.localPosition = new Vector3(
                    4.08f, 0.31f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
            }
        }
        else if (manager.name == "MainBuilding2")
        {
            if (_prevScene == "InGame-Winterland")
            {
                Player.transform.localPosition = new Vector3(
                    -0.391f, -6.123f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveBackward");
            }
            else if (_prevScene == "MainMenu")
            {
                Player.transform.localPosition = new Vector3(DatabaseManager.manager.Character.LastPosition.x,
                    DatabaseManager.manager.Character.LastPosition.y, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveForward");
            }
            else if (_prevScene == "ShopMainBuilding2")
            {
                Player.transform.localPosition = new Vector3(
                    9.416f, -3.061f, Player.transform.localPosition.z);

                Player.GetComponent<PlayerScript>().CharacterAnimation("MoveRight");
            }
        }
        else if (manager.name == "ShopMainBuilding2" && _prevScene == "MainBuilding2")
        {
            Player.transform.localPosition = new Vector3(6.42f, -0.12f, Player.transform.localPosition.z);

            Player.GetComponent<PlayerScript>().CharacterAnimation("MoveLeft");
        }
        //Set camera position
        CameraManager.transform.position = new Vector3(Player.transform.position.x, CameraManager.transform.position.y,
            Player.transform.position.z);
    }

    /// <summary>
    /// Moves the player between the two floors of the house scene; any other location string
    /// changes nothing.
    /// </summary>
    public void SetPlayerPosition(string _location)
    {
        //NadyaRosheHouse 2nd floor
        if (_location == "SecondFloor-NadyaRosheHouse")
        {
            Player.transform.localPosition = new Vector3(3.09f, 7.12f, Player.transform.localPosition.z);
        }
        else if(_location == "FirstFloor-NadyaRosheHouse")
        {
            Player.transform.localPosition = new Vector3(3.12f, -5.109f, Player.transform.localPosition.z);
        } 
        
    }
    /// <summary>
    /// General function
    /// </summary>
    /// <param name="_status"></param>
    /// <param name="_isTakeDataToDatabase"></param>
    private void MoveToOtherScene(string _status, bool _isTakeDataToDatabase)
    {
        // The destination name stays in menuStatus rather than being passed to LoadScene; none of
        // the names used here contains "Play" or equals the other states the button script checks,
        // so its gated handlers stop acting from this point.
        menuStatus = _status;

        if (_isTakeDataToDatabase)
        {
            // Done before the load starts so the database holds the current character state when
            // the next scene reads it.
            DatabaseManager.manager.TakeInGameCharacterData(Player.CharacterInfo);
        }

        // GameObject.Find only returns active objects; turning the EventSystem off stops this
        // scene's UI from taking input while the added scene is loading.
        if (GameObject.Find("EventSystem") != null)
        {
            GameObject.Find("EventSystem").SetActive(false);
        }

        if (_status == "GameOver")
        {
            // Additive loading keeps the current scene loaded beside the new one.
            SceneManager.LoadScene("GameOverScreen", LoadSceneMode.Additive);
        }else
        {
            SceneManager.LoadScene("LoadingScreen", LoadSceneMode.Additive);
        }
    }

    /// <summary>
    /// Loops until the coroutine is stopped, which happens when this object is disabled or
    /// destroyed; WaitForSeconds runs on scaled time, so the count follows Time.timeScale.
    /// </summary>
    private IEnumerator IeTimeCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // Adds one to the character's LastTimeCount for each elapsed second.
            Player.CharacterInfo.LastTimeCount++;
        }
    }
}
