using UnityEngine;

/*
 * This script is for button's sprite, it sets the sorting order from the position
 * Other : play show/hide animation when player or npc near or go into it, so that player can see the sprite even though he near or go into it
 * Gate, Fountain : no function at all, just show the sprite
 */

public class FigureScript : MonoBehaviour
{
    [SerializeField] private float yTargetPos;
    [SerializeField] private Type figureType;

    //Figure type
    private enum Type { Other, Gate, Fountain }

    private void Start()
    {
        // Sprites further back in z draw behind nearer ones. yTargetPos shifts the point that is
        // compared. For example, z = 2 and yTargetPos = 0.5 give -(2.5) × 10 = -25. The int cast
        // truncates, so differences under 0.1 units fall into the same order.
        GetComponent<SpriteRenderer>().sortingOrder = (int)(-1 * (transform.position.z + yTargetPos) * 10);
    }

    private void OnTriggerEnter(Collider other)
    {
        //When use by player or npc
        if(other.tag == "Player" || other.tag == "NPC")
        {
            if(figureType == Type.Other)
            {
                // Only Other figures fade out while a player or NPC is inside the trigger, so the
                // character stays visible behind the sprite. Gate and Fountain never react.
                GetComponent<Animator>().SetBool("IsShow", false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player" || other.tag == "NPC")
        {
            if (figureType == Type.Other)
            {
                // The sprite fades back in on exit. With two characters inside, the first one to
                // leave shows it again.
                GetComponent<Animator>().SetBool("IsShow", true);
            }
        }
    }
}
