/*
 * Runs the three-step character screen (name, class, gender) by setting ObjectAnim's Position and
 * CreateCharacterManager's MenuStatus and player fields. isBtnEnable acts as an input lock. It
 * stays false during the opening fade, validation popups, exit-menu transitions and sign-up, and
 * the button script checks it through IsBtnEnable. A failed check shows a message and blocks input
 * for three seconds. Signing up, or confirming exit, fades the white screen and then asks the
 * manager to change scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CreateCharacterUIScript : MonoBehaviour {
	/// <summary>
	/// Stays false until Start's one-second fade wait ends.
	/// </summary>
	private bool isBtnEnable;
	[SerializeField]private Animator WhiteScreenAnim;
	[SerializeField]private Animator BlackScreenAnim;
	[SerializeField]private Animator ObjectAnim;

	//Character Name -- Menu Preparation
	[SerializeField]private InputField inputName;
	
	//Character Class -- Menu Preparation
	[SerializeField]private Animator swordmanBtn;
	[SerializeField]private Animator archerBtn;
	
	//Character Gender -- Menu Preparation
	[SerializeField]private Image maleImgBtn;
	[SerializeField]private Image femaleImgBtn;
	[SerializeField]private Sprite chosenGenderBtn;
	[SerializeField]private Sprite unchosenGenderBtn;
	[SerializeField]private Image maleCharImg;
	[SerializeField]private Image femaleCharImg;
	[SerializeField]private Sprite[] charListImg;
	
	//Validation Object Preparation
	[SerializeField]private Text validationText;
	[SerializeField]private Animator validationAnim;
	
	//Exit Object
	[SerializeField]private GameObject ExitObj;
	[SerializeField]private Animator ExitMenuAnim;
	/// <summary>
	/// Holds the step status while the exit menu is open, so that hiding the menu can restore it.
	/// </summary>
	private string tempStatus;
	
	public bool IsBtnEnable{
		get{return isBtnEnable;}
	}
	
	IEnumerator Start () {
		PreparationAssets();
		
		//Initial Alpha For Circle Button
		Color tempCol = maleImgBtn.color;
		// 150/255 is about 0.588, which dims both gender buttons until one is chosen.
		tempCol.a = 150.0f/255.0f;
		maleImgBtn.color = tempCol;
		femaleImgBtn.color = tempCol;

		//Reset BlackScreen Animation
		BlackScreenAnim.SetInteger("Fade", -1);
		
		//Starting Game
		WhiteScreenAnim.SetInteger("Fade", 0);
		yield return new WaitForSeconds(1f);

		isBtnEnable = true;
	}
	
	private void PreparationAssets () {
		//Asset For Character Class
		swordmanBtn.SetBool("IsShow", false);
		archerBtn.SetBool("IsShow", false);
		
		//Asset For Character Gender
		maleImgBtn.sprite = unchosenGenderBtn;
		femaleImgBtn.sprite = unchosenGenderBtn;
	}

	//Body
	public void ChangeObject (int _position) {
		AudioScript.audio.PlayBtnSound();
		CreateCharacterManager manager = CreateCharacterManager.manager;
		bool isCanPressReturnBtn = false;
		// Case 0 is always allowed and returns to the name step. Cases 1 and 2 advance the status
		// only from the matching step, but the animation still plays whenever validation passes.
		// Example: with PlayerName "Ann" on the name step, status becomes CreateCharacter-Class
		// and Position is set to 1. Any other value leaves the flag false, so only the button
		// sound plays.
		switch(_position){
		case 0: //Previous Button
			manager.MenuStatus = "CreateCharacter-Name";
			isCanPressReturnBtn = true;
			break;
		case 1: //Name -> Class
			isCanPressReturnBtn = ValidationCharacterSet(manager.PlayerName, "Name");
			if(isCanPressReturnBtn == true && manager.MenuStatus == "CreateCharacter-Name"){
				manager.MenuStatus = "CreateCharacter-Class";
			}
			break;
		case 2: //Class -> Gender
			isCanPressReturnBtn = ValidationCharacterSet(manager.PlayerClass, "Class");
			if(isCanPressReturnBtn == true && manager.MenuStatus == "CreateCharacter-Class"){
				manager.MenuStatus = "CreateCharacter-Gender";
			}
			break;
		}
		if(isCanPressReturnBtn == true){
			ObjectAnim.SetInteger("Position", _position);
		}
	}
	
	public void SavePlayerName () {
		CreateCharacterManager.manager.PlayerName = inputName.text;
	}
	
	public void ChangeClass (string _className) {
		// Choosing a class always clears the gender, so the gender must be picked again after a
		// switch. An unrecognised class name is stored but changes no sound or image.
		CreateCharacterManager.manager.PlayerClass = _className;
		PlayClassSound(_className);
		ChangeClassImage(_className);
		SetGenderMenu(_className);
		ResetGenderButton();
	}
	
	public void ChooseGender (string _gender) {
		// Gender clicks are ignored until a class has been chosen, because the gender sound
		// depends on the class.
		if(CreateCharacterManager.manager.PlayerClass != null && CreateCharacterManager.manager.PlayerClass != string.Empty){
			CreateCharacterManager.manager.PlayerGender = _gender;
			PlayGenderSound(CreateCharacterManager.manager.PlayerClass, _gender);
			ChangeGenderButton(_gender);
		}
	}
	
	private void ResetGenderButton () {
		CreateCharacterManager.manager.PlayerGender = string.Empty;
		// An empty gender reaches the final branch: both buttons get the unchosen sprite, and
		// their alpha is left as it was.
		ChangeGenderButton(CreateCharacterManager.manager.PlayerGender);
	}

	public void SignUp () {
		// The lock is set before validating. On failure ShowValidation lifts it after three
		// seconds; on success SignUpAnim keeps it on until the scene changes.
		isBtnEnable = false;
		CreateCharacterManager manager = CreateCharacterManager.manager;
		bool isCanSign = ValidationCharacterSet(manager.PlayerGender, "Gender");
		if(isCanSign == true){
			StartCoroutine(SignUpAnim());
		}
	}
	
	// Exit Option
	public void ShowExitMenu () {
		AudioScript.audio.PlayBtnSound();
		StartCoroutine(IeShowExitMenu());
	}
	
	public void HideExitMenu () {
		AudioScript.audio.PlayBtnSound();
		StartCoroutine(IeHideExitMenu());
	}
	
	public void BackToMainMenu () {
		if(CreateCharacterManager.manager.MenuStatus == "ExitMenu"){
			AudioScript.audio.PlayBtnSound();
			StartCoroutine(IeBackToMainMenu());
		}
	}

	//AUDIO
	public void PlayerTypeName () {
		// Reads the key state of the current frame, so this depends on being called in the same
		// frame as the keystroke.
		if(Input.GetKeyDown(KeyCode.Backspace)) {
			AudioScript.audio.PlayEraseSound();
		}else {
			AudioScript.audio.PlayTypeSound();
		}
	}

	//Class Choose
	private void PlayClassSound (string _className) {
		if(_className == "Swordman"){
			AudioScript.audio.PlaySwordSound();
		}else if(_className == "Archer"){
			AudioScript.audio.PlayArrowSound();
		}
	}

	private void ChangeClassImage (string _className) {
		if(_className == "Swordman"){
			swordmanBtn.SetBool("IsShow",true);
			archerBtn.SetBool("IsShow",false);
		}else if(_className == "Archer"){
			swordmanBtn.SetBool("IsShow",false);
			archerBtn.SetBool("IsShow",true);
		}
	}

	//Gender Choose
	private void SetGenderMenu (string _className) {
		// charListImg needs at least four sprites: 0 and 1 for swordman male and female, 2 and 3
		// for archer male and female.
		if(_className == "Swordman"){
			maleCharImg.sprite = charListImg[0];
			femaleCharImg.sprite = charListImg[1];
		}else if(_className == "Archer"){
			maleCharImg.sprite = charListImg[2];
			femaleCharImg.sprite = charListImg[3];
		}
	}
	
	private void ChangeGenderButton (string _gender) {
		if(_gender == "Male"){
			maleImgBtn.sprite = chosenGenderBtn;
			femaleImgBtn.sprite = unchosenGenderBtn;
			
			//make image button alpha = 1
			Color tempCol = maleImgBtn.color;
			tempCol.a = 1f;
			maleImgBtn.color = tempCol;
			//make image button alpha = 0.588235 (150/255)
			tempCol = femaleImgBtn.color;
			tempCol.a = 150.0f/255.0f;
			femaleImgBtn.color = tempCol;
		}else if(_gender == "Female"){
			maleImgBtn.sprite = unchosenGenderBtn;
			femaleImgBtn.sprite = chosenGenderBtn;
			
			//make image button alpha = 0.588235 (150/255)
			Color tempCol = maleImgBtn.color;
			tempCol.a = 150.0f/255.0f;
			maleImgBtn.color = tempCol;
			//make image button alpha = 1
			tempCol = femaleImgBtn.color;
			tempCol.a = 1f;
			femaleImgBtn.color = tempCol;
		}else{
			maleImgBtn.sprite = unchosenGenderBtn;
			femaleImgBtn.sprite = unchosenGenderBtn;
		}
	}
	
	private void PlayGenderSound (string _className, string _gender) {
		if(_className == "Swordman"){
			if(_gender == "Male"){
				AudioScript.audio.PlaySwordmanMaleSound();
			}else if(_gender == "Female"){
				AudioScript.audio.PlaySwordmanFemaleSound();
			}
		}else if(_className == "Archer"){
			if(_gender == "Male"){
				AudioScript.audio.PlayArcherMaleSound();
			}else if(_gender == "Female"){
				AudioScript.audio.PlayArcherFemaleSound();
			}
		}
	}
	
	//Validation
	private IEnumerator ShowValidation (string _text) {
		// Input stays locked for 2 seconds of display plus 1 second of hide animation.
		isBtnEnable = false;
		
		validationText.text = _text;
		validationAnim.SetTrigger("Show");
		yield return new WaitForSeconds(2f);
		validationAnim.SetTrigger("Hide");
		yield return new WaitForSeconds(1f);

		isBtnEnable = true;
	}
	
	private IEnumerator SignUpAnim () {
		CreateCharacterManager.manager.MenuStatus = "Sign";
		isBtnEnable = false;
		AudioScript.audio.PlayPingSound();
		WhiteScreenAnim.SetTrigger("Blink");
		AudioScript.audio.FadeOutMusicSound();
		// Timeline: blink and music fade-out, then after 0.75 seconds the full fade, then 1 second
		// later the scene move, 1.75 seconds in total.
		yield return new WaitForSeconds(.75f);
		WhiteScreenAnim.SetInteger("Fade",2);
		
		yield return new WaitForSeconds(1f);
		
		//MOVE
		CreateCharacterManager.manager.MoveToNextScene();
	}
	
	/// <summary>
	/// Null and empty both count as missing, and an unknown _type always passes. The result returns
	/// at once while the message coroutine runs on.
	/// </summary>
	private bool ValidationCharacterSet (string _player, string _type) {
		bool isValid = true;
		string msg = string.Empty;
		
		if(_type == "Name"){
			if(_player == null || _player == string.Empty){
				msg += "Please Input Player Name\n";
				isValid = false;
			}
		}else if(_type == "Class"){
			if(_player == null || _player == string.Empty){
				msg += "Please Select Player Class\n";
				isValid = false;
			}
		}else if(_type == "Gender"){
			if(_player == null || _player == string.Empty){
				msg += "Please Select Player Gender";
				isValid = false;
			}
		}
		
		if(isValid == false){
			StartCoroutine(ShowValidation(msg));
		}
		return isValid;
	}
	
	//Exit
	private IEnumerator IeShowExitMenu () {
		isBtnEnable = false;
		ExitObj.SetActive(true);
		
		BlackScreenAnim.SetInteger("Fade",1);
		ExitMenuAnim.SetBool("IsShow",true);
		yield return new WaitForSeconds(1f);
		// Captured after the opening wait, and BackToMainMenu only proceeds once this sets the
		// status to ExitMenu.
		tempStatus = CreateCharacterManager.manager.MenuStatus;
		CreateCharacterManager.manager.MenuStatus = "ExitMenu";
		
		isBtnEnable = true;
	}
	
	private IEnumerator IeHideExitMenu () {
		isBtnEnable = false;
		
		ExitMenuAnim.SetBool("IsShow",false);
		BlackScreenAnim.SetInteger("Fade",0);
		yield return new WaitForSeconds(1f);
		ExitObj.SetActive(false);
		CreateCharacterManager.manager.MenuStatus = tempStatus;
		
		isBtnEnable = true;
	}
	
	private IEnumerator IeBackToMainMenu () {
		// Fades to white for one second before leaving, and this path passes no player data to the
		// database.
		WhiteScreenAnim.SetInteger("Fade",2);
		yield return new WaitForSeconds(1f);
		
		//Move
		CreateCharacterManager.manager.MoveToMainMenu();
	}
}
