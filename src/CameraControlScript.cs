/*
 * Turns screen touches into messages on scene objects. Each frame, every touch is cast as a ray
 * from the main camera, and the nearest collider hit gets OnTouchDown when the touch begins,
 * OnTouchUp when it ends, or OnTouchDrag while it is held or moving, each carrying the world hit
 * point.
 */
using UnityEngine;

public class CameraControlScript : MonoBehaviour {
    void Update() {
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                Vector3 touchPoint = touch.position;
                Ray ray = Camera.main.ScreenPointToRay(touchPoint);
                RaycastHit hit;

                // Touches that hit no collider are ignored, and so are cancelled touches.
                if (Physics.Raycast(ray, out hit)) {
                    GameObject rayHitObject = hit.transform.gameObject;

                    // Logs the hit object's name for every touch on every frame.
                    print(rayHitObject.name);

                    if (touch.phase == TouchPhase.Began) {
                        // DontRequireReceiver lets an object without a handler be hit without
                        // raising an error.
                        rayHitObject.SendMessage(
                                                "OnTouchDown",
                                                hit.point,
                                                SendMessageOptions.DontRequireReceiver
                                                );
                    }

                    if (touch.phase == TouchPhase.Ended) {
                        rayHitObject.SendMessage(
                                                "OnTouchUp",
                                                hit.point,
                                                SendMessageOptions.DontRequireReceiver
                                                );
                    }
                    // A finger held still also counts as a drag, so OnTouchDrag fires on every
                    // frame while it is down.
                    if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                        rayHitObject.SendMessage(
                                                "OnTouchDrag",
                                                hit.point,
                                                SendMessageOptions.DontRequireReceiver
                                                );
                    }
                }
            }
        }
    }
}
