/*
 * Keeps one persistent manager that holds the current character, saves and loads it to numbered
 * PlayerPrefs slots, and answers fixed lookups for sprites, animators, weapons, armor and towers.
 * Awake sets the static manager, fetches the sibling asset component and sends device analytics.
 * OnSave reads the character from whichever scene manager is present and writes it key by key.
 * OnLoad reads the same keys back and rebuilds the character through TakeCreateCharacterData. The
 * asset-backed getters use the GetCharacterAssetsScript found in Awake, so they work only after
 * Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// The attribute makes Unity add GetCharacterAssetsScript to the same object, so the GetComponent
/// call in Awake has a component to return.
/// </summary>
[RequireComponent (typeof(GetCharacterAssetsScript))]
public class DatabaseManager : MonoBehaviour
{
	/// <summary>
	/// Static handle other scripts use to reach the live instance; Awake sets it on the first
	/// instance that wakes.
	/// </summary>
	public static DatabaseManager manager;

	GetCharacterAssetsScript assets;
	/// <summary>
	/// Current character data; Awake starts it as a blank instance, and loading, creation and the
	/// in-game handoff each replace it.
	/// </summary>
	CharacterClass character;

	int timeCount;

	public CharacterClass Character{
		get{return character;}
	}

	public int TimeCount{
		get{return timeCount;}
		set{timeCount=value;}
	}

	/// <summary>
	/// Runs once per instance before Start; a second manager that arrives with a newly loaded scene
	/// destroys its own object, so the first one stays in manager.
	/// </summary>
	void Awake(){
		// create to make sure there is only one DatabaseManager exist
		if (manager!=null) {
			Destroy(gameObject);
		} else {
			manager = this;
		}

		// get components
		DontDestroyOnLoad(gameObject);
		// The asset component is fetched once here and then used by every sprite, animator and
		// tower getter below.
		assets=GetComponent<GetCharacterAssetsScript>();

		// Gives Character a non-null empty instance before any slot is loaded or any character is
		// created.
		character=ScriptableObject.CreateInstance<CharacterClass>();

		// NeverSleep stops the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// analytics
		if (Social.localUser.authenticated) {
			// Sent only when Social.localUser is signed in; the event name is prefixed with the
			// device name, so each device produces its own event name.
			string analityc_login_status = SystemInfo.deviceName + ": Social Network";
			Dictionary<string, object> analityc_data = new Dictionary<string, object>();
			analityc_data.Add("UserID", Social.localUser.id);
			analityc_data.Add("Username", Social.localUser.userName);
			analityc_data.Add("IsUnderage", Social.localUser.underage);
			analityc_data.Add("Total Friends", Social.localUser.friends.Length);
			Analytics.CustomEvent(analityc_login_status, analityc_data);
		}

		// The device event is sent on every Awake, whether or not a social user is signed in.
		string analityc_login = SystemInfo.deviceName + ": Device";
		Dictionary<string, object> analityc_login_data = new Dictionary<string, object>();
		analityc_login_data.Add("Device Name", SystemInfo.deviceName);
		analityc_login_data.Add("Device Model", SystemInfo.deviceModel);
		analityc_login_data.Add("Device Type", SystemInfo.deviceType);
		analityc_login_data.Add("Device OS", SystemInfo.operatingSystem);
		Analytics.CustomEvent(analityc_login, analityc_login_data);
	}

	/// <summary>
	/// Each key is the field name joined with the slot number, e.g. for _slot 2 the keys become
	/// "PlayerName2", "TotalTowerID2-0" and "Player2_LastSaveDate". OnLoad reads the same strings,
	/// so renaming a key here leaves existing saves unreadable unless OnLoad changes with it.
	/// </summary>
	public void OnSave(int _slot, string _lastLocation){
		PlayerScript playerClassFromScene=null;
		// The player comes from InGameManager when that exists, otherwise from
		// MainBuildingManager; what gets saved is that PlayerScript's CharacterInfo, not this
		// manager's character field.
		if (InGameManager.manager!=null) {
			playerClassFromScene=InGameManager.manager.Player;
		} else if (MainBuildingManager.manager!=null){
			playerClassFromScene=MainBuildingManager.manager.Player;
		}

		CharacterClass characterClass=playerClassFromScene.CharacterInfo;
		// The availability flag is the string "true"; OnLoad loads a slot only when its flag reads
		// exactly "true", and OnReset sets it to "false".
		PlayerPrefs.SetString("Player" + _slot + "Available", "true" );
		PlayerPrefs.SetString ("PlayerName"+_slot, characterClass.PlayerName);
		PlayerPrefs.SetString ("PlayerClass"+_slot, characterClass.PlayerClass);
		PlayerPrefs.SetString ("PlayerGender"+_slot, characterClass.PlayerGender);
		PlayerPrefs.SetInt ("PlayerHealth"+_slot, characterClass.BaseHealth);
		PlayerPrefs.SetInt ("PlayerLevel"+_slot, characterClass.Level);
		PlayerPrefs.SetInt ("PlayerExperience"+_slot, characterClass.Experience);
		PlayerPrefs.SetInt ("PlayerMaxExperience"+_slot, characterClass.MaxExperience);
		PlayerPrefs.SetInt ("PlayerPoint"+_slot, characterClass.Point);
		PlayerPrefs.SetInt ("PlayerStrength"+_slot, characterClass.Strength);
		PlayerPrefs.SetInt ("PlayerAgility"+_slot, characterClass.Agility);
		PlayerPrefs.SetInt ("PlayerSkillPoint"+_slot, characterClass.SkillPoint);
		// The array length is stored first so OnLoad knows how many per-index keys to read back;
		// each flag is stored as 1 or 0, e.g. length 9 on slot 2 writes PlayerSkillUnlocked2Index0
		// through PlayerSkillUnlocked2Index8.
		PlayerPrefs.SetInt ("PlayerSkillUnlockedIndexLength"+_slot, characterClass.SkillUnlocked.Length);
		for (int i = 0; i < characterClass.SkillUnlocked.Length; i++) {
			if (characterClass.SkillUnlocked [i])
				PlayerPrefs.SetInt ("PlayerSkillUnlocked"+_slot+"Index" + i, 1);
			else
				PlayerPrefs.SetInt ("PlayerSkillUnlocked"+_slot+"Index" + i, 0);
		}
		// The tower count comes from TotalTowerType, and the loop reads the other four tower lists
		// with the same i, so they must be at least as long. Ready flags are stored as the strings
		// "true" or "false".
		PlayerPrefs.SetInt ("TotalTowerAmount"+_slot, characterClass.TotalTowerType.Count);
		for (int i = 0; i < characterClass.TotalTowerType.Count; i++) {
			PlayerPrefs.SetString ("TotalTowerID"+_slot+"-" + i, characterClass.TotalTowerID[i]);
			PlayerPrefs.SetInt ("TotalTowerType"+_slot+"-" + i, characterClass.TotalTowerType[i]);
			PlayerPrefs.SetString ("TotalTowerPlaceName"+_slot+"-" + i, characterClass.TotalTowerPlaceName[i]);
			PlayerPrefs.SetInt ("TotalTowerHealth"+_slot+"-" + i, characterClass.TotalTowerHealth[i]);
			if (characterClass.TotalTowerReady [i])
				PlayerPrefs.SetString ("TotalTowerActive"+_slot+"-" + i, "true");
			else
				PlayerPrefs.SetString ("TotalTowerActive"+_slot+"-" + i, "false");
		}

		PlayerPrefs.SetInt ("ResourceWood"+_slot, characterClass.Wood);
		PlayerPrefs.SetInt ("ResourceMaxWood"+_slot, characterClass.MaxWood);
		PlayerPrefs.SetInt ("ResourceStone"+_slot, characterClass.Stone);
		PlayerPrefs.SetInt ("ResourceMaxStone"+_slot, characterClass.MaxStone);
		PlayerPrefs.SetInt ("ResourceMetal"+_slot,characterClass.Metal);
		PlayerPrefs.SetInt ("ResourceMaxMetal"+_slot, characterClass.MaxMetal);
		PlayerPrefs.SetInt ("ResourceGold"+_slot, characterClass.Gold);
		PlayerPrefs.SetInt ("Player"+_slot+"_PotionHealth", characterClass.PotionHealth);
		PlayerPrefs.SetString ("Player"+_slot+"_WeaponName", characterClass.Weapon);
		PlayerPrefs.SetString ("Player"+_slot+"_ArmorName", characterClass.Armor);

		PlayerPrefs.SetInt ("Player"+_slot+"_StoryChapter", characterClass.Chapter);
		PlayerPrefs.SetInt ("Player"+_slot+"_StoryScene", characterClass.Scene);
		PlayerPrefs.SetInt ("Player"+_slot+"_StoryPart", characterClass.StoryPart);
		PlayerPrefs.SetInt ("Player"+_slot+"_StoryIsRondoAlive", characterClass.IsRondoAlive);
		PlayerPrefs.SetInt ("Player"+_slot+"_StoryIsLarryAlive", characterClass.IsLarryAlive);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountComeToResourceShop", characterClass.CountComeToResourceShop);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountComeToPotionShop", characterClass.CountComeToPotionShop);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountComeToWeaponShop", characterClass.CountComeToWeaponShop);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountComeToArmorShop", characterClass.CountComeToArmorShop);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountComeToSavePlace", characterClass.CountComeToSavePlace);
		PlayerPrefs.SetInt ("Player"+_slot+"_CountOpenPlayerStatus", characterClass.CountOpenPlayerStatus);

		// The timestamp is written into the live character as well as to PlayerPrefs, so the
		// current character shows the new save time without reloading; the format is weekday,
		// day-month-year, then 24-hour time in parentheses.
		characterClass.LastSaveDate =  System.DateTime.Now.ToString ("ddd, dd-MMM-yyyy (HH:mm:ss)");
		PlayerPrefs.SetString("Player"+_slot+"_LastSaveDate", characterClass.LastSaveDate);
		// Only x and y of the local position are stored; OnLoad rebuilds z as 0.
		PlayerPrefs.SetFloat ("Player"+_slot+"XPos", playerClassFromScene.transform.localPosition.x);
		PlayerPrefs.SetFloat ("Player"+_slot+"YPos", playerClassFromScene.transform.localPosition.y);
		// The location passed in by the caller is also copied into the live character before it is
		// saved.
		characterClass.LastLocation=_lastLocation;
		PlayerPrefs.SetString ("Player"+_slot+"_LastLocation",characterClass.LastLocation);
		PlayerPrefs.SetInt ("Player"+_slot+"_LastTimeCount",characterClass.LastTimeCount);
	}

	/// <summary>
	/// Returns false and leaves character untouched when the slot's flag is not "true". Otherwise
	/// it reads every key OnSave writes, uses defaults for missing ones, and replaces character
	/// through the long TakeCreateCharacterData overload.
	/// </summary>
	public bool OnLoad(int _slot){
		bool result = false;

		if (PlayerPrefs.GetString ("Player" + _slot + "Available", "false")=="true") {
			result=true;

			string player_name=PlayerPrefs.GetString ("PlayerName"+_slot, "NoName");
			string player_class=PlayerPrefs.GetString("PlayerClass"+_slot, "Swordman");
			string player_gender=PlayerPrefs.GetString ("PlayerGender"+_slot, "Male");
			// Defaults apply only when a key is absent, e.g. a slot without PlayerLevel loads
			// level 1. Keys read without a default, such as strength and agility, fall back to
			// PlayerPrefs' 0 or empty string.
			int player_health=PlayerPrefs.GetInt ("PlayerHealth"+_slot, 1);
			int player_level = PlayerPrefs.GetInt ("PlayerLevel"+_slot, 1);
			int player_experience = PlayerPrefs.GetInt ("PlayerExperience"+_slot, 0);
			int player_maxExperience = PlayerPrefs.GetInt ("PlayerMaxExperience"+_slot, 1);
			int player_point = PlayerPrefs.GetInt ("PlayerPoint"+_slot, 0);
			int player_strength = PlayerPrefs.GetInt ("PlayerStrength"+_slot);
			int player_agility = PlayerPrefs.GetInt ("PlayerAgility"+_slot);
			int player_skillPoint = PlayerPrefs.GetInt ("PlayerSkillPoint"+_slot, 0);
			// A missing length defaults to 9, giving nine skill flags; any stored value other than
			// 1 reads as locked.
			int player_skillUnlockedIndexLength = PlayerPrefs.GetInt ("PlayerSkillUnlockedIndexLength"+_slot, 9);
			bool[] player_skillUnlocked = new bool[player_skillUnlockedIndexLength];
			for (int i = 0; i < player_skillUnlockedIndexLength; i++) {
				int a = PlayerPrefs.GetInt ("PlayerSkillUnlocked"+_slot+"Index" + i);
				if (a == 1)
					player_skillUnlocked [i] = true;
				else
					player_skillUnlocked [i] = false;
			}
			// A missing count reads as 0, so no towers are loaded. The five lists are filled in
			// step, so index i refers to the same tower in each of them, as OnSave wrote it.
			int totalTowerAmount = PlayerPrefs.GetInt ("TotalTowerAmount"+_slot);
			List<string> player_towerID = new List<string> ();	
			List<int> player_towerType = new List<int> ();
			List<string> player_towerPlace = new List<string> ();	
			List<int> player_towerHealth = new List<int> ();
			List<bool> player_towerReady = new List<bool> ();	

			for (int i = 0; i < totalTowerAmount; i++) {
				player_towerID.Add (PlayerPrefs.GetString ("TotalTowerID"+_slot+"-" + i));
				player_towerType.Add( PlayerPrefs.GetInt ("TotalTowerType"+_slot+"-" + i));
				player_towerPlace.Add (PlayerPrefs.GetString ("TotalTowerPlaceName"+_slot+"-" + i));
				player_towerHealth.Add (PlayerPrefs.GetInt ("TotalTowerHealth"+_slot+"-" + i));
				// Only the exact string "true" marks a tower ready; a missing key reads as an
				// empty string and gives false.
				if (PlayerPrefs.GetString ("TotalTowerActive"+_slot+"-" + i) == "true")
					player_towerReady.Add (true);
				else
					player_towerReady.Add (false );
			}

			int player_resourceWood = PlayerPrefs.GetInt ("ResourceWood"+_slot, 0);
			int player_resourceMaxWood=PlayerPrefs.GetInt("ResourceMaxWood"+_slot, 1);
			int player_resourceStone = PlayerPrefs.GetInt ("ResourceStone"+_slot, 0);
			int player_resourceMaxStone = PlayerPrefs.GetInt ("ResourceMaxStone"+_slot, 1);
			int player_resourceMetal = PlayerPrefs.GetInt ("ResourceMetal"+_slot, 0);
			int player_resourceMaxMetal = PlayerPrefs.GetInt ("ResourceMaxMetal"+_slot, 1);
			int player_resourceGold = PlayerPrefs.GetInt ("ResourceGold"+_slot, 0);
			int player_potionHealth = PlayerPrefs.GetInt ("Player"+_slot+"_PotionHealth");
			string player_weaponName = PlayerPrefs.GetString ("Player"+_slot+"_WeaponName");
			string player_armorName = PlayerPrefs.GetString ("Player"+_slot+"_ArmorName");
			int player_storyChapter = PlayerPrefs.GetInt ("Player"+_slot+"_StoryChapter", 1);
			int player_storyScene = PlayerPrefs.GetInt ("Player"+_slot+"_StoryScene", 1);
			int player_storyPart = PlayerPrefs.GetInt ("Player"+_slot+"_StoryPart", 1);
			int player_isRondoAlive= PlayerPrefs.GetInt ("Player"+_slot+"_StoryIsRondoAlive", 1);
			int player_isLarryAlive = PlayerPrefs.GetInt ("Player"+_slot+"_StoryIsLarryAlive", 1);
			int player_countComeToResourceShop= PlayerPrefs.GetInt ("Player"+_slot+"_CountComeToResourceShop", 0);
			int player_countComeToPotionShop= PlayerPrefs.GetInt ("Player"+_slot+"_CountComeToPotionShop", 0);
			int player_countComeToWeaponShop= PlayerPrefs.GetInt ("Player"+_slot+"_CountComeToWeaponShop", 0);
			int player_countComeToArmorShop= PlayerPrefs.GetInt ("Player"+_slot+"_CountComeToArmorShop", 0);
			int player_countComeToSavePlace= PlayerPrefs.GetInt ("Player"+_slot+"_CountComeToSavePlace", 0);
			int player_countOpenPlayerStatus= PlayerPrefs.GetInt ("Player"+_slot+"_CountOpenPlayerStatus", 0);
			
			string lastSaveDate = PlayerPrefs.GetString ("Player"+_slot+"_LastSaveDate");
			Vector3 lastPosition;
			// new Vector3() starts all components at 0, so z stays 0 while x and y come from the
			// saved floats.
			lastPosition = new Vector3();
			lastPosition.x = PlayerPrefs.GetFloat ("Player"+_slot+"XPos", 0);
			lastPosition.y = PlayerPrefs.GetFloat ("Player"+_slot+"YPos", 0);
			string lastLocation = PlayerPrefs.GetString ("Player"+_slot+"_LastLocation");
			int lastTimeCount = PlayerPrefs.GetInt ("Player"+_slot+"_LastTimeCount");
			TakeCreateCharacterData ( player_name, player_class, player_gender, player_health, player_level, 
			                         player_experience , player_maxExperience, player_point, player_strength, 
			                         player_agility , player_skillPoint, player_skillUnlocked, player_towerID, 
				                     player_towerType, player_towerPlace, player_towerHealth, player_towerReady, 
				                     player_resourceWood , player_resourceMaxWood, 
				                     player_resourceStone, player_resourceMaxStone,
				                    player_resourceMetal, player_resourceMaxMetal, 
			                         player_resourceGold, player_potionHealth, player_weaponName, 
			                         player_armorName, player_storyChapter, player_storyScene, 
			                         player_storyPart, player_isRondoAlive, player_isLarryAlive, 
			player_countComeToResourceShop, player_countComeToPotionShop, player_countComeToWeaponShop,
			              player_countComeToArmorShop, player_countComeToSavePlace, player_countOpenPlayerStatus, 
			                         lastSaveDate, lastPosition, 
			                         lastLocation, lastTimeCount);
		}
		return result;
	}

	/// <summary>
	/// Marks the slot empty by changing only the availability flag; the other keys remain in
	/// PlayerPrefs and are overwritten by the next save to that slot.
	/// </summary>
	public void OnReset(int _slot){
		PlayerPrefs.SetString("Player"+_slot+"Available", "false");
	}

	/// <summary>
	/// Returns the build resource names for tower type _type. The asset table has two rows, so
	/// _type must be 0 or 1, or the array index throws. The names pair by position with
	/// GetResourceAmount, e.g. type 0 needs 30 Stone and 10 Wood.
	/// </summary>
	public string[] GetResourceList(int _type){
		if(assets.TowerRequirementList[_type]!=null)
			return assets.TowerRequirementList[_type];
		return null;
	}

	/// <summary>
	/// The amounts line up index by index with GetResourceList's names; type 1 gives {50,30} for
	/// Stone and Metal.
	/// </summary>
	public int[] GetResourceAmount(int _type){
		if(assets.TowerRequirementAmount[_type]!=null)
			return assets.TowerRequirementAmount[_type];
		return null;
	}

	/// <summary>
	/// Uses an exact, case-sensitive match on class and gender; any other pair, e.g. "Archer" with
	/// "male", returns null.
	/// </summary>
	public Sprite GetCharacterSprite(string _class, string _gender){
		if(_class=="Swordman"){
			if(_gender=="Male")
				return assets.SwordmanMaleSprite;
			else if (_gender=="Female"){
				return assets.SwordmanFemaleSprite;
			}
		}else if(_class=="Archer"){
			if(_gender=="Male")
				return assets.ArcherMaleSprite;
			else if (_gender=="Female"){
				return assets.ArcherFemaleSprite;
			}
		}
		return null;
	}

	/// <summary>
	/// Same selection as GetCharacterSprite, but for animator controllers, so a class and gender
	/// pair gets a matching sprite and animator; unmatched pairs return null.
	/// </summary>
	public RuntimeAnimatorController GetCharacterAnimator(string _class, string _gender){
		if(_class=="Swordman"){
			if(_gender=="Male")
				return assets.SwordmanMaleAnim;
			else if (_gender=="Female"){
				return assets.SwordmanFemaleAnim;
			}
		}else if(_class=="Archer"){
			if(_gender=="Male")
				return assets.ArcherMaleAnim;
			else if (_gender=="Female"){
				return assets.ArcherFemaleAnim;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a fresh character from only name, class and gender and replaces whatever character
	/// held before.
	/// </summary>
	public void TakeCreateCharacterData(string _playerName, string _playerClass, string _playerGender){
		character=CharacterClass.CreateInstance(_playerName, _playerClass, _playerGender);
	}

	/// <summary>
	/// The parameter order matches the call in OnLoad argument for argument. A new saved field has
	/// to be added to OnSave, OnLoad, this signature and the CreateInstance call, at the same
	/// position.
	/// </summary>
	public void TakeCreateCharacterData(string _name, string _class, string _gender,
	                                    int _health, int _level, int _experience, int _maxExperience, 
	                                    int _point, int _strength, int _agility, int _skillPoint, 
	                                    bool[] _skillUnlocked, List<string> _towerID, List<int> _towerType, 
	                                    List<string> _towerPlace, List<int> _towerHealth, List<bool> _towerReady,
	                                    int _wood, int _maxWood, int _stone, int _maxStone, int _metal, int _maxMetal, int _gold, 
	                                    int _potionHealth, string _weaponName, string _armorName, int _chapter, 
	                                    int _scene, int _storyPart, int _isRondoAlive, int _isLarryAlive, 
	                                    int _countComeToResourceShop, int _countComeToPotionShop, 
	                                    int _countComeToWeaponShop, int _countComeToArmorShop,
	                                    int _countComeToSavePlace, int _countOpenPlayerStatus,
	                                    string _lastSaveDate, Vector3 _lastPosition, string _lastLocation,
	                                    int _lastTimeCount){
		character=CharacterClass.CreateInstance(_name, _class, _gender, _health, _level, _experience, _maxExperience, 
		                                        _point, _strength, _agility, _skillPoint, _skillUnlocked, _towerID, _towerType, 
		                                        _towerPlace, _towerHealth, _towerReady, _wood, _maxWood, _stone, _maxStone, 
		                                        _metal, _maxMetal, _gold, _potionHealth, _weaponName, 
		                                        _armorName, _chapter, _scene, _storyPart, _isRondoAlive, _isLarryAlive, 
		                                        _countComeToResourceShop, _countComeToPotionShop, _countComeToWeaponShop,
		                                        _countComeToArmorShop, _countComeToSavePlace, _countOpenPlayerStatus, 
		                                        _lastSaveDate, _lastPosition, _lastLocation, _lastTimeCount);
	}

	/// <summary>
	/// Stores the given reference rather than building a new instance, so later changes to that
	/// object are seen through Character.
	/// </summary>
	public void TakeInGameCharacterData(CharacterClass _character){
		character=_character;
	}

	/// <summary>
	/// Damage depends on class and weapon name together. Swordman weapons run from 2 to 20 in steps
	/// of 2, with Excalibur at 25, and Archer bows follow the same steps, with Night Stripe at 25.
	/// An unknown name, or a weapon from the other class's list, returns 0: ("Katana","Archer")
	/// gives 0, while ("Katana","Swordman") gives 12.
	/// </summary>
	public int WeaponDamage(string _name, string _type){
		if (_type == "Swordman") {
			if(_name=="Iron Sword"){
				return 2;
			}else if (_name == "Long Sword") {
				return 4;
			}else if(_name=="Claymore"){
				return 6;
			}else if(_name=="Broad Sword"){
				return 8;
			}else if(_name=="Rapier"){
				return 10;
			}else if(_name=="Katana"){
				return 12;
			}else if(_name=="Kris"){
				return 14;
			}else if(_name=="Crusader Sword"){
				return 16;
			}else if(_name=="Adamantite Scimitar"){
				return 18;
			}else if(_name=="Endbringer"){
				return 20;
			}else if(_name=="Excalibur"){
				return 25;
			}
		} else if (_type == "Archer") {
			if(_name=="Training Bow"){
				return 2;
			}else if (_name == "Ashwood") {
				return 4;
			}else if(_name=="Hunting Bow"){
				return 6;
			}else if(_name=="Long Bow"){
				return 8;
			}else if(_name=="Azure Bow"){
				return 10;
			}else if(_name=="WindStalker"){
				return 12;
			}else if(_name=="Valkyrie"){
				return 14;
			}else if(_name=="Skyfire Bow"){
				return 16;
			}else if(_name=="Sagittarius"){
				return 18;
			}else if(_name=="NovaPiercer"){
				return 20;
			}else if(_name=="Night Stripe"){
				return 25;
			}
		} 
		return 0;
	}

	/// <summary>
	/// Defense ignores class; values rise by 3 from 3 to 30, with Victor's Protector at 35. Unknown
	/// or empty names give 0.
	/// </summary>
	public int ArmorDefense(string _name){
		if (_name == "Protective Vest") {
			return 3;
		} else if (_name == "Leather Armor") {
			return 6;
		} else if (_name == "Brigandine") {
			return 9;
		} else if (_name == "Cuirass") {
			return 12;
		} else if (_name == "Chainmail") {
			return 15;
		} else if (_name == "Scale Armor") {
			return 18;
		} else if (_name == "Plate Mail") {
			return 21;
		} else if (_name == "Defender's Armor") {
			return 24;
		} else if (_name == "Orichalcum Chestplate") {
			return 27;
		} else if (_name == "Retribution") {
			return 30;
		} else if (_name == "Victor's Protector") {
			return 35;
		} 
		return 0;
	}

	/// <summary>
	/// Indexes the serialized tower prefab array directly, so _type must be within that array's
	/// length; an entry left empty in the inspector returns null.
	/// </summary>
	public GameObject GetTower(int _type){
		if(assets.ListTower[_type]!=null)
			return assets.ListTower[_type];
		return null;
	}

	/// <summary>
	/// The tower getters below share the same two type ids, 0 and 1; any other id returns null for
	/// strings and -1 for numbers.
	/// </summary>
	public string GetTowerName(int _type){
		if(_type==0)
			return "Arrow Tower"; else if(_type==1)
			return "Spike Tower";
		return null;
	}

	public int GetTowerMaxHealth(int _type){
		if(_type==0)
			return 500; else if(_type==1)
			return 1000;
		return -1;
	}

	public int GetTowerDamage(int _type){
		if(_type==0)
			return 50; else if(_type==1)
			return 50;
		return -1;
	}
	public float GetTowerAttackSpeed(int _type){
		if(_type==0)
			return 1f; else if(_type==1)
			return 1f;
		return -1;
	}
	public string GetTowerType(int _type){
		if(_type==0)
			return "Physics"; else if(_type==1)
			return "Physics";
		return null;
	}
	/// <summary>
	/// Repair uses a single resource, unlike building: type 0 repairs with 8 Wood and type 1 with
	/// 12 Stone.
	/// </summary>
	public string GetTowerRepairmentList(int _type){
		if(_type==0)
			return "Wood"; else if(_type==1)
			return "Stone";
		return null;
	}
	public int GetTowerRepairmentAmount(int _type){
		if(_type==0)
			return 8; else if(_type==1)
			return 12;
		return -1;
	}

	/// <summary>
	/// Reads TowerImage at fixed index 0 or 1, so the inspector array needs at least two entries
	/// for both tower types to have an image.
	/// </summary>
	public Sprite GetTowerImage(int _type){
		if(_type==0)
			return assets.TowerImage[0]; else if(_type==1)
			return assets.TowerImage[1];
		return null;
	}

	//------ audio
	public float BGMVolume{
		// Each access reads or writes PlayerPrefs directly, with no cached copy; a missing key
		// gives full volume, 1.
		get{ return PlayerPrefs.GetFloat("BGMVolume", 1);}
		set{ PlayerPrefs.SetFloat("BGMVolume", value);}
	}

	public float SFXVolume{
		// Kept under its own key, so music and effects volumes are stored and changed
		// independently.
		get{ return PlayerPrefs.GetFloat("SFXVolume", 1);}
		set{ PlayerPrefs.SetFloat("SFXVolume", value);}
	}

	//----- analytic
	public void AnalylistLoadData(){
		// Sends two events built from the current Character, so it belongs after a load or
		// creation has replaced it. Most values are strings such as "3/10" for level and max
		// level.
		string analityc_status = SystemInfo.deviceName + ": Load Game Data - Status";
		Dictionary<string, object> analityc_data = new Dictionary<string, object>();
		analityc_data.Add("Character - Common - Name", Character.PlayerName);
		analityc_data.Add("Character - Common - Gender", Character.PlayerGender);
		analityc_data.Add("Character - Common - Class", Character.PlayerClass);
		analityc_data.Add("Character - Status - Level", Character.Level+"/"+Character.MaxLevel);
		analityc_data.Add("Character - Status - Experience", Character.Experience+"/"+Character.MaxExperience);
		analityc_data.Add("Character - Status - Health", Character.Health+"/"+Character.MaxHealth);
		analityc_data.Add("Character - Status - Damage", Character.Damage+"-"+Character.MaxDamage);
		analityc_data.Add("Character - Status - Defense", Character.Defense.ToString ());
		analityc_data.Add("Character - Status - AttackSpeed", Character.AttackSpeed.ToString());
		Analytics.CustomEvent(analityc_status, analityc_data);
		
		string analityc_special = SystemInfo.deviceName + ": Load Game Data - Story etc";
		// A new dictionary for the second event keeps the first event's keys out of it.
		analityc_data = new Dictionary<string, object>();
		analityc_data.Add("Character - Story - Chapter", Character.Chapter.ToString());
		analityc_data.Add("Character - Story - Scene", Character.Scene.ToString());
		analityc_data.Add("Character - Story - StoryPart", Character.StoryPart.ToString());
		analityc_data.Add("Character - Story - IsRondoAlive", Character.IsRondoAlive.ToString());
		analityc_data.Add("Character - Story - IsLarryAlive", Character.IsLarryAlive.ToString());
		analityc_data.Add("Character - Other - LastSaveDate", Character.LastSaveDate);
		analityc_data.Add("Character - Other - LastLocation", Character.LastLocation);
		// Saved play time is sent formatted through TimeCountFormat rather than as a raw number.
		analityc_data.Add("Character - Other - TimeCount", TimeCountFormat(Character.LastTimeCount));
		Analytics.CustomEvent(analityc_special, analityc_data);
	}

	/// <summary>
	/// Splits a count of seconds into days, hours, minutes and seconds, adding a larger unit only
	/// when the remainder exceeds it. For example, 90061 gives 1 D (remainder 3661), 1 h (remainder
	/// 61) and 1 m (remainder 1), so the result is "1 D, 1 h, 1 m, 1 s"; 45 gives "45 s". The days
	/// variable is reused for each unit.
	/// </summary>
	string TimeCountFormat(int _value){
		string result=string.Empty;
		int days=0;

		if(_value>86400){
			// Float division and then floor give whole units; subtracting units times unit size
			// leaves the remainder for the next step.
			days=Mathf.FloorToInt((float)_value/86400);
			result=result+days+ " D, "; 
			_value-=(days*86400);
		}
		if(_value>3600){
			days=Mathf.FloorToInt((float)_value/3600);
			result=result+days+ " h, ";
			_value-=(days*3600);
		}
		if(_value>60){
			days=Mathf.FloorToInt((float)_value/60);
			result=result+days+ " m, ";
			_value-=(days*60);
		}
		result=result+_value+" s";

		return result;
	}
}
