/*
 * On each enable, copies the stored index into the Animator's "Position" integer parameter.
 */
using UnityEngine;

public class IconInformationScript : MonoBehaviour
{
    [SerializeField]
    private int indexPositionAnimation;

    public int IndexPositionAnimation { get { return indexPositionAnimation; } set { indexPositionAnimation = value; } }

    void OnEnable()
    {
        GetComponent<Animator>().SetInteger("Position", indexPositionAnimation);
    }
}
