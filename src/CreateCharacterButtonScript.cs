/*
 * Relays UI button clicks and the Escape key to the CreateCharacterUIScript on the same object.
 * Most actions are dropped while IsBtnEnable is false, which is during fades, validation popups
 * and exit-menu transitions. Name typing and name saving are passed on ungated.
 */
using UnityEngine;

[RequireComponent (typeof(CreateCharacterUIScript))]

public class CreateCharacterButtonScript : MonoBehaviour {
	private CreateCharacterUIScript uiManager;
	
	void Start () {
		// RequireComponent ensures this lookup finds the component.
		uiManager = GetComponent<CreateCharacterUIScript>();
	}

	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && uiManager.IsBtnEnable ){
			uiManager.ShowExitMenu();
		}
	}
	
	/// <summary>
	/// _position is expected to be 0, 1 or 2, matching the cases in ChangeObject.
	/// </summary>
	public void ClickChangeButton (int _position) {
		if(uiManager.IsBtnEnable == true){
			uiManager.ChangeObject(_position);
		}
	}

	/// <summary>
	/// Ungated, so a typing or erase sound plays for every edit of the name field.
	/// </summary>
	public void TypeCharacterName () {
		uiManager.PlayerTypeName();
	}

	/// <summary>
	/// This is the only path that copies the field text into PlayerName; text that is typed but
	/// never saved still fails name validation.
	/// </summary>
	public void DoneTypeCharacterName () {
		uiManager.SavePlayerName();
	}

	public void ClickSwordmanClassBtn () {
		if(uiManager.IsBtnEnable == true){
			uiManager.ChangeClass("Swordman");
		}
	}

	public void ClickArcherClassBtn () {
		if(uiManager.IsBtnEnable == true){
			uiManager.ChangeClass("Archer");
		}
	}

	public void ClickMaleCharacterBtn () {
		if(uiManager.IsBtnEnable == true){
			uiManager.ChooseGender("Male");
		}
	}

	public void ClickFemaleCharacterBtn () {
		if(uiManager.IsBtnEnable == true){
			uiManager.ChooseGender("Female");
		}
	}

	public void ClickSignBtn () {
		if(uiManager.IsBtnEnable == true){
			uiManager.SignUp();
		}
	}

	public void ClickYesExitButton () {
		if(uiManager.IsBtnEnable == true){
			uiManager.BackToMainMenu();
		}
	}

	public void ClickNoExitButton () {
		if(uiManager.IsBtnEnable == true){
			uiManager.HideExitMenu();
		}
	}
}
