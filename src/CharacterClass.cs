/*
 * Holds a player's save state as a ScriptableObject: identity, level and combat stats, parallel
 * tower lists, resources, equipment names, story progress, shop-visit counters and last position.
 * The static CreateInstance overloads build it with ScriptableObject.CreateInstance and then call
 * a private init, either for a new character or to restore saved values. Both paths reset
 * resources, apply class starter stats and replay per-level growth through
 * CalculateStatusWithLevel, which uses the same growth step as AddExperience. The Damage,
 * MaxDamage and Defense getters add strength or agility bonuses to base stats and ask
 * DatabaseManager.manager for weapon or armor bonuses, so that manager must exist before they are
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterClass : ScriptableObject {
	private string playerName = "[]";
	private string playerClass = "Swordman";
	private string playerGender = "Male";

	private int baseHealth;
	private int baseMaxHealth = 100;
	private int level = 1;
	private int maxLevel = 50;
	private int experience;
	/// <summary>
	/// Experience needed for the next level. Each level-up multiplies it by 1.15 and rounds, so it
	/// goes 10, 12, 14, 16.
	/// </summary>
	private int maxExperience = 10;
	private int baseDamage = 30;
	private int baseDefense = 20;
	private float baseAttackSpeed = 0.3f;

	private int point;
	private int strength = 1;
	private int agility = 1;

	/// <summary>
	/// The five tower lists are parallel. One tower's id, type, place name, health and ready flag
	/// share an index, so they must be added to and removed from together.
	/// </summary>
	private List<string> totalTowerID = new List<string>();
	private List<int> totalTowerType = new List<int>();
	private List<string> totalTowerPlaceName = new List<string>();
	private List<int> totalTowerHealth = new List<int>();
	private List<bool> totalTowerReady = new List<bool>();

	private int skillPoint;
	/// <summary>
	/// Nine slots. The loading init copies exactly this many entries from the saved array.
	/// </summary>
	private bool[] skillUnlocked = new bool[9];

	private int maxWood = 200;
	private int maxStone = 200;
	private int maxMetal = 200;

	private int wood;
	private int stone;
	private int metal;
	private int gold;
	private int potionHealth;

	private string weapon = string.Empty;
	private string armor = string.Empty;

	private int chapter = 1;
	private int scene = 1;
	private int storyPart = 1;

	private int isRondoAlive = 1;
	private int isLarryAlive = 1;

	private int countComeToResourceShop;
	private int countComeToPotionShop;
	private int countComeToWeaponShop;
	private int countComeToArmorShop;
	private int countComeToSavePlace;
	private int countOpenPlayerStatus;

	private string lastSaveDate;

	private Vector3 lastPosition;
	private string lastLocation;
	private int lastTimeCount;

	private int health = 100;
	private int maxHealth = 100;

	/// <summary>
	/// Runs when ScriptableObject.CreateInstance creates the object, so every instance starts with
	/// zeroed resources and starter stats before init runs. With level still 1, the growth replay
	/// does nothing here.
	/// </summary>
	public CharacterClass() {
		SetStarterResource();
		SetStarterStatus(playerClass);
		CalculateStatusWithLevel(level);
	}

	public string PlayerName { get { return playerName; } }
	public string PlayerClass { get {return playerClass;} }
	public string PlayerGender { get { return playerGender; } }

	public int BaseHealth { get { return baseHealth; } set { baseHealth = value; } }
	public int BaseMaxHealth { get { return baseMaxHealth; } set { baseMaxHealth = value; } }
	public int Level { get { return level; } set { level = value; } }
	public int MaxLevel { get { return maxLevel; } set { maxLevel = value; } }
	public int Experience { get { return experience; } set { experience = value; } }
	public int MaxExperience { get { return maxExperience; } set { maxExperience = value; } }
	public int BaseDamage { get { return baseDamage; } set { baseDamage = value; } }
	public int BaseDefense { get { return baseDefense; } set { baseDefense = value; } }
	public float BaseAttackSpeed { get { return baseAttackSpeed; } set { baseAttackSpeed = value; } }

	public int Point { get { return point; } set { point = value; } }
	public int Strength { get { return strength; } set { strength = value; } }
	public int Agility { get { return agility; } set { agility = value; } }

	public List<string> TotalTowerID { get { return totalTowerID;} set { totalTowerID = value;} }
	public List<int> TotalTowerType { get {return totalTowerType; } set { totalTowerType = value; } }
	public List<string> TotalTowerPlaceName { get { return totalTowerPlaceName;} set {totalTowerPlaceName = value;} }
	public List<int> TotalTowerHealth { get { return totalTowerHealth; } set { totalTowerHealth = value; } }
	public List<bool> TotalTowerReady { get { return totalTowerReady; } set { totalTowerReady= value; } }

	public int SkillPoint { get { return skillPoint; } set { skillPoint = value; } }
	public bool[] SkillUnlocked { get{ return skillUnlocked; } set {skillUnlocked = value;} }

	public int Wood { get { return wood; } set { wood = value; } }
	public int MaxWood { get { return maxWood; } set { maxWood = value; } }
	public int Stone { get { return stone; } set { stone = value; } }
	public int MaxStone { get { return maxStone; } set { maxStone = value; } }
	public int Metal { get { return metal; } set { metal = value; } }
	public int MaxMetal { get { return maxMetal; } set { maxMetal = value; } }
	public int Gold { get { return gold; } set { gold = value; } }
	public int PotionHealth { get { return potionHealth; } set { potionHealth = value; } }

	public string Weapon { get { return weapon; } set { weapon = value; } }
	public string Armor { get { return armor; } set { armor = value; } }

	public int Chapter { get { return chapter;} set { chapter = value; } }
	public int Scene { get { return scene; } set { scene = value; } }
	public int StoryPart { get { return storyPart; } set { storyPart = value; } }

	public int IsRondoAlive { get { return isRondoAlive; } set { isRondoAlive = value; } }
	public int IsLarryAlive { get { return isLarryAlive; } set { isLarryAlive = value; } }

	public int CountComeToResourceShop { get { return countComeToResourceShop; } set {countComeToResourceShop = value; } }
	public int CountComeToPotionShop { get { return countComeToPotionShop; } set {countComeToPotionShop = value; } }
	public int CountComeToWeaponShop { get { return countComeToWeaponShop; } set {countComeToWeaponShop = value; } }
	public int CountComeToArmorShop { get { return countComeToArmorShop; } set {countComeToArmorShop = value; } }
	public int CountComeToSavePlace { get { return countComeToSavePlace; } set {countComeToSavePlace = value; } }
	public int CountOpenPlayerStatus { get { return countOpenPlayerStatus; } set {countOpenPlayerStatus = value; } }

	public string LastSaveDate { get { return lastSaveDate; } set { lastSaveDate = value; } }

	public Vector3 LastPosition { get { return lastPosition; } set { lastPosition = value; } }
	public string LastLocation { get { return lastLocation; } set { lastLocation = value; } }
	public int LastTimeCount {get { return lastTimeCount; } set { lastTimeCount = value; } }

	/// <summary>
	/// New-character setup. The starter steps run again so that the given class's starter values
	/// apply. Level is still 1, so no growth is replayed.
	/// </summary>
	private void init(string _name, string _class, string _gender) {
		playerName = _name;
		playerClass = _class;
		playerGender = _gender;
		SetStarterResource();
		SetStarterStatus(playerClass);
		CalculateStatusWithLevel(level);
	}
	/// <summary>
	/// Loading setup. Starter status and the growth up to the saved level are applied first and
	/// the saved values then overwrite them; max health then takes the saved strength.
	/// </summary>
	private void init(string _name, string _class, string _gender, int _health, int _level, int _experience, int _maxExperience, int _point, int _strength, int _agility, int _skillPoint, bool[] _skillUnlocked,
		List<string> _towerID, List<int> _towerType, List<string> _towerPlace, List<int> _towerHealth, List<bool> _towerReady,
		int _wood, int _maxWood, int _stone, int _maxStone, int _metal, int _maxMetal, int _gold, int _potionHealth, string _weaponName, string _armorName,
		int _chapter, int _scene, int _storyPart, int _isRondoAlive, int _isLarryAlive, int _countComeToResourceShop, int _countComeToPotionShop, int _countComeToWeaponShop, int _countComeToArmorShop, int _countComeToSavePlace, int _countOpenPlayerStatus, string _lastSaveDate,
		Vector3 _lastPosition, string _lastLocation, int _lastTimeCount) {

		playerName = _name;
		playerClass = _class;
		playerGender = _gender;
		SetStarterResource();
		SetStarterStatus(playerClass);
		CalculateStatusWithLevel(_level);

		// The saved health goes to baseHealth, not to health. Current health is set to the full
		// max health below.
		baseHealth = _health;
		level = _level;
		experience = _experience;
		maxExperience = _maxExperience;

		point = _point; strength = _strength; agility = _agility;
		// Combines the replayed baseMaxHealth with the saved strength. For example, a level-10
		// Swordman with strength 9 gets 190 + 9/4 = 192.
		maxHealth = _MaxHealth(); health = maxHealth;

		skillPoint = _skillPoint;
		// The loop length comes from this object's 9-slot array, so the saved array must hold at
		// least 9 entries. Any extra entries are ignored.
		for (int i=0;i<skillUnlocked.Length;i++) {
			skillUnlocked [i] = _skillUnlocked [i];
		}

		// The lists are stored by reference, so later tower changes here also show in the caller's
		// lists.
		totalTowerID = _towerID;
		totalTowerType = _towerType;
		totalTowerPlaceName = _towerPlace;
		totalTowerHealth = _towerHealth;
		totalTowerReady = _towerReady;

		wood = _wood;maxWood=_maxWood;
		stone = _stone;maxStone=_maxStone;
		metal = _metal;maxMetal=_maxMetal;
		gold = _gold;
		potionHealth = _potionHealth;

		weapon = _weaponName;
		armor = _armorName;

		chapter = _chapter;
		scene = _scene;
		storyPart = _storyPart;

		isRondoAlive = _isRondoAlive;
		isLarryAlive = _isLarryAlive;

		countComeToResourceShop = _countComeToResourceShop;
		countComeToPotionShop = _countComeToPotionShop;
		countComeToWeaponShop = _countComeToWeaponShop;
		countComeToArmorShop = _countComeToArmorShop;
		countComeToSavePlace = _countComeToSavePlace;
		countOpenPlayerStatus = _countOpenPlayerStatus;

		lastSaveDate = _lastSaveDate;

		lastPosition = _lastPosition;lastLocation = _lastLocation;lastTimeCount = _lastTimeCount;
	}

	/// <summary>
	/// Builds a new character from a name, class and gender. The class string selects starter stats
	/// and growth, and only "Swordman" and "Archer" are handled.
	/// </summary>
	public static CharacterClass CreateInstance(string _name, string _class, string _gender) {
		var data = ScriptableObject.CreateInstance<CharacterClass> ();
		data.init(_name, _class, _gender);
		return data;
	}
	/// <summary>
	/// Rebuilds a character from saved values. The loading init sets the order in which starter,
	/// replayed and saved values apply.
	/// </summary>
	public static CharacterClass CreateInstance(string _name, string _class, string _gender, int _health, int _level, int _experience, int _maxExperience, int _point, int _strength, int _agility, int _skillPoint, bool[] _skillUnlocked,
		List<string> _towerID, List<int> _towerType, List<string> _towerPlace, List<int> _towerHealth, List<bool> _towerReady,
		int _wood, int _maxWood, int _stone, int _maxStone, int _metal, int _maxMetal, int _gold, int _potionHealth, string _weaponName, string _armorName,
		int _chapter, int _scene, int _storyPart, int _isRondoAlive, int _isLarryAlive, int _countComeToResourceShop, int _countComeToPotionShop, int _countComeToWeaponShop, int _countComeToArmorShop, int _countComeToSavePlace, int _countOpenPlayerStatus,  string _lastSaveDate,
		Vector3 _lastPosition, string _lastLocation, int _lastTimeCount) {

		var data = ScriptableObject.CreateInstance<CharacterClass> ();
		data.init (_name, _class, _gender, _health, _level, _experience, _maxExperience, _point, _strength, _agility, _skillPoint, _skillUnlocked,
			_towerID, _towerType, _towerPlace, _towerHealth, _towerReady, 
			_wood, _maxWood,_stone, _maxStone, _metal, _maxMetal, _gold, _potionHealth, _weaponName, _armorName, 
			_chapter, _scene, _storyPart, _isRondoAlive, _isLarryAlive, _countComeToResourceShop, _countComeToPotionShop, _countComeToWeaponShop, _countComeToArmorShop, _countComeToSavePlace, _countOpenPlayerStatus,
			_lastSaveDate,  _lastPosition, _lastLocation, _lastTimeCount);
		return data;
	}

	/// <summary>
	/// Zeroes the four currencies. Potions, tower lists and the resource caps are left as they are.
	/// </summary>
	private void SetStarterResource() {
		wood = 0;
		stone = 0;
		metal = 0;
		gold = 0;
	}
	/// <summary>
	/// Both handled classes get the same starter values, and any other class string leaves those
	/// fields unchanged. Max and current health reset to 100 in every case.
	/// </summary>
	private void SetStarterStatus(string _class) {
		maxHealth = 100;
		switch (_class) {
		case "Swordman":
			baseMaxHealth = 100;
			strength = 1;
			agility = 1;
			weapon = string.Empty;
			armor = string.Empty;
			break;
		case "Archer":
			baseMaxHealth = 100;
			strength = 1;
			agility = 1;
			weapon = string.Empty;
			armor = string.Empty;
			break;
		}
		health = maxHealth;
	}

	/// <summary>
	/// Adds experience and levels up as many times as the total covers, carrying the remainder each
	/// time. Example: at level 1 with 0 of 10, adding 25 gives level 2 with 15 left and a threshold
	/// of 12, then level 3 with 3 left and a threshold of 14, plus 4 points. Each level-up also
	/// heals to the new max health.
	/// </summary>
	public void AddExperience(int _amount) {
		// At the cap nothing is added. Below the cap the loop can still pass maxLevel, and the
		// clamp after the loop brings level back.
		if (level < maxLevel) {
			experience += _amount;

			while (experience >= maxExperience) {
				level++;
				point += 2;
				experience -= maxExperience;
				maxExperience = Mathf.RoundToInt (maxExperience * 1.15f);

				// Base stats grow only for the two named classes. Other classes still gain level,
				// points and a higher threshold.
				switch (playerClass) {
				case "Swordman":
					baseMaxHealth = _BaseMaxHealth ();
					baseDamage = _Damage ();
					baseDefense = _Defense ();
					baseAttackSpeed = _AttackSpeed ();
					break;
				case "Archer":
					baseMaxHealth = _BaseMaxHealth ();
					baseDamage = _Damage ();
					baseDefense = _Defense ();
					baseAttackSpeed = _AttackSpeed ();
					break;
				}
				maxHealth = _MaxHealth ();
				health = maxHealth;

				// A skill point is granted at every fifth level: 5, 10, 15 and so on.
				if (level % 5 == 0) {
					skillPoint++;
				}

				// Tutorial 19 at level 2 goes to whichever scene manager exists, and the in-game
				// one is checked first.
				if (InGameManager.manager != null) {
					if (level == 2) {
						InGameManager.manager.UIManager.ShowTutorial (19);
					}
				}
				else if (MainBuildingManager.manager != null) {
					if (level == 2) {
						MainBuildingManager.manager.UIManager.ShowTutorial (19);
					}
				}
			}
		}
		// Only level is clamped. Points, skill points and stat growth gained from levels past the
		// cap remain.
		if (level > maxLevel) {
			level = maxLevel;
		}
	}
	public void AddGold(int _amount) {
		gold += _amount;
	}

	private int _Damage() {
		return (baseDamage + 1);
	}
	/// <summary>
	/// Uses integer division: strength 1 adds 0 and strength 7 adds 1.
	/// </summary>
	public int Damage { get { return baseDamage + (strength / 4) + DatabaseManager.manager.WeaponDamage(weapon, playerClass); } }

	private int _MaxDamage() {
		// Uses integer arithmetic: agility 1 adds 0 and agility 5 adds 10/3 = 3.
		return (baseDamage + (agility*2/3));
	}
	/// <summary>
	/// Same as Damage plus the agility bonus, so it is never below Damage when agility is not
	/// negative.
	/// </summary>
	public int MaxDamage { get { return _MaxDamage () + (strength/4) + DatabaseManager.manager.WeaponDamage (weapon, playerClass); } }

	private int _Defense() {
		return (baseDefense + 1);
	}
	/// <summary>
	/// Strength adds one point of defense per 12, using integer division.
	/// </summary>
	public int Defense { get { return baseDefense + (strength / 12) + DatabaseManager.manager.ArmorDefense (armor); } }

	private float _AttackSpeed() {
		// Multiplies by a factor below 1 that nears 1 as level rises, for example 0.3 becomes
		// about 0.291 at level 2. Growth applies it once per level, so the effect compounds.
		return (baseAttackSpeed * (level/(level + 0.05882353f)));
	}
	/// <summary>
	/// Divides by agility/(agility + 0.333...), which is 0.75 at agility 1 and nears 1 as agility
	/// rises. The result therefore falls toward _AttackSpeed() as agility grows.
	/// </summary>
	public float AttackSpeed { get { return _AttackSpeed () / (agility/(agility + 0.33333334f)); } }

	public int Health { get { return health; } set { health = value; } }

	private int _BaseMaxHealth() {
		// Each level-up adds 10 to the base max health.
		return (baseMaxHealth + 10);
	}
	private int _MaxHealth() {
		return (baseMaxHealth + (strength / 4));
	}
	public int MaxHealth { get { return maxHealth; } set { maxHealth = value; } }
	/// <summary>
	/// Call this after changing strength so maxHealth picks up strength/4. Current health is left
	/// unchanged.
	/// </summary>
	public void ChangeMaxHealthDependOnStrength() {
		maxHealth = _MaxHealth ();
	}

	/// <summary>
	/// Appends to all five lists at once so their indexes stay aligned.
	/// </summary>
	public void AddTower(string _id, int _type, string _place, int _health, bool _isReady) {
		totalTowerID.Add (_id);
		totalTowerType.Add (_type);
		totalTowerPlaceName.Add (_place);
		totalTowerHealth.Add (_health);
		totalTowerReady.Add (_isReady);
	}
	/// <summary>
	/// The id must be in the list, because IndexOf returns -1 otherwise and the indexer throws.
	/// With duplicate ids, only the first match is changed. The same holds for SetTowerHealth.
	/// </summary>
	public void ActiveTower(string _id, bool _isReady) {
		var index = totalTowerID.IndexOf(_id);
		totalTowerReady [index] = _isReady;
	}
	public void SetTowerHealth(string _id, int _health) {
		var index = totalTowerID.IndexOf(_id);
		totalTowerHealth [index] = _health;
	}
	/// <summary>
	/// Removes the same index from every list so they stay aligned. The id rule is the same as for
	/// ActiveTower.
	/// </summary>
	public void RemoveTower(string _id) {
		var index = totalTowerID.IndexOf (_id);
		totalTowerID.RemoveAt (index);
		totalTowerType.RemoveAt (index);
		totalTowerPlaceName.RemoveAt (index);
		totalTowerHealth.RemoveAt (index);
		totalTowerReady.RemoveAt (index);
	}

	/// <summary>
	/// Resets level to 1 and replays each level-up from 2 up to _level, without using experience.
	/// The other grown fields build on their current values, so starter values must be set first. A
	/// _level of 1 or below only resets level.
	/// </summary>
	private void CalculateStatusWithLevel(int _level) {
		level = 1;
		for (int i = 2; i <= _level; i++) {
			maxExperience = Mathf.RoundToInt (maxExperience * 1.15f);
			point += 2;
			level += 1;

			switch (playerClass) {
			case "Swordman":
				baseMaxHealth = _BaseMaxHealth ();
				baseDamage = _Damage ();
				baseDefense = _Defense ();
				baseAttackSpeed = _AttackSpeed ();
				break;
			case "Archer":
				baseMaxHealth = _BaseMaxHealth ();
				baseDamage = _Damage ();
				baseDefense = _Defense ();
				baseAttackSpeed = _AttackSpeed ();
				break;
			}
			maxHealth = _MaxHealth ();
			health = maxHealth;

			if (level % 5 == 0) {
				skillPoint++;
			}
		}
	}
}
