/*
 * Smoothly follows a target across the horizontal plane at a fixed height, keeping the camera
 * inside local x and z bounds. Start snaps the camera over the target after one fixed update and
 * only then loads the bounds. Update eases toward the target plus the offset given to SetTarget,
 * then clamps the position.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {
    [SerializeField]
    Transform target;

    [SerializeField]
    float defaultMinXPos;

    [SerializeField]
    float defaultMaxXPos;

    [SerializeField]
    float defaultMinYPos;

    [SerializeField]
    float defaultMaxYPos;

    /// <summary>
    /// Active bounds stay zero until Start copies the defaults. Until then, Update pins local x and
    /// z to 0.
    /// </summary>
    float minXPos;
    float maxXPos;
    float minYPos;
    float maxYPos;

    /// <summary>
    /// Offsets from the target; yPos is applied to z, not y.
    /// </summary>
    float xPos;
    float yPos;

    bool isDoubleTouch;

    IEnumerator Start(){
        yield return new WaitForFixedUpdate();

        // Keeps the camera's own height and takes the target's x and z.
        Vector3 tempPos = target.transform.position;
        tempPos.y = transform.position.y;
        transform.position = tempPos;

        minXPos = defaultMinXPos;
        maxXPos = defaultMaxXPos;
        minYPos = defaultMinYPos;
        maxYPos = defaultMaxYPos;
    }

    // Update is called once per frame
    void Update () {
        if (target) {
            Vector3 targetPos = target.position;
            targetPos.x = targetPos.x + xPos;
            targetPos.y = transform.position.y;
            targetPos.z = targetPos.z + 0.5f + yPos;
            // Using t = deltaTime × 3 closes a fixed share of the remaining gap each frame, about
            // 5% at 60 fps, so the motion eases out instead of snapping.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 3.0f);
        }
        
        // The clamps use localPosition, so the bounds are in the parent's space, and the Y bounds
        // limit z.
        if (transform.localPosition.x < minXPos) {
            Vector3 tempPos = transform.localPosition;
            tempPos.x = minXPos;
            transform.localPosition = tempPos;
        }
        else if (transform.localPosition.x > maxXPos) {
            Vector3 tempPos = transform.localPosition;
            tempPos.x = maxXPos;
            transform.localPosition = tempPos;
        }

        if (transform.localPosition.z < minYPos) {
            Vector3 tempPos = transform.localPosition;
            tempPos.z = minYPos;
            transform.localPosition = tempPos;
        }
        else if (transform.localPosition.z > maxYPos) {
            Vector3 tempPos = transform.localPosition;
            tempPos.z = maxYPos;
            transform.localPosition = tempPos;
        }
    }

    /// <summary>
    /// Resets the offsets, so the camera centres on the new target plus the fixed 0.5 z shift.
    /// </summary>
    public void SetTarget(Transform _target) {
        target = _target;

        xPos = 0;
        yPos = 0;
    }

    public void SetTarget(Transform _target, float _xPos, float _yPos){
        target = _target;

        xPos = _xPos;
        yPos = _yPos;
    }
}
