/*
 * Touching this object cancels the pending tower build through the tower UI.
 */
using UnityEngine;

public class TowerCancelButtonScript : MonoBehaviour {

	[SerializeField]
	private TowerUIScript uiTower;

	void OnTouchDown() {
		ClickButton ();
	}

	private void ClickButton() {
		uiTower.CancelBuildTower ();
	}

}
