/*
 * Plays a leaf particle effect where the player taps or clicks, and keeps a single instance across
 * scenes. Each press takes the first idle particle system from the serialized pool, moves it under
 * the pointer and plays it. If all of them are playing, the press is ignored.
 */
using UnityEngine;

public class LeafParticleScript : MonoBehaviour {
	public static LeafParticleScript leaf;

	[SerializeField] ParticleSystem[] leafPS;

	void Awake() {
		if (leaf != null) {
			Destroy (gameObject);
		} else {
			leaf = this;
		}
		DontDestroyOnLoad (gameObject);
	}
	
	void Update () {
		if (Input.touchSupported) {
			if (Input.touchCount > 0 && Input.GetMouseButtonDown (0)) {
				for (int i = 0; i < leafPS.Length; i++) {
					if (!leafPS[i].isPlaying) {
						// Uses the position of the most recent touch.
						SetLeafPosition (Camera.main.ScreenToWorldPoint (Input.touches [Input.touchCount-1].position), leafPS[i]);
						PlayLeaf (leafPS[i]);
						break;
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown (0)) {
			for (int i = 0; i < leafPS.Length; i++) {
				if (!leafPS [i].isPlaying) {
					SetLeafPosition (Camera.main.ScreenToWorldPoint (Input.mousePosition), leafPS [i]);
					PlayLeaf (leafPS [i]);
					break;
				}
			}
		}
	}
	void SetLeafPosition(Vector3 mousePos, ParticleSystem _playableLeaf) {
		var tempPos = mousePos;
		// Keeps the effect's own height, so only x and z follow the pointer.
		tempPos.y = _playableLeaf.transform.position.y;
		_playableLeaf.transform.position = tempPos;
	}
	void PlayLeaf(ParticleSystem _playableLeaf) {
		if (_playableLeaf.isPlaying) {
			_playableLeaf.Stop();
		}
		_playableLeaf.Play ();
	}
}
