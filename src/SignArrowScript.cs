using UnityEngine;

/*
 * This script is for arrow gouping out on the ground
 * It will show up when player near that arrow and provid text to tell player where they go to next area
*/

public class SignArrowScript : MonoBehaviour
{
    [SerializeField] private Animator arrowAnim;

    //Hide arrow when the game is not in normal play
    private void Update()
    {
        // InGameManager is checked first. MainBuildingManager is used only when no InGameManager
        // exists, so only one status applies in any scene.
        if(InGameManager.manager != null)
        {
            if(InGameManager.manager.MenuStatus != "Play-Normal")
            {
                // This only ever hides the arrow. Once a menu has hidden it, it stays hidden until
                // the player leaves and re-enters the trigger.
                arrowAnim.SetBool("IsShow", false);
            }
        }
        else
        {
            if(MainBuildingManager.manager != null)
            {
                if (MainBuildingManager.manager.MenuStatus != "Play-Normal")
                {
                    arrowAnim.SetBool("IsShow", false);
                }
            }
        }
    }

    //When player near it, it will enable, not show animation when details is open
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if(InGameManager.manager != null)
            {
                if (InGameManager.manager.MenuStatus == "Play-Normal")
                {
                    // The arrow shows only on entry while status is "Play-Normal". If the player
                    // enters during a menu, it won't appear until they re-enter.
                    arrowAnim.SetBool("IsShow", true);
                }
            }
            else
            {
                if(MainBuildingManager.manager != null)
                {
                    if (MainBuildingManager.manager.MenuStatus == "Play-Normal")
                    {
                        arrowAnim.SetBool("IsShow", true);
                    }
                }
            }
            
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving hides the arrow whatever the status.
            arrowAnim.SetBool("IsShow", false);
        }
    }
}
