/*
 * Drives the main menu's screens and transitions: an intro sequence on start, the button menu, and
 * the load, option, credits and exit panels. Each is shown and hidden by toggling GameObjects and
 * Animator parameters inside timed coroutines. Public methods are button handlers that play the
 * click sound and start a coroutine. The coroutines chain: each panel's show routine starts
 * IeHideMainMenu, and each return routine starts IeShowMainMenu. isBtnEnable and
 * MainMenuManager.manager.MenuStatus are shared state: routines clear the flag while animating,
 * then set the status string and set the flag again once the animation is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIScript : MonoBehaviour
{

    /* REFERENCE */
    // MAIN MENU OBJECTS //
    [SerializeField]
    private GameObject MainMenuObj;
    [SerializeField]
    private GameObject MainMenuButtonObj;
    [SerializeField]
    private GameObject OptionObj;
    [SerializeField]
    private GameObject LoadObj;
    [SerializeField]
    private GameObject CreditsObj;
    [SerializeField]
    private GameObject ExitObj;

    // ANIMATION FROM MAIN MENU //
    [SerializeField]
    private Animator BackgroundAnim;
    [SerializeField]
    private Animator LogoAnim;
    [SerializeField]
    private Animator WhiteScreenAnim;
    [SerializeField]
    private Animator BlackScreenAnim;

    // ANIMATION FROM LOAD SCENE //
    [SerializeField]
    private Animator LoadBarAnim;
    [SerializeField]
    private Animator LoadPos1Anim;
    [SerializeField]
    private Animator LoadPos2Anim;
    [SerializeField]
    private Animator LoadPos3Anim;
    [SerializeField]
    private Animator LoadHomeBtnAnim;

    // ANIMATION FROM CREDITS MENU //
    [SerializeField]
    private Animator CreditsAnim;

    /// <summary>
    /// False while a transition is animating and true again at the end of each show routine. In
    /// this class only ShowMainMenuScreen checks it; other code can read it through IsBtnEnable.
    /// </summary>
    private bool isBtnEnable;
    public bool IsBtnEnable { get { return isBtnEnable; } }

    /// <summary>
    /// Handle to the pending delayed test sound, kept so PlayTestSound can cancel it before
    /// starting a new one.
    /// </summary>
    private IEnumerator EnumPlayTestSound;


    [SerializeField]
    private Animator Logo1Anim;
    [SerializeField]
    private Animator Logo2Anim;
    [SerializeField]
    private Animator StartTextAnim;
    [SerializeField]
    private Animator StartButtonAnim;
    [SerializeField]
    private Animator LoadButtonAnim;
    [SerializeField]
    private Animator OptionButtonAnim;
    [SerializeField]
    private Animator CreditsButtonAnim;
    [SerializeField]
    private Animator ShareButtonAnim;

    /// <summary>
    /// Parallel arrays indexed by save slot. PrepareLoadMenu takes objLoadData.Length as the slot
    /// count, so each Text and Image array needs at least that many entries.
    /// </summary>
    [SerializeField]
    private GameObject[] objLoadData;
    [SerializeField]
    private Text[] txtLoadName;
    [SerializeField]
    private Text[] txtLoadChapter;
    [SerializeField]
    private Text[] txtLoadLevel;
    [SerializeField]
    private Text[] txtLoadDate;
    [SerializeField]
    private Image[] imgLoadChar;
    /// <summary>
    /// Indexed by class and gender: 0 male Swordman, 1 female Swordman, 2 male Archer, 3 female
    /// Archer.
    /// </summary>
    [SerializeField]
    private Sprite[] spriteListCharacterImg;


    [SerializeField]
    private Animator OptionMenuAnim;

    /// <summary>
    /// Current credits page, kept within 0..3 by NextCredits and PrefCredits and reset to 0 each
    /// time the credits open.
    /// </summary>
    private int creditsIndex = 0;

    [SerializeField]
    private Animator ExitMenuAnim;
    /// <summary>
    /// MenuStatus saved when the exit dialog opens, and restored by IeHideExitMenu when the dialog
    /// is closed.
    /// </summary>
    private string tempStatus;





    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. Every panel except the main menu root is
    /// hidden first, with input disabled. After one frame the fade and background animators get
    /// their parameters, and a second later the intro sequence begins.
    /// </summary>
    IEnumerator Start() 
    {
        isBtnEnable = false;

        MainMenuObj.SetActive(true);
        MainMenuButtonObj.SetActive(false);
        OptionObj.SetActive(false);
        LoadObj.SetActive(false);
        CreditsObj.SetActive(false);
        ExitObj.SetActive(false);

        WhiteScreenAnim.SetInteger("Fade", 0);

        yield return new WaitForEndOfFrame();

        WhiteScreenAnim.SetInteger("Fade", 0);
        BlackScreenAnim.SetInteger("Fade", -1);
        BackgroundAnim.SetTrigger("Show");

        yield return new WaitForSeconds(1.0f);

        StartCoroutine(IeShowMainMenu_Start());
    }

    public void StartGame() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeStartGame());
    }

    public void SkipMainMenuScreen() 
    {
        // Stops the intro coroutine, and any other coroutine on this component, so its later steps
        // cannot overwrite the skipped state. The end state the intro would reach is then set
        // directly: start text shown, status MainMenu-Start and buttons enabled.
        StopAllCoroutines();

        AudioScript.audio.PlayBtnSound();

        BackgroundAnim.SetTrigger("Skip");
        Logo1Anim.SetTrigger("Skip");
        Logo2Anim.SetTrigger("Skip");
        StartTextAnim.SetBool("IsShow", true);
        MainMenuManager.manager.MenuStatus = "MainMenu-Start";

        isBtnEnable = true;
    }

    public void ShowMainMenuScreen() 
    {
        // Only the tap-to-start screen may open the button menu, and only after its intro has
        // finished or been skipped.
        if (isBtnEnable && MainMenuManager.manager.MenuStatus == "MainMenu-Start")
        {
            AudioScript.audio.PlayBtnSound();
            StartCoroutine(IeShowMainMenu());
        }
    }

    public void ShowLoadMenu() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowLoadMenu());
    }

    public void ShowOptionMenu() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowOptionMenu());
    }

    public void ShowCreditsMenu() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowCreditsMenu());
    }

    public void ShowExitMenu() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowExitMenu());
    }

    public void ShowMainMenuFromLoad() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowMainMenuFromLoad());
    }

    public void ContinueFromLoadData(int _slot) 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeContinueGame(_slot));
    }

    public void ShowMainMenuFromOption() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowMainMenuFromOption());
    }

    public void ShowMainMenuFromCredits() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowMainMenuFromCredits());
    }

    public void NextCredits() 
    {
        AudioScript.audio.PlayBtnSound();
        creditsIndex++;
        // Pages wrap around: from index 3 the next step returns to 0.
        if (creditsIndex > 3)
            creditsIndex = 0;
        
        CreditsAnim.SetInteger("Index", creditsIndex);
    }

    public void PrefCredits() 
    {
        AudioScript.audio.PlayBtnSound();
        creditsIndex--;
        // From index 0 the previous step wraps to 3.
        if (creditsIndex < 0)
            creditsIndex = 3;

        CreditsAnim.SetInteger("Index", creditsIndex);
    }

    public void ShareSocialMedia() 
    {
        // SHARE ACTION
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            intentObject.Call<AndroidJavaObject>("setType", "text/*");

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Play Battle of Forthwind now!!!");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Classic Action RPG with story to be unveil.");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Download Now : https://play.google.com/store/apps/details?id=com.SyviZa.BattleOfForthwind");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", chooser);
        }
    }

    public void HideExitMenu() 
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeHideExitMenu());
    }

    public void QuitTheGame() 
    {
        // Application.Quit has no effect when running inside the editor.
        Application.Quit();
    }

    public void PlayTestSound() 
    {
        // Because the delay restarts on every call, a burst of calls plays a single sound 0.1 s
        // after the last one.
        if (EnumPlayTestSound != null)
            StopCoroutine(EnumPlayTestSound);

        EnumPlayTestSound = IePlayTestSound(0.1f);
        StartCoroutine(EnumPlayTestSound);
    }

    private IEnumerator IePlayTestSound(float delay) 
    {
        yield return new WaitForSeconds(delay);
        AudioScript.audio.PlayBtnSound();
    }










    private IEnumerator IeStartGame() 
    {
        // Input is not re-enabled here, because the scene change follows after the one-second
        // white fade and music fade-out.
        isBtnEnable = false;

        WhiteScreenAnim.SetInteger("Fade", 2);
        AudioScript.audio.FadeOutMusicSound();

        yield return new WaitForSeconds(1.0f);

        MainMenuManager.manager.MoveToCreateAvatarScene();
    }

    private IEnumerator IeShowLoadMenu() 
    {
        // IeHideMainMenu runs alongside this routine and clears isBtnEnable before its first
        // yield. The one-second wait here matches its one-second hide, so the panel appears only
        // after the main menu is gone.
        StartCoroutine(IeHideMainMenu());

        yield return new WaitForSeconds(1.0f);
        LoadObj.SetActive(true);
        // Slots are filled once the panel is active but before its show animations start.
        PrepareLoadMenu();

        LoadBarAnim.SetBool("IsShow", true);
        LoadPos1Anim.SetBool("IsShow", true);
        LoadPos2Anim.SetBool("IsShow", true);
        LoadPos3Anim.SetBool("IsShow", true);
        LoadHomeBtnAnim.SetBool("IsShow", true);

        yield return new WaitForSeconds(1.0f);
        // Status and input are restored only after the one-second entry animation finishes.
        MainMenuManager.manager.MenuStatus = "LoadMenu";
        isBtnEnable = true;
    }

    private IEnumerator IeShowOptionMenu() 
    {
        StartCoroutine(IeHideMainMenu());

        yield return new WaitForSeconds(1.0f);

        OptionObj.SetActive(true);
        OptionMenuAnim.SetBool("IsShow", true);

        yield return new WaitForSeconds(1.0f);
        MainMenuManager.manager.MenuStatus = "OptionMenu";
        isBtnEnable = true;
    }

    /// <summary>
    /// Timeline from the start of this routine: after 1 s the second logo shows, 3 s later the
    /// first logo, and 1 s later the start text, status and enabled buttons. That is about 5 s in
    /// total, on top of the second spent in Start.
    /// </summary>
    private IEnumerator IeShowMainMenu_Start() 
    {
        yield return new WaitForSeconds(1.0f);

        MainMenuObj.SetActive(true);

        Logo2Anim.SetTrigger("Show");

        yield return new WaitForSeconds(3.0f);

        Logo1Anim.SetTrigger("Show");

        yield return new WaitForSeconds(1.0f);
        StartTextAnim.SetBool("IsShow", true);

        MainMenuManager.manager.MenuStatus = "MainMenu-Start";
        isBtnEnable = true;
    }

    private IEnumerator IeShowExitMenu() 
    {
        isBtnEnable = false;

        // The exit dialog overlays the current screen without hiding it, and the black screen's
        // Fade parameter is set to 1 behind it.
        ExitObj.SetActive(true);
        BlackScreenAnim.SetInteger("Fade", 1);
        ExitMenuAnim.SetBool("IsShow", true);

        yield return new WaitForSeconds(1.0f);

        // Saved after the wait and just before being replaced, so closing the dialog returns to
        // whichever status was current at that point.
        tempStatus = MainMenuManager.manager.MenuStatus;

        MainMenuManager.manager.MenuStatus = "ExitMenu";
        isBtnEnable = true;
    }

    private IEnumerator IeShowMainMenu() 
    {
        // When coming from the tap-to-start screen, the start text is hidden first and given a
        // second; other callers skip that step.
        if (MainMenuManager.manager.MenuStatus == "MainMenu-Start")
        {
            StartTextAnim.SetBool("IsShow", false);
            yield return new WaitForSeconds(1.0f);
        }

        // Every path waits one frame before the menu objects are activated.
        yield return null;

        MainMenuObj.SetActive(true);
        MainMenuButtonObj.SetActive(true);

        Logo1Anim.SetBool("IsShow", true);
        Logo2Anim.SetBool("IsShow", true);
        StartButtonAnim.SetBool("IsShow", true);
        LoadButtonAnim.SetBool("IsShow", true);
        OptionButtonAnim.SetBool("IsShow", true);
        CreditsButtonAnim.SetBool("IsShow", true);

        // Input is re-enabled before the share button appears 0.25 s later.
        MainMenuManager.manager.MenuStatus = "MainMenu";
        isBtnEnable = true;

        yield return new WaitForSeconds(0.25f);

        ShareButtonAnim.SetBool("IsShow", true);
    }

    private IEnumerator IeHideMainMenu() 
    {
        // Callers that start this routine get input disabled at once, because a coroutine runs up
        // to its first yield inside StartCoroutine.
        isBtnEnable = false;

        Logo1Anim.SetBool("IsShow", false);
        Logo2Anim.SetBool("IsShow", false);

        Logo1Anim.SetTrigger("Show");
        Logo2Anim.SetTrigger("Show");

        StartButtonAnim.SetBool("IsShow", false);
        LoadButtonAnim.SetBool("IsShow", false);
        OptionButtonAnim.SetBool("IsShow", false);
        CreditsButtonAnim.SetBool("IsShow", false);
        ShareButtonAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(1.0f);

        // The objects are deactivated only after the one-second hide animations.
        MainMenuButtonObj.SetActive(false);
        MainMenuObj.SetActive(false);
    }

    private IEnumerator IeShowCreditsMenu() 
    {
        StartCoroutine(IeHideMainMenu());

        // Both the animator parameter and the field are reset, so NextCredits and PrefCredits
        // count from page 0.
        CreditsAnim.SetInteger("Index", 0);
        creditsIndex = 0;

        yield return new WaitForSeconds(1.0f);

        CreditsObj.SetActive(true);
        CreditsAnim.SetBool("IsShow", true);

        yield return new WaitForSeconds(1.0f);

        MainMenuManager.manager.MenuStatus = "CreditsMenu";
        isBtnEnable = true;
    }

    private void PrepareLoadMenu() 
    {
        for (int i = 0; i < objLoadData.Length; i++)
        {
            // OnLoad(i) reports whether slot i has data. Character is read right after it and
            // before the next slot's call, so that order must be kept.
            bool isExist = DatabaseManager.manager.OnLoad(i);
            if (isExist)
            {
                objLoadData[i].SetActive(true);
                CharacterClass tempChar = DatabaseManager.manager.Character;
                txtLoadName[i].text = "Name\t\t: " + tempChar.PlayerName;
                txtLoadChapter[i].text = "Chapter\t: " + tempChar.Chapter;
                txtLoadLevel[i].text = "Level\t\t: " + tempChar.Level;
                txtLoadDate[i].text = "Date\t\t: " + tempChar.LastSaveDate 
                    + "\n\t\t\t\t(Duration : " + TimeCountFormat(tempChar.LastTimeCount) + ")";

                // Only the four class and gender pairs set a sprite; any other pair leaves the
                // slot image as it was.
                if (tempChar.PlayerClass == "Swordman")
                {
                    if (tempChar.PlayerGender == "Male")
                    {
                        imgLoadChar[i].sprite = spriteListCharacterImg[0];
                    }
                    else if (tempChar.PlayerGender == "Female")
                    {
                        imgLoadChar[i].sprite = spriteListCharacterImg[1];
                    }
                }
                else if (tempChar.PlayerClass == "Archer")
                {
                    if (tempChar.PlayerGender == "Male")
                    {
                        imgLoadChar[i].sprite = spriteListCharacterImg[2];
                    }
                    else if (tempChar.PlayerGender == "Female")
                    {
                        imgLoadChar[i].sprite = spriteListCharacterImg[3];
                    }
                }

            }
            else
            {
                // Slots without data are hidden.
                objLoadData[i].SetActive(false);
            }
        }
    }

    private IEnumerator IeShowMainMenuFromLoad() 
    {
        isBtnEnable = false;

        LoadBarAnim.SetBool("IsShow", false);
        LoadPos1Anim.SetBool("IsShow", false);
        LoadPos2Anim.SetBool("IsShow", false);
        LoadPos3Anim.SetBool("IsShow", false);
        LoadHomeBtnAnim.SetBool("IsShow", false);

        yield return new WaitForSeconds(1.0f);

        LoadObj.SetActive(false);

        StartCoroutine(IeShowMainMenu());
    }

    /// <summary>
    /// Fades out the same way as IeStartGame, then passes the slot number on to the scene change.
    /// </summary>
    private IEnumerator IeContinueGame(int _slot) 
    {
        WhiteScreenAnim.SetInteger("Fade", 2);
        AudioScript.audio.FadeOutMusicSound();

        yield return new WaitForSeconds(1.0f);

        MainMenuManager.manager.MoveToInGameScene(_slot);
    }

    /// <summary>
    /// Turns a count of seconds into days, hours, minutes and seconds, leaving out any larger unit
    /// that is zero but always ending with seconds. Example 90061: 1 D with 3661 left, 1 h with 61
    /// left, 1 m with 1 left, giving "1 D, 1 h, 1 m, 1 s". 3605 gives "1 h, 5 s" because the minute
    /// step is skipped, and 0 gives "0 s".
    /// </summary>
    private string TimeCountFormat(int _value) 
    {
        string temp = string.Empty;
        int modulo = 0;
        if (_value >= 24 * 3600)
        {
            modulo = Mathf.FloorToInt(_value / (24 * 3600));
            temp += modulo + " D, ";
            _value -= modulo * (24 * 3600);
        }

        if (_value >= 3600)
        {
            modulo = Mathf.FloorToInt(_value / 3600);
            temp += modulo + " h, ";
            _value -= modulo * 3600;
        }

        if (_value >= 60)
        {
            modulo = Mathf.FloorToInt(_value / 60);
            temp += modulo + " m, ";
            _value -= modulo * 60;
        }

        temp += _value + " s";

        return temp;
    }

    private IEnumerator IeShowMainMenuFromOption() 
    {
        isBtnEnable = false;

        // Same pattern as leaving the load panel: hide the panel for a second, deactivate it, then
        // rebuild the button menu.
        OptionMenuAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(1.0f);
        OptionObj.SetActive(false);

        StartCoroutine(IeShowMainMenu());
    }

    private IEnumerator IeShowMainMenuFromCredits() 
    {
        isBtnEnable = false;

        CreditsAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(1.0f);
        CreditsObj.SetActive(false);

        StartCoroutine(IeShowMainMenu());
    }

    private IEnumerator IeHideExitMenu() 
    {
        isBtnEnable = false;

        ExitMenuAnim.SetBool("IsShow", false);
        // Setting Fade back to 0 reverses the overlay fade set in IeShowExitMenu.
        BlackScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(1.0f);
        ExitObj.SetActive(false);
        // Returns to the status saved when the dialog opened, so the underlying screen's state is
        // kept.
        MainMenuManager.manager.MenuStatus = tempStatus;
        isBtnEnable = true;
    }
}
