/*
 * Holds the player's character data and applies every change to it: hits, poison, stun, potion and
 * regeneration healing, experience, gold and resources. Each change is echoed on the player's
 * floating-text UI and on whichever of InGameManager or MainBuildingManager exists. characterInfo
 * stays null until PreparationPlayerAssets loads it from DatabaseManager, so that call must come
 * before any health, angle or resource method, and before the first regeneration tick five seconds
 * after Start. Damage enters through the two DecreaseHealth overloads, which share a defense
 * formula, a story-scene health floor and the game-over check. Poison and stun call back into them
 * from coroutines.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds these components when this script is attached, so the GetComponent calls for the
/// build script and Rigidbody find them.
/// </summary>
[RequireComponent(typeof(PlayerMovementScript))]
[RequireComponent(typeof(PlayerBuildControlScript))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerScript : MonoBehaviour {

	[SerializeField]
	private PlayerUserInterface uiPlayer;
	[SerializeField]
	private PlayerAttack playerAttackScript;
	[SerializeField]
	private PlayerSwordmanSkillScript swordmanSkill;
	[SerializeField]
	private PlayerArcherSkillScript archerSkill;
	[SerializeField]
	private SpriteRenderer characterSpriteRenderer;
	[SerializeField]
	private AudioSource[] characterAudioSource;

	/// <summary>
	/// Set in PreparationPlayerAssets from DatabaseManager.Character; every health, resource and
	/// story field read in this class comes from it.
	/// </summary>
	private CharacterClass characterInfo;
	private PlayerBuildControlScript playerBuild;

	/// <summary>
	/// In this class it takes "Normal", "Hitted" or "Dead". Both hit paths set "Hitted", and only
	/// the knockback push sets it back to "Normal".
	/// </summary>
	private string status = "Normal";
	private float playerAngle;
	/// <summary>
	/// Last movement direction recorded by CharacterAnimation: Forward, Backward, Left or Right. It
	/// is null until the first move.
	/// </summary>
	private string playerPerspective;

	/// <summary>
	/// Space-separated tags such as "Stun " and "Poison ". Each is added at most once and removed
	/// with Replace when its coroutine ends.
	/// </summary>
	private string statusAilments = string.Empty;

	/// <summary>
	/// A non-null handle does not mean poison is active, so PoisonStatusAilments also checks for
	/// the tag in statusAilments.
	/// </summary>
	private IEnumerator enumPoisonStatusAilments;
	private IEnumerator enumPoisonStatusAilmentsUI;
	/// <summary>
	/// Seconds of poison elapsed, counted in whole-second ticks and reset to zero by each new
	/// application.
	/// </summary>
	private float poisonDelayDuration;
	/// <summary>
	/// Total poison length in seconds; a repeated application keeps the larger of the old and new
	/// values.
	/// </summary>
	private float poisonDuration;

	public CharacterClass CharacterInfo {
		get { return characterInfo; }
	}
	public string Status {
		get { return status; }
		set { status = value; }
	}
	public PlayerUserInterface UIPlayer {
		get { return uiPlayer; }
	}
	public PlayerAttack PlayerAttackScript {
		get { return playerAttackScript; }
	}
	public PlayerBuildControlScript PlayerBuild {
		get { return playerBuild; }
	}
	public PlayerSwordmanSkillScript SwordmanSkill {
		get { return swordmanSkill; }
	}
	public PlayerArcherSkillScript ArcherSkill {
		get { return archerSkill; }
	}

	public Sprite CharacterSprite {
		get { return characterSpriteRenderer.sprite; }
	}

	public string StatusAilments {
		get { return statusAilments; }
	}

	public AudioSource[] CharacterAudioSource {
		get { return characterAudioSource; }
	}

	public float PlayerAngle {
		get { return playerAngle; }
		set { playerAngle = value; }
	}
	public string PlayerPerspective {
		get { return playerPerspective; }
	}

	private void Start() {
		playerBuild = GetComponent<PlayerBuildControlScript> ();

		SetAudioSource ();

		PlayerRegenHealth ();
	}

	private void SetAudioSource() {
		AudioScript.audio.SetOtherAudioSource (characterAudioSource);
	}

	/// <summary>
	/// Unrecognised types are ignored. Move types set one animator axis to ±2 and record the
	/// facing. Idle clears both axes, while the NotMove types clear only one, so the other axis
	/// keeps animating.
	/// </summary>
	public void CharacterAnimation(string _type) {
		Animator playerAnim = characterSpriteRenderer.GetComponent<Animator> ();

		if (_type == "MoveForward") {
			playerPerspective = "Forward";
			playerAnim.SetInteger ("BackwardForward", 2);
		} else if (_type == "MoveBackward") {
			playerPerspective = "Backward";
			playerAnim.SetInteger ("BackwardForward", -2);
		} else if (_type == "MoveLeft") {
			playerPerspective = "Left";
			playerAnim.SetInteger ("LeftRight", -2);
		} else if (_type == "MoveRight") {
			playerPerspective = "Right";
			playerAnim.SetInteger ("LeftRight", 2);
		} else if (_type == "Idle") {
			playerAnim.SetInteger ("BackwardForward", 0);
			playerAnim.SetInteger ("LeftRight", 0);
		} else if (_type == "NotMoveHorizontal") {
			playerAnim.SetInteger ("LeftRight", 0);
		} else if (_type == "NotMoveVertical") {
			playerAnim.SetInteger ("BackwardForward", 0);
		} else if (_type == "Attack") {
			playerAnim.SetTrigger ("IsAttack");
		} else if (_type == "Thrust") {
			playerAnim.SetTrigger ("IsThrust");
		} else if (_type == "Hitted") {
			playerAnim.SetTrigger ("IsHitted");
		}
	}

	/// <summary>
	/// The UI shows the requested amount even when the cap cuts it: at 90/100 health, healing 40
	/// displays 40 but health ends at 100.
	/// </summary>
	private void IncreaseHealth(int _amount) {
		uiPlayer.ShowIncreaseHealth (_amount);

		characterInfo.Health += _amount;
		if (characterInfo.Health > characterInfo.MaxHealth) {
			characterInfo.Health = characterInfo.MaxHealth;
		}
	}

	/// <summary>
	/// With _isPoison set, the camera shake, mode change, hit sound and hit effect are replaced by
	/// the poison effect, and defense is not applied.
	/// </summary>
	public void DecreaseHealth(int _damage, bool _isPoison, bool _isMagic) {
		if (!_isPoison) {
			if (InGameManager.manager != null) {
				InGameManager.manager.UIManager.CameraShake ();
				InGameManager.manager.UIManager.ChangeMode ("Play-Attack");
			} else if (MainBuildingManager.manager != null) {
				MainBuildingManager.manager.UIManager.CameraShake ();
				MainBuildingManager.manager.UIManager.ChangeMode ("Play-Attack");
			}
		}

		status = "Hitted";
		CharacterAnimation ("Hitted");

		if (!_isPoison) {
			if (characterInfo.PlayerClass == "Swordman") {
				if (characterInfo.PlayerGender == "Male") {
					AudioScript.audio.PlayMaleSwordmanHitted();
				} else if (characterInfo.PlayerGender == "Female") {
					AudioScript.audio.PlayFemaleSwordmanHitted();
				}
			} else if (characterInfo.PlayerClass == "Archer") {
				if (characterInfo.PlayerGender == "Male") {
					AudioScript.audio.PlayMaleArcherHitted();
				} else if (characterInfo.PlayerGender == "Female") {
					AudioScript.audio.PlayFemaleArcherHitted();
				}
			}

			if (InGameManager.manager != null) {
				InGameManager.manager.UIManager.HitEffectControl ();
			} else if (MainBuildingManager.manager != null) {
				MainBuildingManager.manager.UIManager.HitEffectControl ();
			}
		} else {
			if (InGameManager.manager != null) {
				InGameManager.manager.UIManager.PoisonEffectControl ();
			} else if (MainBuildingManager.manager != null) {
				MainBuildingManager.manager.UIManager.PoisonEffectControl ();
			}
		}

		int playerTakenDamage = _damage;
		// Physical damage scales by damage over defense. For example, 10 damage against Defense 20
		// gives round(10 × 0.5) = 5, while 30 against 20 gives round(30 × 1.5) = 45.
		if (!_isMagic && !_isPoison) {
			playerTakenDamage = Mathf.RoundToInt ((float)_damage * ((float)_damage / CharacterInfo.Defense));
		}

		if (playerTakenDamage < 0) {
			playerTakenDamage = 0;
		}

		uiPlayer.ShowDamageTaken (playerTakenDamage, _isPoison);

		characterInfo.Health -= playerTakenDamage;
		// In chapter 1, scene 16, story parts 2 and 3, health cannot fall below a quarter of
		// MaxHealth: with MaxHealth 100, a drop to 10 is raised to 25. Elsewhere health is clamped
		// at zero.
		if (characterInfo.Health < characterInfo.MaxHealth * 0.25f && characterInfo.Chapter == 1 && characterInfo.Scene == 16
			&& (characterInfo.StoryPart == 2 || characterInfo.StoryPart == 3)) {
			characterInfo.Health = Mathf.RoundToInt (characterInfo.MaxHealth * 0.25f);
		} else {
			if (characterInfo.Health < 0) {
				characterInfo.Health = 0;
			}
		}

		// Uses <= so that health resting exactly on the floor also advances the story. Because the
		// floor holds health there, every later hit in that scene comes back to this branch, calls
		// ShowNextStoryUIScene again and never reaches game over.
		if (characterInfo.Health <= characterInfo.MaxHealth * 0.25f && characterInfo.Chapter == 1 && characterInfo.Scene == 16
			&& (characterInfo.StoryPart == 2 || characterInfo.StoryPart == 3)) {
			characterInfo.Chapter = 1;
			characterInfo.Scene = 16;
			characterInfo.StoryPart = 3;

			InGameManager.manager.UIManager.ShowNextStoryUIScene();
			characterInfo.Health = Mathf.RoundToInt (characterInfo.MaxHealth * 0.25f);
		} else {
			// Only an exact zero ends the game; the clamp above turns any lethal hit into zero.
			if (characterInfo.Health == 0) {
				status = "Dead";

				if (InGameManager.manager != null) {
					InGameManager.manager.MenuStatus = "GameOver";
					InGameManager.manager.UIManager.ShowGameOver ();
				} else if (MainBuildingManager.manager != null) {
					MainBuildingManager.manager.MenuStatus = "GameOver";
					MainBuildingManager.manager.UIManager.ShowGameOver ();
				}
			}
		}

		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.ShakeHealthBar ();
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.ShakeHealthBar ();
		}
	}

	/// 넉백
	public void DecreaseHealth(int _damage, Vector3 _sourcePos, float _forcePower, bool _isMagic) {
		// This is the knockback hit. It always shakes the camera and plays the hit effect, and
		// applies defense unless _isMagic is set. It uses the same story floor and game-over rules
		// as the other overload, then pushes the player away from _sourcePos.
		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.CameraShake ();
			InGameManager.manager.UIManager.ChangeMode ("Play-Attack");
			InGameManager.manager.UIManager.HitEffectControl();
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.CameraShake ();
			MainBuildingManager.manager.UIManager.ChangeMode ("Play-Attack");
			MainBuildingManager.manager.UIManager.HitEffectControl();
		}

		status = "Hitted";
		CharacterAnimation ("Hitted");

		int playerTakenDamage = _damage;
		if (!_isMagic) {
			playerTakenDamage = Mathf.RoundToInt ((float)_damage * ((float)_damage / CharacterInfo.Defense));
		}

		if (playerTakenDamage < 0) {
			playerTakenDamage = 0;
		}

		if (characterInfo.PlayerGender == "Male") {
			AudioScript.audio.PlayMaleSwordmanHitted();
		} else if (characterInfo.PlayerGender == "Female") {
			AudioScript.audio.PlayFemaleSwordmanHitted();
		}

		uiPlayer.ShowDamageTaken (playerTakenDamage, false);

		characterInfo.Health -= playerTakenDamage;
		if (characterInfo.Health < characterInfo.MaxHealth * 0.25f && characterInfo.Chapter == 1 && characterInfo.Scene == 16
			&& (characterInfo.StoryPart == 2 || characterInfo.StoryPart == 3)) {
			characterInfo.Health = Mathf.RoundToInt (characterInfo.MaxHealth * 0.25f);
		} else {
			if (characterInfo.Health < 0) {
				characterInfo.Health = 0;
			}
		}

		if (characterInfo.Health <= characterInfo.MaxHealth * 0.25f && characterInfo.Chapter == 1 && characterInfo.Scene == 16
			&& (characterInfo.StoryPart == 2 || characterInfo.StoryPart == 3)) {
			characterInfo.Chapter = 1;
			characterInfo.Scene = 16;
			characterInfo.StoryPart = 3;

			InGameManager.manager.UIManager.ShowNextStoryUIScene();
			characterInfo.Health = Mathf.RoundToInt (characterInfo.MaxHealth * 0.25f);
		} else {
			if (characterInfo.Health == 0) {
				status = "Dead";

				if (InGameManager.manager != null) {
					InGameManager.manager.MenuStatus = "GameOver";
					InGameManager.manager.UIManager.ShowGameOver ();
				} else if (MainBuildingManager.manager != null) {
					MainBuildingManager.manager.MenuStatus = "GameOver";
					MainBuildingManager.manager.UIManager.ShowGameOver ();
				}
			}
		}

		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.ShakeHealthBar ();
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.ShakeHealthBar ();
		}

		// The push coroutine restores status to "Normal" after five physics steps.
		StartCoroutine (ForceCharacter (_sourcePos, _forcePower));
	}

	public void AddExperience(int _amount) {
		uiPlayer.ShowIncreaseExperience (_amount);
		CharacterInfo.AddExperience (_amount);
	}

	public void AddGold(int _amount) {
		uiPlayer.ShowIncreaseGold (_amount);
		CharacterInfo.AddGold (_amount);
	}

	/// <summary>
	/// Aims the attack pivot along the rigidbody's horizontal velocity: a velocity of (0, 0, 1)
	/// gives Atan2(1, 0) = 90°. When the player is not moving, the previous angle is kept.
	/// </summary>
	public void SetPlayerAngle() {
		Vector3 movement = GetComponent<Rigidbody> ().velocity;

		if (movement != Vector3.zero) {
			Vector3 move = movement - Vector3.zero;

			playerAngle = Mathf.Atan2 (move.z, move.x) * Mathf.Rad2Deg;

			if (characterInfo.PlayerClass == "Swordman") {
				Vector3 swordmanAttackAngleZ = playerAttackScript.SwordmanAttackScript.Pivot.localEulerAngles;
				// Only the pivot's Z rotation is replaced; X and Y keep their current values.
				swordmanAttackAngleZ.z = playerAngle;
				playerAttackScript.SwordmanAttackScript.Pivot.localEulerAngles = swordmanAttackAngleZ;
			} else if (characterInfo.PlayerClass == "Archer") {
				Vector3 archerAttackAngleZ = playerAttackScript.ArcherAttackScript.Pivot.localEulerAngles;
				archerAttackAngleZ.z = playerAngle;
				playerAttackScript.ArcherAttackScript.Pivot.localEulerAngles = archerAttackAngleZ;
			}
		}
	}

	/// <summary>
	/// Aims from _startPos toward _currentPos in the XY plane: going from (0, 0) to (1, 1) gives
	/// 45°. Equal points leave the angle unchanged.
	/// </summary>
	public void SetPlayerAngle(Vector3 _currentPos, Vector3 _startPos) {
		if (_currentPos != _startPos) {
			Vector3 moveAimAngle = _currentPos - _startPos;

			playerAngle = Mathf.Atan2 (moveAimAngle.y, moveAimAngle.x) * Mathf.Rad2Deg;

			if (characterInfo.PlayerClass == "Swordman") {
				Vector3 swordmanAttackAngleZ = playerAttackScript.SwordmanAttackScript.Pivot.localEulerAngles;
				swordmanAttackAngleZ.z = playerAngle;
				playerAttackScript.SwordmanAttackScript.Pivot.localEulerAngles = swordmanAttackAngleZ;
			} else if (characterInfo.PlayerClass == "Archer") {
				Vector3 archerAttackAngleZ = playerAttackScript.ArcherAttackScript.Pivot.localEulerAngles;
				archerAttackAngleZ.z = playerAngle;
				playerAttackScript.ArcherAttackScript.Pivot.localEulerAngles = archerAttackAngleZ;
			}
		}
	}

	private void PlayerRegenHealth() {
		StartCoroutine (IePlayerRegenHealth ());
	}

	/// <summary>
	/// Subtracts with no lower bound. An unknown type changes nothing, but the resource UI is still
	/// refreshed.
	/// </summary>
	public void DecreaseResource(string _type, int _amount) {
		if (_type == "Wood") {
			characterInfo.Wood -= _amount;
		} else if (_type == "Stone") {
			characterInfo.Stone -= _amount;
		} else if (_type == "Metal") {
			characterInfo.Metal -= _amount;
		} else if (_type == "Gold") {
			characterInfo.Gold -= _amount;
		}

		InGameManager.manager.UIManager.SetResourceUI ();
	}

	/// <summary>
	/// Each potion heals 40, capped at MaxHealth by IncreaseHealth. With no potions left, nothing
	/// happens.
	/// </summary>
	public void UsePotion() {
		if (characterInfo.PotionHealth > 0) {
			characterInfo.PotionHealth--;
			IncreaseHealth (40);

			if (InGameManager.manager != null) {
				InGameManager.manager.UIManager.SetPotionUI ();
			} else if (MainBuildingManager.manager != null) {
				MainBuildingManager.manager.UIManager.SetPotionUI ();
			}
		}
	}

	/// <summary>
	/// Applies the knockback hit first, then runs the three-second stun tag alongside it.
	/// </summary>
	public void StunStatusAilments(int _damage, Vector3 _sourcePosition, float _forcePower, bool _isMagic) {
		DecreaseHealth (_damage, _sourcePosition, _forcePower, _isMagic);
		StartCoroutine (IeStunStatusAilments ());
	}

	public void PoisonStatusAilments(int _damagePerSecond, float _duration) {
		// A new poison starts when none has run yet or the last one has finished and removed its
		// tag. StartCoroutine runs the coroutine up to its first yield, so the "Poison " tag is
		// already set when this call returns.
		if (enumPoisonStatusAilments == null || !statusAilments.Contains("Poison")) {
			enumPoisonStatusAilments = IePoisonStatusAilments (_damagePerSecond);

			poisonDelayDuration = 0.0f;
			poisonDuration = _duration;

			StartCoroutine (enumPoisonStatusAilments);
		} else {
			// Re-poisoning restarts the elapsed count and keeps the longer duration, but keeps the
			// old damage rate. For example, 3 s into a 5 s poison, a 4 s call gives five more
			// ticks at the old rate.
			if (statusAilments.Contains("Poison")) {
				poisonDelayDuration = 0.0f;
				poisonDuration = Mathf.Max (poisonDuration, _duration);
			}
		}
	}

	/// <summary>
	/// Picks the sprite and animator controller that match the loaded character's class and gender.
	/// </summary>
	public void PreparationPlayerAssets() {
		DatabaseManager database = DatabaseManager.manager;

		characterInfo = database.Character;

		characterSpriteRenderer.sprite = database.GetCharacterSprite (characterInfo.PlayerClass, characterInfo.PlayerGender);
		characterSpriteRenderer.GetComponent<Animator> ().runtimeAnimatorController = database.GetCharacterAnimator (characterInfo.PlayerClass, characterInfo.PlayerGender);
	}

	/// <summary>
	/// Every 5 seconds, heals ceil(1% of MaxHealth) when health is below max: MaxHealth 150 heals 2
	/// per tick. The loop runs for the life of this object.
	/// </summary>
	private IEnumerator IePlayerRegenHealth() {
		while (true) {
			yield return new WaitForSeconds (5.0f);

			if (characterInfo.Health < characterInfo.MaxHealth) {
				IncreaseHealth (Mathf.CeilToInt (characterInfo.MaxHealth * 0.01f));
			}
		}
	}

	/// 기절 디버프
	private IEnumerator IeStunStatusAilments() {
		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.ShowStatusAilment ("Stun");
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.ShowStatusAilment ("Stun");
		}

		// The tag is added only once, so a second stun during the first does not duplicate it.
		if (!StatusAilments.Contains ("Stun")) {
			statusAilments += "Stun ";
		}

		for (int i = 0; i < 3; i++) {
			yield return new WaitForSeconds (1.0f);
		}

		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.HideStatusAilment ("Stun");
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.HideStatusAilment ("Stun");
		}

		if (StatusAilments.Contains ("Stun")) {
			statusAilments = statusAilments.Replace ("Stun ", string.Empty);
		}
	}

	/// 중독 디버프
	private IEnumerator IePoisonStatusAilments(int _damagePerSecond) {
		bool isPoisonUIEnable = false;

		poisonDelayDuration = 0.0f;
		// A fresh blink enumerator is made for each poison run; isPoisonUIEnable ensures it is
		// started at most once.
		enumPoisonStatusAilmentsUI = IePoisonStatusAilmentsUI ();

		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.ShowStatusAilment ("Poison");
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.ShowStatusAilment ("Poison");
		}

		if (!StatusAilments.Contains ("Poison")) {
			statusAilments += "Poison ";
		}

		// While playing, each pass applies one tick followed by a 1-second wait.
		// When the menu is not in play, the loop waits a frame and applies no tick.
		while (poisonDelayDuration < poisonDuration) {
			// Paused frames do not advance poisonDelayDuration, so time spent paused does not
			// count toward the duration.
			if (InGameManager.manager != null) {
				if (!InGameManager.manager.MenuStatus.Contains ("Play")) {
					yield return new WaitForEndOfFrame ();
					continue;
				}
			} else if (MainBuildingManager.manager != null) {
				if (!MainBuildingManager.manager.MenuStatus.Contains ("Play")) {
					yield return new WaitForEndOfFrame ();
					continue;
				}
			}

			DecreaseHealth (_damagePerSecond, true, false);

			// Blinking starts once two or fewer seconds remain. For a 5 s poison, ticks land at
			// elapsed 0 to 4, and the blink starts on the tick at elapsed 3.
			if (poisonDelayDuration >= poisonDuration - 2 && !isPoisonUIEnable) {
				isPoisonUIEnable = true;
				StartCoroutine (enumPoisonStatusAilmentsUI);
			} else if (poisonDelayDuration >= poisonDuration && isPoisonUIEnable) {
				isPoisonUIEnable = false;
				StopCoroutine (enumPoisonStatusAilmentsUI);
			}

			yield return new WaitForSeconds (1.0f);
			poisonDelayDuration += 1.0f;
		}

		isPoisonUIEnable = false;
		// Stops the blink if it is still running, then hides the icon and removes the tag, so the
		// next application starts a new coroutine.
		StopCoroutine (enumPoisonStatusAilmentsUI);

		if (InGameManager.manager != null) {
			InGameManager.manager.UIManager.HideStatusAilment ("Poison");
		} else if (MainBuildingManager.manager != null) {
			MainBuildingManager.manager.UIManager.HideStatusAilment ("Poison");
		}

		if (StatusAilments.Contains ("Poison")) {
			statusAilments = statusAilments.Replace ("Poison ", string.Empty);
		}

		yield return null;
	}

	/// <summary>
	/// Eight hide/show cycles of half a second each, 4 s in total, ending with the icon shown.
	/// </summary>
	private IEnumerator IePoisonStatusAilmentsUI() {
		for (int i = 0; i < 8; i++) {
			if (InGameManager.manager != null) {
				yield return new WaitForSeconds (0.25f);
				InGameManager.manager.UIManager.HideStatusAilment ("Poison");

				yield return new WaitForSeconds (0.25f);
				InGameManager.manager.UIManager.ShowStatusAilment ("Poison");
			} else if (MainBuildingManager.manager != null) {
				yield return new WaitForSeconds (0.25f);
				MainBuildingManager.manager.UIManager.HideStatusAilment ("Poison");

				yield return new WaitForSeconds (0.25f);
				MainBuildingManager.manager.UIManager.ShowStatusAilment ("Poison");
			}
		}

		yield return null;
	}

	/// 타격 시 캐릭터 뒤로 밀려나는 함수
	private IEnumerator ForceCharacter(Vector3 _sourcePos, float _forcePower) {
		for (int i = 0; i < 5; i++) {
			// The push is not normalised, so it grows with distance: 2 units away with _forcePower
			// 1 gives a force of 200 on each of the five physics steps. Applying it at _sourcePos
			// rather than the centre of mass can also add torque.
			Vector3 forcePower = (this.transform.position - _sourcePos);
			GetComponent<Rigidbody> ().AddForceAtPosition (forcePower * 100 * _forcePower, _sourcePos, ForceMode.Force);

			yield return new WaitForFixedUpdate ();
		}

		status = "Normal";
	}
}
