using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* This script play the animation for fish when it spawned at the fountain
*/

public class FishScript : MonoBehaviour
{
    //Fish animator
    [SerializeField] private Animator FishAnim;

    //Random fish type play a animation 3-10 second
    IEnumerator Start()
    {
        // Random.Range with ints excludes the maximum. This wait is 3 to 9 whole seconds.
        yield return new WaitForSeconds(Random.Range(3, 10));
        while (true)
        {
            // Type is drawn from 1 to 6 (7 is excluded). 0 is never chosen here; SetDeactiveFish
            // uses it to reset the type.
            int randNum = Random.Range(1, 7);
            // This sets "Type" on this object's own Animator, while the direction and active
            // values go to FishAnim.
            GetComponent<Animator>().SetInteger("Type", randNum);
            yield return new WaitForSeconds(Random.Range(3, 10));
        }
    }

    //Set fish direction to left
    private void SetLeftMovement()
    {
        FishAnim.SetInteger("BackwardForward", 0);
        FishAnim.SetInteger("LeftRight", -1);
    }

    //Fix fish direction to forward
    private void SetForwardMovement()
    {
        FishAnim.SetInteger("BackwardForward", 1);
        FishAnim.SetInteger("LeftRight", 0);
    }

    //Fix fish direction to right
    private void SetRightMovement()
    {
        FishAnim.SetInteger("BackwardForward", 0);
        FishAnim.SetInteger("LeftRight", 1);
    }

    //Fix fish direction to backward
    private void SetBackwardMovement()
    {
        FishAnim.SetInteger("BackwardForward", -1);
        FishAnim.SetInteger("LeftRight", 0);
    }

    //Start the animation
    private void SetActiveFish()
    {
        FishAnim.SetBool("IsActive", true);
    }

    //Stop the animation
    private void SetDeactiveFish()
    {
        FishAnim.SetBool("IsActive", false);
        // Resetting Type to 0 leaves the animator out of every randomly chosen type until the next
        // draw.
        GetComponent<Animator>().SetInteger("Type", 0);
    }
}
