/*
 * Keeps the tower's enemy list in step with this trigger: enemies are added once on entry and
 * removed on exit. Nothing is recorded while that list is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerEnemyValidationScript : MonoBehaviour {

	[SerializeField]
	private TowerScript tower;

	private void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			if (ValidateEnemyList (other.gameObject)) {
				if (tower.EnemyList != null) {
					tower.EnemyList.Add (other.gameObject);
				}
			}
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.tag == "Enemy") {
			if (tower.EnemyList != null) {
				tower.EnemyList.Remove (other.gameObject);
			}
		}
	}

	/// <summary>
	/// Compares by reference and returns true when the list is null; the caller then skips the add.
	/// </summary>
	private bool ValidateEnemyList(GameObject _enemy) {
		if (tower.EnemyList != null) {
			for (int i = 0; i < tower.EnemyList.Count; i++) {
				if (_enemy == tower.EnemyList [i]) {
					return false;
				}
			}
		}

		return true;
	}

}
