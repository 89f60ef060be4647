/*
 * Exposes a TowerScript reference, assigned in the Inspector, to other scripts.
 */
using UnityEngine;

public class TowerColliderScript : MonoBehaviour {

	[SerializeField]
	private TowerScript tower;

	public TowerScript Tower {
		get { return tower; }
	}

}
