/*
 * Every frame, rotates this object about its local z axis toward the target, using only the x-z
 * direction. For example, a target straight along +x gives 0°, stored as z = -90.
 */
using UnityEngine;

public class QuestNavigatorScript : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    // Update is called once per frame
    void Update()
    {
        // calculate direction
        Vector3 direction = target.position - this.transform.position;
        float angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
        Vector3 roll = this.transform.localEulerAngles;
        roll.z = angle + -90;
        this.transform.localEulerAngles = roll;
    }
}
