/*
 * Touching this object chooses it as the player's placeable build.
 */
using UnityEngine;

public class PlaceableTowerScript : MonoBehaviour {

	void OnTouchDown() {
		TouchButton ();
	}

	private void TouchButton() {
		InGameManager.manager.Player.PlayerBuild.ChoosePlaceableBuild (gameObject);
	}

}
