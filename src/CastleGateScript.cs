/*
 * Toggles a gate's "IsOpen" Animator flag when touched and plays the gate sound. Only an opening
 * toggle moves the player: depending on the inspector-set location, it either enters the world
 * game or opens the save-game view at the gate's position.
 */
using UnityEngine;

public class CastleGateScript : MonoBehaviour
{
    private bool isOpen = false;
    private enum Location
    {
        WorldGame,
        Castle
    }
    [SerializeField]
    private Location nextLocation;

    private void OnTouchDown()
    {
        ToggleGate();
    }

    void ToggleGate()
    {
        // The new state is read back from the Animator rather than from isOpen, so the toggle
        // follows whatever the Animator currently holds.
        isOpen = !GetComponent<Animator>().GetBool("IsOpen");
        GetComponent<Animator>().SetBool("IsOpen", isOpen);
        AudioScript.audio.PlayGate();

        if (isOpen)
        {
            MoveToLocation();
        }
    }

    void MoveToLocation()
    {
        if (nextLocation == Location.WorldGame)
        {
            MainBuildingManager.manager.UIManager.EnterWorldGame();
        }
        else if (nextLocation == Location.Castle)
        {
            // The gate's position and Animator are passed on with the request.
            MainBuildingManager.manager.UIManager.ButtonScript.ClickOpenSaveGame(transform.position, GetComponent<Animator>());
        }
    }
}
