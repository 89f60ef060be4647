/*
 * Each frame sets the sprite's draw order from z, so a lower z draws in front: z 0 gives 10 and z
 * 2 gives -10.
 */
using UnityEngine;

public class PlayerSpriteScript : MonoBehaviour {

	void Update () {
		GetComponent<SpriteRenderer> ().sortingOrder = (int)((-1.0f * (transform.position.z - 1.0f)) * 10.0f);
	}

}
