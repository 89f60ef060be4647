/*
 * Holds the player's chosen name, class and gender, plus a menu status string that the UI script
 * reads and writes through the static manager. On Start it removes any leftover loading screen,
 * applies stored volumes from DatabaseManager and starts the scene music. Leaving the scene
 * optionally hands the choices to DatabaseManager, then disables input and loads the loading
 * screen additively.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(CharacterClass))]

public class CreateCharacterManager : MonoBehaviour {
	public static CreateCharacterManager manager;
	private DatabaseManager database;
	public CreateCharacterUIScript uiManager;
	private string playerName;
	private string playerClass;
	private string playerGender;
	private string menuStatus = "CreateCharacter-Name";

	public string MenuStatus{
		get{return menuStatus;}
		set{menuStatus = value;}
	}
	public string PlayerName{
		get{return playerName;}
		set{playerName = value;}
	}
	public string PlayerClass{
		get{return playerClass;}
		set{playerClass = value;}
	}
	public string PlayerGender{
		get{return playerGender;}
		set{playerGender = value;}
	}
	
	void Awake () {
		if(manager != null ){
			// The newest instance wins: the previous component is destroyed, which removes the
			// component and not its GameObject.
			Destroy (manager);
		}
		manager = this;
	}
	
	void Start () {
		if(LoadingScreenManager.manager != null){
			Destroy(LoadingScreenManager.manager.gameObject);
		}
		menuStatus = "CreateCharacter-Name";
		// This must be assigned before LoadVolume, which reads the volumes from it.
		database = DatabaseManager.manager;
		LoadVolume ();
		AudioScript.audio.PlayCreateCharacter ();
	}
	
	// Load BGM and SFX Volume from Database Manager
	private void LoadVolume () {
		AudioScript.audio.SetBGMVolume(database.BGMVolume);
		AudioScript.audio.SetSFXVolume(database.SFXVolume);
	}
	
	public void MoveToNextScene () {
		MenuStatus = "Sign";
		MoveToOtherScene ("Sign", true);
	}
	
	public void MoveToMainMenu () {
		MenuStatus = "MainMenu";
		MoveToOtherScene("MainMenu",false);
	}
	
	private void MoveToOtherScene (string _status, bool _isTakeDataToDatabase) {
		//Status Menu Preparation
		MenuStatus = _status;
		
		//Player Data Preparation
		if(_isTakeDataToDatabase == true){
			// Only the sign-up path passes the choices on; returning to the main menu discards
			// them.
			DatabaseManager.manager.TakeCreateCharacterData(playerName,playerClass,playerGender);
		}

		// Find returns only active objects, so this expects an active object named EventSystem.
		// Disabling it stops clicks reaching this scene while the loading screen runs on top of
		// it.
		GameObject.Find("EventSystem").SetActive(false);
		SceneManager.LoadScene ("LoadingScreen", LoadSceneMode.Additive);
	}
}
