/*
 * Runs the loading screen between scenes. On Start it finds whichever previous manager still
 * exists, records that manager's object name and menu status, destroys it, fades in, and then
 * chooses the next scene from that name and status pair. The scene loads asynchronously with
 * activation held back while the dots advance. It then fades out and activates the scene. The
 * object survives the switch long enough to place the player using the previous name, then
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenManager : MonoBehaviour
{
    public static LoadingScreenManager manager;
    // ui
    [SerializeField]
    private Text LoadingTxt;
    [SerializeField]
    private Animator WhiteScreenAnim;

    // get prev scene
    private string prevScene = string.Empty;
    private string prevStatus = string.Empty;

    // start
    void Awake()
    {
        // When an instance already exists, only that old component is destroyed, and the static
        // reference then points at this one.
        if (manager != null)
            Destroy(manager);
        manager = this;
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // validate manager
        CheckAllManager();

        // Fade value 0 is set, then there is a 0.6 second wait before the next scene is chosen and
        // loading begins.
        WhiteScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(0.6f);
        MoveToNextScene(prevScene, prevStatus);
    }

    // check
    void CheckAllManager()
    {
        // Managers are checked in this order and only the first non-null one is recorded and
        // destroyed.
        if (MainMenuManager.manager != null)
        {
            MainMenuManager tempMenu = MainMenuManager.manager;
            SetManager(tempMenu.name, tempMenu.MenuStatus, tempMenu.gameObject);
        }
        else if (CreateCharacterManager.manager != null)
        {
            CreateCharacterManager tempCreate = CreateCharacterManager.manager;
            SetManager(tempCreate.name, tempCreate.MenuStatus, tempCreate.gameObject);
        }
        else if (InGameManager.manager != null)
        {
            InGameManager tempMain = InGameManager.manager;
            SetManager(tempMain.name, tempMain.MenuStatus, tempMain.gameObject);
        }
        else if (MainBuildingManager.manager != null)
        {
            MainBuildingManager tempMain = MainBuildingManager.manager;
            SetManager(tempMain.name, tempMain.MenuStatus, tempMain.gameObject);
        }
    }

    // move to next scene
    void MoveToNextScene(string _prevScene, string _prevStatus)
    {
        // The EventSystem is turned off so no UI input is handled while the screen is up.
        GameObject.Find("EventSystem").SetActive(false);
        // Each branch maps the previous name plus status to a target scene. A pair with no
        // matching branch starts no load.
        if (_prevScene == "MainMenu")
        {
            if (_prevStatus == "Start")
            {
                StartCoroutine(IeLoadNextScene("CreateCharacter"));
            }
            else if (_prevStatus.Contains("Load"))
            {
                // A loaded save goes to the character's stored last location instead of a fixed
                // scene.
                StartCoroutine(IeLoadNextScene(DatabaseManager.manager.Character.LastLocation));
            }
        }
        else if (_prevScene == "CreateCharacter")
        {
            if (_prevStatus == "Sign")
            {
                StartCoroutine(IeLoadNextScene("InGame-Greenland"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
        else if (_prevScene == "InGame-Greenland")
        {
            if (_prevStatus == "MainBuilding1")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1"));
            }
            else if (_prevStatus == "MainBuilding2")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding2"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
        else if (_prevScene == "MainBuilding1-Inn")
        {
            if (_prevStatus == "MainBuilding1")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1"));
            }
            else if (_prevStatus == "Greenland")
            {
                StartCoroutine(IeLoadNextScene("InGame-Greenland"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
        else if (_prevScene == "MainBuilding1-NadyaRosheHouse")
        {
            if (_prevStatus == "MainBuilding1")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
        else if (_prevScene == "MainBuilding1-AbrahamHouse")
        {
            if (_prevStatus == "MainBuilding1")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
        else if (_prevScene.Contains("MainBuilding"))
        {
            if (_prevStatus == "Greenland")
            {
                StartCoroutine(IeLoadNextScene("InGame-Greenland"));
            }
            else if (_prevStatus == "ShopMainBuilding2")
            {
                StartCoroutine(IeLoadNextScene("ShopMainBuilding2"));
            }
            else if (_prevStatus == "MainBuilding2")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding2"));
            }
            else if (_prevStatus == "MainBuilding1Inn")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1-Inn"));
            }
            else if (_prevStatus == "MainBuilding1NadyaRosheHouse")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1-NadyaRosheHouse"));
            }
            else if (_prevStatus == "MainBuilding1AbrahamHouse")
            {
                StartCoroutine(IeLoadNextScene("MainBuilding1-AbrahamHouse"));
            }
            else if (_prevStatus == "MainMenu")
            {
                StartCoroutine(IeLoadNextScene("MainMenu"));
            }
        }
    }

    IEnumerator IeLoadNextScene()
    {
        while (true)
        {
            LoadingTxt.text = "Loading";
            yield return new WaitForSeconds(0.4f);
            for (int j = 0; j < 3; j++)
            {
                LoadingTxt.text += '.';
                yield return new WaitForSeconds(4 / (j + 1) * .15f);
            }
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Loads the target scene with activation held off and advances the "Loading" dots as progress
    /// crosses fixed thresholds. It then fades out, activates the scene, and places the player by
    /// the previous scene's name.
    /// </summary>
    IEnumerator IeLoadNextScene(string _nextScene)
    {
        // start loading next scene
        AsyncOperation async = SceneManager.LoadSceneAsync(_nextScene, LoadSceneMode.Single);
        // do not allow scene to active
        async.allowSceneActivation = false;

        // index
        int indexLoading = 0;
        // validate progress
        while (async.progress < 0.9f || indexLoading != 3)
        {
            // checkpoint animation
            if (async.progress > 0.675f && indexLoading == 2)
            {
                LoadingTxt.text = "Loading...";
                indexLoading++;
                yield return new WaitForSeconds(0.5f);
            }
            else if (async.progress > 0.45f && indexLoading == 1)
            {
                LoadingTxt.text = "Loading..";
                indexLoading++;
                yield return new WaitForSeconds(0.5f);
            }
            else if (async.progress > 0.225f && indexLoading == 0)
            {
                LoadingTxt.text = "Loading.";
                indexLoading++;
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // Between dot steps, plain "Loading" is written every frame until progress passes
                // the next threshold.
                LoadingTxt.text = "Loading";
                yield return null;
            }
        }

        // Fade value 2 is set and given 0.5 seconds before the scene is allowed to activate.
        WhiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(0.5f);

        // The switch happens after this frame. DontDestroyOnLoad keeps this object and its
        // coroutine alive through the Single-mode unload, so the code below can still run in the
        // new scene.
        async.allowSceneActivation = true;
        // do not destroy this object anymore
        DontDestroyOnLoad(gameObject);
        yield return new WaitForEndOfFrame();
        Camera.main.GetComponent<AudioListener>().enabled = false;
        // move to prev location
        if (_nextScene == "InGame-Greenland")
        {
            // Waits one physics step at a time until the manager exists.
            while (InGameManager.manager == null)
                yield return new WaitForFixedUpdate();

            // The previous manager's name is passed so the new scene can choose where the player
            // appears.
            InGameManager.manager.SetPlayerLocation(prevScene);
        }
        else if (_nextScene.Contains("MainBuilding"))
        {
            if (MainBuildingManager.manager == null)
                yield return new WaitForFixedUpdate();

            // Same placement step for any scene whose name contains "MainBuilding".
            MainBuildingManager.manager.SetPlayerLocation(prevScene);
        }

        // The object removes itself once the player has been placed.
        Destroy(gameObject);
    }

    // setter
    void SetManager(string _prevScene, string _prevMenuStatus, GameObject _prevManager)
    {
        // The values are copied before the manager's object is destroyed, so they outlive it.
        prevScene = _prevScene;
        prevStatus = _prevMenuStatus;
        Destroy(_prevManager);
    }
}
