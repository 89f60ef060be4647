/*
 * Collects enemies entering its trigger and reports IsAttack while any remain listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerritoryScript : MonoBehaviour {

	private bool isAttack;
	private List<GameObject> enemyList = new List<GameObject> ();

	public bool IsAttack {
		get { return isAttack; }
	}

	/// <summary>
	/// While not paused, IsAttack mirrors whether the list is non-empty. Only the head entry is
	/// checked for a destroyed object, so at most one is dropped per physics step.
	/// </summary>
	private void FixedUpdate() {
		if (InGameManager.manager.MenuStatus != "Pause") {
			if (enemyList.Count > 0) {
				isAttack = true;

				// 적이 죽은 후 리스트에서 제거되지 않는 문제 예외 임시 처리
				if (enemyList [0] == null) {
					enemyList.Remove (enemyList [0]);
				}
			} else {
				isAttack = false;
			}
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			if (ValidateEnemyList (other.gameObject)) {
				enemyList.Add (other.gameObject);
			}
		}
	}

	private bool ValidateEnemyList(GameObject _enemy) {
		for (int i = 0; i < enemyList.Count; i++) {
			if (_enemy == enemyList [i]) {
				return false;
			}
		}

		return true;
	}
}
