/*
 * Runs the main building's skill tree, resource popups and shop screens on a partial
 * MonoBehaviour, mostly through coroutines. Opening a shop sets the sprites, item list and NPC
 * name for the shop type. It slides the panel from the tapped world point to the canvas centre,
 * types a greeting and may show first-visit tutorials. Closing runs those steps in reverse,
 * restores cached resource prices and may move the story forward. Fields such as tempShopNPCName,
 * shopType, tempSourcePos and isBtnEnable carry state between these coroutines, and isBtnEnable is
 * false while a transition runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class MainBuildingUIScript : MonoBehaviour {
	// ---------------
	// MAIN SKILL MENU
	// ---------------
	private void SetSkillAvailableBtnUI(int _index) {
		// Unlocked nodes get their Button component disabled and the active animation, while
		// locked nodes are made non-interactable. After this pass no node can be pressed until the
		// switch below reopens some.
		for (int i = 0; i < imgSkillTree.Length; i++) {
			if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked [i]) {
				imgSkillTree [i].GetComponent<Button> ().enabled = false;
				imgSkillTree [i].GetComponent<Animator> ().SetBool ("IsActive", true);
			}
			else {
				imgSkillTree [i].GetComponent<Button> ().interactable = false;
			}
		}
		// Next nodes open only while the player has at least one skill point. Case -1 opens node 0
		// and node 1 opens two branches. Case 2 opens 4 but closes its sibling 3, and case 3
		// mirrors this with 5 and 2.
		if (MainBuildingManager.manager.Player.CharacterInfo.SkillPoint > 0) {
			switch (_index) {
			case -1:
				imgSkillTree [0].GetComponent<Button> ().interactable = true;
				imgSkillTree [0].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				break;
			case 0:
				imgSkillTree [1].GetComponent<Button> ().interactable = true;
				imgSkillTree [1].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				break;
			case 1:
				imgSkillTree [2].GetComponent<Button> ().interactable = true;
				imgSkillTree [2].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				imgSkillTree [3].GetComponent<Button> ().interactable = true;
				imgSkillTree [3].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				break;
			case 2:
				imgSkillTree [4].GetComponent<Button> ().interactable = true;
				imgSkillTree [4].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				imgSkillTree [3].GetComponent<Button> ().interactable = false;
				imgSkillTree [3].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				break;
			case 3:
				imgSkillTree [5].GetComponent<Button> ().interactable = true;
				imgSkillTree [5].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				imgSkillTree [2].GetComponent<Button> ().interactable = false;
				imgSkillTree [2].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				break;
			// Cases 4 and 5 both open node 7 and open 6 or 8 respectively. Cases 6 and 8 then
			// close 7, and case 7 closes 6 and 8.
			case 4:
				imgSkillTree [6].GetComponent<Button> ().interactable = true;
				imgSkillTree [6].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				imgSkillTree [7].GetComponent<Button> ().interactable = true;
				imgSkillTree [7].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				break;
			case 5:
				imgSkillTree [7].GetComponent<Button> ().interactable = true;
				imgSkillTree [7].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				imgSkillTree [8].GetComponent<Button> ().interactable = true;
				imgSkillTree [8].GetComponent<Animator> ().SetBool ("IsAvailable", true);
				break;
			case 6:
				imgSkillTree [7].GetComponent<Button> ().interactable = false;
				imgSkillTree [7].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				break;
			case 7:
				imgSkillTree [6].GetComponent<Button> ().interactable = false;
				imgSkillTree [6].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				imgSkillTree [8].GetComponent<Button> ().interactable = false;
				imgSkillTree [8].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				break;
			case 8:
				imgSkillTree [7].GetComponent<Button> ().interactable = false;
				imgSkillTree [7].GetComponent<Animator> ().SetBool ("IsAvailable", false);
				break;
			}
		}
	}

	private void SetSkillTreeUIAtPlayerStatus() {
		// Scans from the end so the first hit is the highest unlocked index. If nothing is
		// unlocked, no assignment happens and lastSkillTreeAvailable keeps its previous value.
		for (int i = MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked.Length - 1 ; i >= 0 ; i--) {
			if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked [i]) {
				lastSkillTreeAvailable = i;
				break;
			}
		}
		SetSkillAvailableBtnUI (lastSkillTreeAvailable);
	}

    // ------------
    // MINIMAP MENU
    // ------------
	private IEnumerator IeShowResourceText(string _resourceName) {
		// Maps the resource name to its popup animator. The four names match those passed by
		// SetResourceEnum.
		Animator tempAnim = null;
		if (_resourceName == "Wood") {
			tempAnim = woodTxtAnim;
		}
		else if (_resourceName == "Stone") {
			tempAnim = stoneTxtAnim;
		}
		else if (_resourceName == "Metal") {
			tempAnim = metalTxtAnim;
		}
		else if (_resourceName == "Gold") {
			tempAnim = goldTxtAnim;
		}

		// Shows the popup, holds it for 5 seconds, then hides it.
		tempAnim.SetBool ("IsShow", true);
		yield return new WaitForSeconds (5);
		tempAnim.SetBool ("IsShow", false);
	}

	/// <summary>
	/// Builds one enumerator per resource and keeps each in a field. An iterator's enumerator runs
	/// only once, so a fresh one is needed for each new run.
	/// </summary>
	private void SetResourceEnum() {
		woodTxtEnum = IeShowResourceText ("Wood");
		stoneTxtEnum = IeShowResourceText ("Stone");
		metalTxtEnum = IeShowResourceText ("Metal");
		goldTxtEnum = IeShowResourceText ("Gold");
	}

    // ---------------
    // MAIN SHOPS MENU
    // ---------------
	private IEnumerator IeOpenShop(string _type, Vector3 _pos) {
		// The minimap is closed first so it does not stay open under the shop.
		if (isShowMinimap) {
			CloseMinimap ();
		}

		AudioScript.audio.FadeOutOtherAudioSource (MainBuildingManager.manager.AmbientSound);
		AudioScript.audio.PlayBell ();

		shopUI.SetActive (true);
		shopType = _type;

		// Each shop type uses one index from 0 to 3 in shopBackgroundList, shopCharacterList,
		// shopCharacterName and itemsList, and increments its own visit counter. The NPC name goes
		// into tempShopNPCName, which every later dialog branch compares against.
		if (_type == "Weapon") {
			MainBuildingManager.manager.Player.CharacterInfo.CountComeToWeaponShop++;
			imgShopBackgroundSprite.sprite = shopBackgroundList [0];
			imgShopNPCCharacter.sprite = shopCharacterList [0];
			txtDialogName.text = shopCharacterName [0];
			itemsList [0].SetActive (true);
			tempShopNPCName = shopCharacterName [0];

			// Only the weapon panel matching the player class is shown. Any other class gets no
			// weapon type panel.
			if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
				weaponTypeList [0].SetActive (true);
			}
			else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
				weaponTypeList [1].SetActive (true);
			}

			// The parent of itemsList[0] gets a height of 1650 here and for armor, and 500 for
			// potions and resources. Every branch resizes this same parent.
			Vector2 tempSize = itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta;
			tempSize.y = 1650;
			itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta = tempSize;
		}
		else if (_type == "Potion") {
			MainBuildingManager.manager.Player.CharacterInfo.CountComeToPotionShop++;
			imgShopBackgroundSprite.sprite = shopBackgroundList [1];
			imgShopNPCCharacter.sprite = shopCharacterList [1];
			txtDialogName.text = shopCharacterName [1];
			itemsList [1].SetActive (true);
			tempShopNPCName = shopCharacterName [1];

			Vector2 tempSize = itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta;
			tempSize.y = 500;
			itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta = tempSize;
		}
		else if (_type == "Armor") {
			MainBuildingManager.manager.Player.CharacterInfo.CountComeToArmorShop++;
			imgShopBackgroundSprite.sprite = shopBackgroundList [2];
			imgShopNPCCharacter.sprite = shopCharacterList [2];
			txtDialogName.text = shopCharacterName [2];
			itemsList [2].SetActive (true);
			tempShopNPCName = shopCharacterName [2];

			Vector2 tempSize = itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta;
			tempSize.y = 1650;
			itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta = tempSize;
		}
		else if (_type == "Resource") {
			MainBuildingManager.manager.Player.CharacterInfo.CountComeToResourceShop++;
			imgShopBackgroundSprite.sprite = shopBackgroundList [3];
			imgShopNPCCharacter.sprite = shopCharacterList [3];
			txtDialogName.text = shopCharacterName [3];
			itemsList [3].SetActive (true);
			tempShopNPCName = shopCharacterName [3];

			// For each resource row, parses the price label to an int so IeCloseShop can write it
			// back, then sets the slider to 3 and calls ChangeResourceShopSlider. int.Parse throws
			// if the label is not an integer. The arrays indexed by j must be at least as long as
			// tempResourceAmount.
			for (int j = 0; j < tempResourceAmount.Length; j++) {
				tempResourcePrice [j] = int.Parse (txtResourceShopPriceValue [j].text);
				sliderResourceShop [j].value = 3;
				ChangeResourceShopSlider (j);
			}

			Vector2 tempSize = itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta;
			tempSize.y = 500;
			itemsList [0].transform.parent.GetComponent<RectTransform> ().sizeDelta = tempSize;
		}

		// Converts the world point to viewport space (0 to 1), then to coordinates centred on the
		// canvas. For example, with a 1920-wide canvas, viewport x 0.75 gives 0.75*1920 - 960 =
		// 480.
		Vector3 sourcePos = Camera.main.WorldToViewportPoint (_pos);
		var canvasRect = thisCanvas.GetComponent<RectTransform> ();

		Vector2 screenPos = new Vector2 ( 
			(sourcePos.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f),
			(sourcePos.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f)
		);

		shopUI.GetComponent<RectTransform> ().anchoredPosition = screenPos;
		// Kept so IeCloseShop can slide the panel back to where it opened.
		tempSourcePos = screenPos;

		txtShopMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString ();
		shopUIAnim.SetBool ("IsShow", true);
		MainBuildingManager.manager.MenuStatus = "Shop";
		// Input stays blocked until the greeting and buttons have appeared further down.
		isBtnEnable = false;

		yield return new WaitForFixedUpdate ();

		Transform shopUIPos = shopUI.transform;
		// Each frame moves 10*deltaTime of the remaining distance toward the centre. At 60 fps
		// that is about one sixth, so 480 becomes about 400. Positions are rounded to one decimal,
		// and the loop exits once either x or y rounds to 0.
		while (Mathf.Round (shopUIPos.localPosition.x * 10) / 10 != 0 && Mathf.Round (shopUIPos.localPosition.y * 10) / 10 != 0) {
			shopUIPos.localPosition = Vector3.Lerp (
				shopUIPos.localPosition,
				new Vector3 (0, 0, shopUIPos.localPosition.z),
				10f * Time.deltaTime
			);
			yield return new WaitForEndOfFrame ();
		}

		shopInterface.SetActive (true);
		shopBlackScreenAnim.SetInteger ("Fade", -1);
		// Cleared before the dialog box animates in so no old text shows.
		txtDialogText.text = string.Empty;
		dialogBoxAnim.SetBool ("IsShow", true);
		shopCharacterAnim.SetBool ("IsShow", true);
		yield return new WaitForSeconds (0.5f);
		dialogNameAnim.SetBool ("IsShow", true);
		dialogTextAnim.SetBool ("IsShow", true);

		// The greeting is picked by comparing the stored NPC name against each shop's name.
		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("Welcome to my Weapon Shop.");
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("Hai, need something?");
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("What can I do for you, young adventure?");
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("Is there anything you need?");
		}

		// The buttons appear one second after the greeting starts typing, and input reopens 0.1 s
		// later.
		yield return new WaitForSeconds (1);
		mainButtonAnim.SetBool ("IsShow", true);
		yield return new WaitForSeconds (0.1f);
		isBtnEnable = true;

		// STORY TUTORIAL
		if (_type == "Resource" && MainBuildingManager.manager.Player.CharacterInfo.CountComeToResourceShop == 1) {
			// Counters were incremented above, so a count of 1 means this is the first visit to
			// that shop type.
			ShowTutorial (6);
		}
		else if (_type == "Potion" && MainBuildingManager.manager.Player.CharacterInfo.CountComeToPotionShop == 1) {
			ShowTutorial (8);
		}
		else if (_type == "Weapon" && MainBuildingManager.manager.Player.CharacterInfo.CountComeToWeaponShop == 1) {
			// Weapon and armor shops chain a second tutorial. The coroutine polls the tutorial
			// animator's IsShow flag each fixed update and shows the next index half a second
			// after the flag clears.
			ShowTutorial (10);

			yield return new WaitForSeconds (0.1f);
			while (tutorialAnim.GetBool ("IsShow")) {
				yield return new WaitForFixedUpdate ();
			}
			yield return new WaitForSeconds (0.5f);
			ShowTutorial (11);
		}
		else if (_type == "Armor" && MainBuildingManager.manager.Player.CharacterInfo.CountComeToArmorShop == 1) {
			ShowTutorial (13);

			yield return new WaitForSeconds (0.1f);
			while (tutorialAnim.GetBool ("IsShow")) {
				yield return new WaitForFixedUpdate ();
			}
			yield return new WaitForSeconds (0.5f);
			ShowTutorial (14);
		}
	}

	private IEnumerator IeCloseShop() {
		// Input stays blocked through the farewell and the slide back, and reopens only when the
		// panel reaches its source point.
		isBtnEnable = false;
		AudioScript.audio.PlayBtnSound ();
		mainButtonAnim.SetBool ("IsShow", false);

		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("Come again.");
			yield return new WaitForSeconds (0.5f);
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("Take care.");
			yield return new WaitForSeconds (0.5f);
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("Have a great journey.");
			// The armor and resource farewells wait 0.75 s, and the other two wait 0.5 s.
			yield return new WaitForSeconds (0.75f);
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("Good luck.");

			// Writes back the label prices cached by IeOpenShop, undoing slider-driven changes
			// made while the shop was open.
			for (int i = 0; i < tempResourceAmount.Length; i++) {
				txtResourceShopPriceValue [i].text = tempResourcePrice [i].ToString ();
			}
			yield return new WaitForSeconds (0.75f);
		}

		yield return new WaitForEndOfFrame ();
		dialogNameAnim.SetBool ("IsShow", false);
		dialogTextAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.25f);
		dialogBoxAnim.SetBool ("IsShow", false);
		shopCharacterAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);

		// All weapon panels and item lists are hidden, so the next IeOpenShop enables only its
		// own.
		for (int i = 0; i < weaponTypeList.Length; i++) {
			weaponTypeList [i].SetActive (false);
		}
		for (int i = 0; i < itemsList.Length; i++) {
			itemsList [i].SetActive (false);
		}

		shopInterface.SetActive (false);

		// Normal play is restored here, but the story checks below may override it with Pause.
		MainBuildingManager.manager.MenuStatus = "Play-Normal";

		// IF SOMETHING STILL RELATIVE WITH A STORY
		if (tempShopNPCName == shopCharacterName [3]) {
			// At chapter 1 scene 7 part 2, the resource keeper with at least 10 wood and 30 stone
			// pauses play and hides every tutorial panel before the slide back. The potion keeper
			// at scene 8 part 2 does the same when the player has a health potion.
			CharacterClass player = MainBuildingManager.manager.Player.CharacterInfo;
			if (player.Chapter == 1 && player.Scene == 7 && player.StoryPart == 2) {
				if (player.Wood >= 10 && player.Stone >= 30) {
					MainBuildingManager.manager.MenuStatus = "Pause";
					for (int i = 0; i < tutorialUIList.Length; i++) {
						tutorialUIList [i].SetActive (false);
					}
				}
			}
		}
		else if (tempShopNPCName == shopCharacterName [1]) {
			CharacterClass player = MainBuildingManager.manager.Player.CharacterInfo;
			if (player.Chapter == 1 && player.Scene == 8 && player.StoryPart == 2) {
				if (player.PotionHealth > 0) {
					MainBuildingManager.manager.MenuStatus = "Pause";
					for (int i = 0; i < tutorialUIList.Length; i++) {
						tutorialUIList [i].SetActive (false);
					}
				}
			}
		}
		// ------------------------------

		shopUIAnim.SetBool ("IsShow", false);
		AudioScript.audio.FadeInOtherAudioSource (MainBuildingManager.manager.AmbientSound);
		AudioScript.audio.PlayBell ();

		// Slides back toward tempSourcePos by 5*deltaTime of the gap per frame. Coordinates are
		// compared after rounding, and the loop ends when either x or y matches.
		while (
			Mathf.Round (shopUI.GetComponent<RectTransform> ().anchoredPosition.x) != Mathf.Round (tempSourcePos.x) 
			&& Mathf.Round (shopUI.GetComponent<RectTransform> ().anchoredPosition.y) != Mathf.Round (tempSourcePos.y)
		) {
			shopUI.GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (
				shopUI.GetComponent<RectTransform> ().anchoredPosition,
				tempSourcePos,
				5 * Time.deltaTime
			);
			yield return new WaitForEndOfFrame ();
		}

		isBtnEnable = true;

		// Waits for the animator's layer 0 state to reach normalizedTime 1 before the panel is
		// deactivated.
		while (shopUIAnim.GetCurrentAnimatorStateInfo (0).normalizedTime < 1) {
			yield return new WaitForEndOfFrame ();
		}

		shopUI.SetActive (false);

		// IF SOMETHING STILL RELATIVE WITH A STORY
		if (tempShopNPCName == shopCharacterName [3]) {
			CharacterClass player = MainBuildingManager.manager.Player.CharacterInfo;
			if (player.Chapter == 1 && player.Scene == 7 && player.StoryPart == 2) {
				if (player.Wood >= 10 && player.Stone >= 30) {
					// Once the panel is gone, the resource keeper moves the story from scene 7
					// part 2 to scene 8 part 1 when wood and stone suffice. It moves from scene 8
					// part 2 to scene 9 part 1 when a health potion is held. Either case then
					// opens StoryUIRepresentativeScene for the new values.
					player.Chapter = 1; player.Scene = 8; player.StoryPart = 1;
					MainBuildingManager.manager.MenuStatus = "Pause";

					if (MainBuildingManager.manager.MenuStatus == "Pause") {
						StoryUIRepresentativeScene (player.Chapter, player.Scene);
					}
				}
			}
			else if (player.Chapter == 1 && player.Scene == 8 && player.StoryPart == 2 && player.PotionHealth > 0) {
				player.Chapter = 1; player.Scene = 9; player.StoryPart = 1;
				MainBuildingManager.manager.MenuStatus = "Pause";

				if (MainBuildingManager.manager.MenuStatus == "Pause") {
					StoryUIRepresentativeScene (player.Chapter, player.Scene);
				}
			}
		}
		else if (tempShopNPCName == shopCharacterName [1]) {
			CharacterClass player = MainBuildingManager.manager.Player.CharacterInfo;
			if (player.Chapter == 1 && player.Scene == 8 && player.StoryPart == 2) {
				if (player.PotionHealth > 0) {
					// The potion keeper moves scene 8 from part 2 to part 3. One frame passes
					// before the check, so the scene opens only if MenuStatus is still Pause then.
					player.Chapter = 1; player.Scene = 8; player.StoryPart = 3;
					MainBuildingManager.manager.MenuStatus = "Pause";

					yield return new WaitForEndOfFrame ();

					if (MainBuildingManager.manager.MenuStatus == "Pause") {
						StoryUIRepresentativeScene (player.Chapter, player.Scene);
					}
				}
			}
		}
		// ------------------------------
	}

	private IEnumerator IeShowBuyItems() {
		AudioScript.audio.PlayBtnSound ();
		// Dialog text and main buttons animate out first. After half a second the dialog box
		// shortens and the buy panel appears, and then the new line types.
		isBtnEnable = false;
		dialogTextAnim.SetBool ("IsShow", false);
		mainButtonAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.5f);

		dialogBoxAnim.SetBool ("IsShort", true);
		buyItemsAnim.SetBool ("IsShow", true);
		yield return new WaitForSeconds (0.25f);

		dialogTextAnim.SetBool ("IsShow", true);
		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("Some may call this junk... Me, I call them treasures.");
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("This is what you need.");
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("Looking for something?");
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("Can I help you?");
		}
		isBtnEnable = true;
	}

	private IEnumerator IeHideBuyItems() {
		AudioScript.audio.PlayBtnSound ();
		// Reverses IeShowBuyItems: text out, then the buy panel hides, the box returns to full
		// size and the main buttons come back.
		isBtnEnable = false;
		dialogTextAnim.SetBool ("IsShow", false);
		yield return new WaitForSeconds (0.25f);

		buyItemsAnim.SetBool ("IsShow", false);
		dialogBoxAnim.SetBool ("IsShort", false);
		mainButtonAnim.SetBool ("IsShow", true);
		yield return new WaitForSeconds (0.25f);

		dialogTextAnim.SetBool ("IsShow", true);
		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("What can I help you with?");
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("Need something?");
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("Just ask if you need something.");
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("Thank you.");
		}
		isBtnEnable = true;
	}

	private IEnumerator IeDoneBuyItems(int _price) {
		AudioScript.audio.PlayBtnSound ();
		isBtnEnable = false;
		itemRequestAnim.SetBool ("IsShow", false);
		shopBlackScreenAnim.SetInteger ("Fade", 0);
		buyItemsAnim.SetBool ("IsShow", false);
		// Gold is read from the player as it stands now, and this coroutine subtracts nothing.
		// _price only feeds the loss label, so 150 shows "-150".
		txtShopMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString ();
		txtShopLossMoney.text = "-" + _price;
		shopLossMoneyAnim.SetTrigger ("Show");

		yield return new WaitForSeconds (0.5f);

		dialogTextAnim.SetBool ("IsShow", true);
		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("Enjoy with your new weapon.");
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("Use it wisely.");
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("Looks good on you.");
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("All pack up.");
		}

		// After 1.5 s the buttons return and a follow-up question replaces the thank-you line.
		yield return new WaitForSeconds (1.5f);
		mainButtonAnim.SetBool ("IsShow", true);
		isBtnEnable = true;
		dialogTextAnim.SetBool ("IsShow", true);
		if (tempShopNPCName == shopCharacterName [0]) {
			ShopDialogTalk ("Is there anything else you need?");
		} 
		else if (tempShopNPCName == shopCharacterName [1]) {
			ShopDialogTalk ("Still need something?");
		}
		else if (tempShopNPCName == shopCharacterName [2]) {
			ShopDialogTalk ("Interest in something?");
		}
		else if (tempShopNPCName == shopCharacterName [3]) {
			ShopDialogTalk ("Need more?");
		}
	}

	private IEnumerator IeShopDialogTalk(string _text) {
		// Types one character per step, waiting 0.05 s after a period and 0.01 s after any other
		// character. For example, "Hi." takes about 0.01+0.01+0.05 = 0.07 s, rounded to frames. An
		// empty string just clears the label.
		txtDialogText.text = string.Empty;
		for (int i = 0; i < _text.Length; i++) {
			txtDialogText.text += _text [i];
			if (_text [i] == '.') {
				yield return new WaitForSeconds (0.05f);
			}
			else {
				yield return new WaitForSeconds (0.01f);
			}
		}
	}

	private void ShopDialogTalk(string _text) {
		// Stops the previous typing run so two lines never type into the label together.
		// StopCoroutine needs the same enumerator instance that was started.
		if (enumShopDialogTalk != null) {
			StopCoroutine (enumShopDialogTalk);
		}

		enumShopDialogTalk = IeShopDialogTalk (_text);
		StartCoroutine (enumShopDialogTalk);
	}

	private void ShowItemReview(string _itemName, string _itemType, string _itemDescription, int _price) {
		CharacterClass player = MainBuildingManager.manager.Player.CharacterInfo;

		imgShopPlayerCharacterSprite.sprite = SetCharacterInHPBarSprite (player.PlayerClass, player.PlayerGender);

		// Only the "Weapon" and "Armor" shop types fill the comparison panels. For any other type,
		// only the description, chosen item and price below are set.
		if (shopType == "Weapon") {
			// PREV ITEM
			txtPrevWeaponName.text = player.Weapon;
			imgPrevItem.sprite = PlayerWeaponSprite (player.Weapon);
			// An empty equipped weapon name hides the previous-item image, and an empty new item
			// name hides the next-item image the same way.
			if (player.Weapon.Length != 0) {
				imgPrevItem.gameObject.SetActive (true);
			}
			else {
				imgPrevItem.gameObject.SetActive (false);
			}
			// Weapon sprites get x scale 0.75 in the compare slots and 1 in the review. Armor uses
			// 0.5 and 0.75.
			Vector3 tempSizeImg = imgPrevItem.transform.localScale;
			tempSizeImg.x = 0.75f;
			imgPrevItem.transform.localScale = tempSizeImg;

			// NEXT ITEM
			txtNextWeaponName.text = _itemName;
			imgNextItem.sprite = PlayerWeaponSprite (_itemName);
			if (_itemName.Length != 0) {
				imgNextItem.gameObject.SetActive (true);
			}
			else {
				imgNextItem.gameObject.SetActive (false);
			}
			tempSizeImg = imgNextItem.transform.localScale;
			tempSizeImg.x = 0.75f;
			imgNextItem.transform.localScale = tempSizeImg;

			// PLAYER STATUS
			txtShopPlayerAddHealth.text = string.Empty;
			// Damage gain of the new weapon over the equipped one, with both looked up using the
			// new item's type. For example, 12 against 8 shows "+4" in the gain colour, and 5
			// against 8 shows "-3" in the loss colour. Zero shows "+0".
			int damageValue = DatabaseManager.manager.WeaponDamage (_itemName, _itemType) - DatabaseManager.manager.WeaponDamage (player.Weapon, _itemType);
			if (damageValue >= 0) {
				txtShopPlayerAddDamage.color = new Color (0.18039215f, 0.7411764f, 0.18431372f);
				txtShopPlayerAddDamage.text = "+" + damageValue.ToString ();
			}
			else {
				txtShopPlayerAddDamage.color = new Color (0.7411764f, 0.18039215f, 0.18039215f);
				txtShopPlayerAddDamage.text = damageValue.ToString ();
			}
			txtShopPlayerAddDefense.text = string.Empty;
			txtShopPlayerAddStrength.text = string.Empty;
			txtShopPlayerAddAgility.text = string.Empty;

			// PLAYER CURRENT STATUS
			txtShopPlayerHealth.text = player.Health + " / " + player.MaxHealth;
			// Adds the new weapon's damage to both ends of the base range, so base 5 and 9 with a
			// 4-damage weapon shows "9 ~ 13".
			txtShopPlayerDamage.text = (player.Damage + DatabaseManager.manager.WeaponDamage (_itemName, _itemType)) + " ~ " + (player.MaxDamage + DatabaseManager.manager.WeaponDamage (_itemName, _itemType));
			txtShopPlayerDefense.text = player.Defense.ToString ();
			txtShopPlayerStrength.text = player.Strength.ToString ();
			txtShopPlayerAgility.text = player.Agility.ToString ();

			// ITEM REVIEW
			imgItemReview.sprite = PlayerWeaponSprite (_itemName);
			tempSizeImg = imgItemReview.transform.localScale;
			tempSizeImg.x = 1f;
			imgItemReview.transform.localScale = tempSizeImg;
			txtItemReviewName.text = _itemName;
			txtItemReviewStatus.text = "Damage + " + DatabaseManager.manager.WeaponDamage (_itemName, _itemType);
		}
		else if (shopType == "Armor") {
			// PREV ITEM
			imgPrevItem.sprite = PlayerArmorSprite (player.Armor);
			if (player.Armor.Length != 0) {
				imgPrevItem.gameObject.SetActive (true);
			}
			else {
				imgPrevItem.gameObject.SetActive (false);
			}
			Vector3 tempSizeImg = imgPrevItem.transform.localScale;
			tempSizeImg.x = 0.5f;
			imgPrevItem.transform.localScale = tempSizeImg;
			txtPrevWeaponName.text = player.Armor;

			// NEXT ITEM
			imgNextItem.sprite = PlayerArmorSprite (_itemName);
			if (_itemName.Length != 0) {
				imgNextItem.gameObject.SetActive (true);
			}
			else {
				imgNextItem.gameObject.SetActive (false);
			}
			tempSizeImg = imgNextItem.transform.localScale;
			tempSizeImg.x = 0.5f;
			imgNextItem.transform.localScale = tempSizeImg;
			txtNextWeaponName.text = _itemName;

			// PLAYER STATUS
			txtShopPlayerAddHealth.text = string.Empty;
			txtShopPlayerAddDamage.text = string.Empty;
			// Defense gain of the new armor over the equipped one, coloured and signed like the
			// weapon damage difference.
			int defenseValue = DatabaseManager.manager.ArmorDefense(_itemName) - DatabaseManager.manager.ArmorDefense(player.Armor);
			if (defenseValue >= 0) {
				txtShopPlayerAddDefense.color = new Color (0.18039215f, 0.7411764f, 0.18431372f);
				txtShopPlayerAddDefense.text = "+" + (defenseValue).ToString ();
			}
			else {
				txtShopPlayerAddDefense.color = new Color (0.7411764f, 0.18039215f, 0.18039215f);
				txtShopPlayerAddDefense.text = (defenseValue).ToString ();
			}
			txtShopPlayerAddStrength.text = string.Empty;
			txtShopPlayerAddAgility.text = string.Empty;

			// PLAYER CURRENT STATUS
			txtShopPlayerHealth.text = player.Health + " / " + player.MaxHealth;
			txtShopPlayerDamage.text = (player.Damage).ToString ();
			// The defense preview adds the new armor's full value to player.Defense.
			txtShopPlayerDefense.text = (player.Defense + DatabaseManager.manager.ArmorDefense(_itemName)).ToString ();
			txtShopPlayerStrength.text = player.Strength.ToString ();
			txtShopPlayerAgility.text = player.Agility.ToString ();

			// ITEM REVIEW
			imgItemReview.sprite = PlayerArmorSprite (_itemName);
			tempSizeImg = imgItemReview.transform.localScale;
			tempSizeImg.x = 0.75f;
			imgItemReview.transform.localScale = tempSizeImg;
			txtItemReviewName.text = _itemName;
			txtItemReviewStatus.text = "Defense + " + DatabaseManager.manager.ArmorDefense(_itemName);
		}

		txtItemReviewDescription.text = _itemDescription;
		// Item name and price are stored in fields for use after the review coroutine starts.
		chosenItemName = _itemName;
		tempPrice = _price;

		StartCoroutine (IeShowItemReview (_itemName));
	}
}
