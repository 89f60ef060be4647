using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu scene manager. Its GameObject is named "MainMenu"; LoadingScreenManager reads that name
/// and MenuStatus to choose the next scene ("Start" goes to CreateCharacter, a status containing
/// "Load" goes to the loaded character's LastLocation).
/// </summary>
public class MainMenuManager : MonoBehaviour {
	public static MainMenuManager manager;
	private DatabaseManager database;
	[SerializeField]
	private MainMenuUIScript uiManager;
	// StartButtonScript skips the intro only while the status is still "MainMenu-PreStart";
	// MainMenuUIScript moves it on from there.
	private string menuStatus = "MainMenu-PreStart";

	public MainMenuUIScript UIManager{
		get{return uiManager;}
	}
	public string MenuStatus{
		get{return menuStatus;}
		set{menuStatus = value;}
	}

	/// <summary>
	/// Last instance wins: an older manager component is destroyed and the static points at this
	/// one.
	/// </summary>
	void Awake () {
		if(manager != null){
			Destroy (manager);
		}
		manager = this;
	}

	void Start () {
		database = DatabaseManager.manager;
		LoadVolume ();
		AudioScript.audio.PlayMainMenu ();
	}

	// Load BGM and SFX Volume from Database Manager
	private void LoadVolume () {
		AudioScript.audio.SetBGMVolume(database.BGMVolume);
		AudioScript.audio.SetSFXVolume(database.SFXVolume);
	}

	// Called back by AudioScript.SetBGMVolume/SetSFXVolume, so these only store the value.
	public void SaveBGMVolume (float _bgmVolume) {
		DatabaseManager.manager.BGMVolume = _bgmVolume;
	}

	public void SaveSFXVolume (float _sfxVolume) {
		DatabaseManager.manager.SFXVolume = _sfxVolume;
	}

	public void MoveToCreateAvatarScene () {
		MoveToOtherScene ("Start");
	}

	/// <summary>
	/// Loads the save slot into the database; the loading screen then opens the scene stored as
	/// the character's LastLocation. An empty slot loads nothing and leaves the menu as it is.
	/// </summary>
	public void MoveToInGameScene (int _slot) {
		if(DatabaseManager.manager.OnLoad (_slot)){
			DatabaseManager.manager.AnalylistLoadData ();
			MoveToOtherScene ("Load" + _slot);
		}
	}

	private void MoveToOtherScene (string _status) {
		//Status Menu Preparation
		MenuStatus = _status;
		SceneManager.LoadScene ("LoadingScreen", LoadSceneMode.Additive);
	}
}
