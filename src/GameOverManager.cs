/*
 * Plays the game-over sequence and then loads the MainMenu scene. On start, a coroutine destroys
 * the first scene manager singleton it finds alive and plays the game-over sound. It then sets the
 * white screen's Fade to 0, types "Game Over" letter by letter, waits 6 s, fades out and loads the
 * menu. One left click stops that coroutine and runs a short version instead, which shows the full
 * text and fades straight to the load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour {

    public static GameOverManager manager;

    [SerializeField] Text GameOverTxt;
    [SerializeField] Animator WhiteScreenAnim;

    IEnumerator enumGameOverAnim;

    bool isSkip;

    /// <summary>
    /// A newer instance takes over the static reference, and the earlier component is destroyed.
    /// </summary>
    void Awake() {
        if(manager != null) {
            Destroy(manager);
        }
        manager = this;
    }

    void Start() {
        // The enumerator is kept in a field so Update can stop this exact run with StopCoroutine.
        enumGameOverAnim = IeGameOverAnim();
        StartCoroutine(enumGameOverAnim);
    }

    IEnumerator IeGameOverAnim() {
        print("test");
        // Only the first live manager in the order MainMenu, CreateCharacter, InGame, MainBuilding
        // is destroyed.
        CheckAllManager();
        
        AudioScript.audio.PlayGameOver();
        
        WhiteScreenAnim.SetInteger("Fade", 0);
        GameOverTxt.text = string.Empty;
        yield return new WaitForSeconds(1.3f);
        string word = "Game Over";
        // Timing: the space adds 1 s, every other letter except the last adds 0.05 s, and each
        // letter also waits one frame. The final "r" waits only that frame before the 6 s hold.
        for(int i = 0; i < word.Length; i++) {
            GameOverTxt.text += word[i];
            if(word[i] == ' ') {
                yield return new WaitForSeconds(1f);
            }else if(i < word.Length - 1) {
                yield return new WaitForSeconds(0.05f);
            }
            yield return null;
        }
        yield return new WaitForSeconds(6f);
        WhiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(1f);
        MoveToNextScene();
    }

    void Update() {
        // isSkip lets the skip happen once, so further clicks start no second fade or scene load.
        if(Input.GetMouseButtonDown(0) && !isSkip) {
            StopCoroutine(enumGameOverAnim);
            StartCoroutine(SkipGameOver());
            isSkip = true;
        }
    }

    void CheckAllManager() {
        if(MainMenuManager.manager != null) {
            MainMenuManager manager = MainMenuManager.manager;
            SetManager(manager.gameObject);
        }else if(CreateCharacterManager.manager != null) {
            CreateCharacterManager manager = CreateCharacterManager.manager;
            SetManager(manager.gameObject);
        }else if(InGameManager.manager != null) {
            InGameManager manager = InGameManager.manager;
            SetManager(manager.gameObject);
        }else if(MainBuildingManager.manager != null) {
            MainBuildingManager manager = MainBuildingManager.manager;
            SetManager(manager.gameObject);
        }
    }

    void MoveToNextScene() {
        GameObject.Find("EventSystem").SetActive(false);
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }

    IEnumerator SkipGameOver() {
        GameOverTxt.text = "Game Over";
        yield return new WaitForSeconds(0.1f);
        WhiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(1f);
        MoveToNextScene();
    }

    /// <summary>
    /// Destroys the whole game object of the previous manager, not just its component.
    /// </summary>
    void SetManager(GameObject _prevManager) {
        Destroy(_prevManager);
    }

}
