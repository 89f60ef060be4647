/*
 * Touching this object confirms the pending tower build through the tower UI.
 */
using UnityEngine;

public class TowerConfirmButtonScript : MonoBehaviour {

	[SerializeField]
	private TowerUIScript uiTower;

	void OnTouchDown() {
		ClickButton ();
	}

	private void ClickButton() {
		uiTower.ConfirmBuildTower ();
	}

}
