/*
 * Tracks whether this icon overlaps a collider tagged "MinimapMask". It sets the flag on trigger
 * enter and clears it on exit, ignoring other colliders.
 */
using UnityEngine;

public class QuestIconScript : MonoBehaviour
{
    private bool isHitWithMask = false;

    // get
    public bool IsHitWithMask { get { return isHitWithMask; } }

    // trigger enter
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MinimapMask")
        {
            isHitWithMask = true;
        }
    }

    // trigger exit
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "MinimapMask")
        {
            isHitWithMask = false;
        }
    }
}
