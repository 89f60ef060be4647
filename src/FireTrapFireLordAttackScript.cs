/*
 * Tracks whether the player, matched by object name, or a tower, matched by tag, is inside this
 * trigger, for the boss to read before laying fire traps.
 */
using UnityEngine;

public class FireTrapFireLordAttackScript : MonoBehaviour
{
    private bool isCollideWithPlayer;
    private bool isCollideWithTower;

    public bool IsColliderWithPlayer
    {
        get { return isCollideWithPlayer; }
    }

    public bool IsCollideWithTower
    {
        get { return isCollideWithTower; }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            isCollideWithPlayer = true;
        }
        else if (other.tag == "Tower")
        {
            isCollideWithTower = true;
        }
    }

    /// <summary>
    /// Stay sets a flag again every frame the collider remains, so a missed enter still registers.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Tower" && !isCollideWithTower) isCollideWithTower = true;
        else if (other.name == "Player" && !isCollideWithPlayer) isCollideWithPlayer = true;
    }

    /// <summary>
    /// Leaving clears only the matching flag.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            isCollideWithPlayer = false;
        }
        else if (other.tag == "Tower")
        {
            isCollideWithTower = false;
        }
    }
}
