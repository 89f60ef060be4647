/*
 * Routes screen touches on the title screen. Every frame with at least one touch, MenuStatus
 * decides whether to open the button menu or skip the intro; any other status ignores the touch.
 */
using UnityEngine;
using UnityEngine.UI;


public class StartButtonScript : MonoBehaviour {

    void Update() 
    {
        if (Input.touchCount > 0)
        {
            TouchScreen();
        }
    }

    private void TouchScreen() 
    {
        if (MainMenuManager.manager.MenuStatus == "MainMenu-Start") 
        {
            MainMenuManager.manager.UIManager.ShowMainMenuScreen();
        }
        else if (MainMenuManager.manager.MenuStatus == "MainMenu-PreStart") 
        {
            MainMenuManager.manager.UIManager.SkipMainMenuScreen();
        }
    }
}
