/*
 * Drives one enemy: it walks a chain of NavMeshAgent waypoints, heads for a tower or the player
 * when those targets are enabled, takes hits and status effects, and is removed when it dies or
 * reaches the main building. Start scales its stats by the player's level, then launches looping
 * coroutines that check for player and tower contact on each fixed step, plus a skill loop for
 * bosses. The string status field ("Move", "Idle", "Stun", "Die") is shared by everything: hits,
 * stuns and the boss skill set and restore it, and the attack loops read it before each strike.
 * Most calls use whichever of InGameManager.manager or MainBuildingManager.manager is non-null, so
 * one of them must exist. The spawner and destination array must be assigned before Start reaches
 * its second yield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyScript : MonoBehaviour {

	/// <summary>
	/// Chosen in the inspector; IeHitPlayer branches on this to pick a close swing or a spawned
	/// projectile.
	/// </summary>
	[SerializeField] private enemyAttackTypeList enemyAttackType;
	/// <summary>
	/// Physics or Magic; passed as the last flag of Player.DecreaseHealth and copied onto
	/// projectiles as IsMagic.
	/// </summary>
	[SerializeField] private enemyAttackCategoryList enemyAttackCategory;
	/// <summary>
	/// Poison adds a poison effect to each landed hit, or sets IsPoison on the projectile.
	/// </summary>
	[SerializeField] private enemyAttackStatusAilmentTypeList enemyAttackStatusAilmentType;

	//SpawnEnemyScript Property
	private SpawnEnemyScript spawner;
	/// <summary>
	/// Write-only. CheckHealth's delayed destroy and EnterMainBuilding read spawner.EnemyList, so
	/// this must be set before either can run.
	/// </summary>
	public SpawnEnemyScript Spawner {
		set { spawner = value; }
	}

	//Enemy Info
	[SerializeField] private string enemyName = "EnemyMeleeType1";
	/// <summary>
	/// Only the exact value "Boss" makes Start compute skillDamage and start the skill loop.
	/// </summary>
	[SerializeField] private string enemyType = "Normal";
	/// <summary>
	/// Added to the player through AddGold once, when CheckHealth first moves the enemy to "Die".
	/// </summary>
	[SerializeField] private int gold;
	
	//Enemy Status
	private string status = "Move";
	/// <summary>
	/// While true, Update steers toward the player instead of the waypoint chain, and random
	/// retargeting in Hitted has an effect. Set and cleared by the WarCry debuff.
	/// </summary>
	[SerializeField] private bool isProvoked;
	/// <summary>
	/// While true, both attack loops skip their strikes. Movement goes on.
	/// </summary>
	[SerializeField] private bool isFear;

	//Enemy Destination
	[SerializeField] private Transform[] destination;
	/// <summary>
	/// Index of the current waypoint. IeValidateDestination only moves it forward and stops at the
	/// last element.
	/// </summary>
	int indexDestination;
	/// <summary>
	/// Start and DisableTowerAttack read element indexDestination, so the array must hold at least
	/// one waypoint.
	/// </summary>
	public Transform[] Destination {
		set { destination = value; }
	}

	//Enemy Target
	[SerializeField] private bool isTargetTower;
	/// <summary>
	/// Latch so that TargetTower sends a tower path only once per tower. EnableTowerAttack clears
	/// it.
	/// </summary>
	private bool isAttackTower;
	private bool isTowerAvailable;
	private Transform towerPos;
	private bool isDetectPlayer;
	/// <summary>
	/// isTowerAvailable and towerPos are filled by EnableTowerAttack and emptied by
	/// DisableTowerAttack, by a random retarget in Hitted, or by IeHitTower once the tower is gone.
	/// </summary>
	public bool IsTowerAvailable {
		get { return isTowerAvailable; }
	}
	public Transform TowerPos {
		get { return towerPos; }
	}
	public bool IsDetectPlayer {
		get { return isDetectPlayer; }
		set { isDetectPlayer = value; }
	}

	//Enemy Main Status
	private int health = 100;
	/// <summary>
	/// Base value. Start scales it by player level and then fills health from it.
	/// </summary>
	[SerializeField] private int maxHealth = 100;
	[SerializeField] private int damage = 8;
	[SerializeField] private int defense = 1;

	//Enemy Attack Property
	[SerializeField] private float attackDelay = 1.25f;
	/// <summary>
	/// Length, in seconds, of the "Idle" pause that IeKnockBack applies after a push.
	/// </summary>
	private float knockBackTime = 0.3f;
	/// <summary>
	/// Holds the last coroutine created by ValidateDestination.
	/// </summary>
	private IEnumerator enumValidateDestination;

	//Enemy Component
	[SerializeField] private Collider detectionCollider;
	[SerializeField] private Animator enemyAnim;
	[SerializeField] private Transform healthBar;
	[SerializeField] private EnemyUserInterface uiEnemy;
	[SerializeField] private string[] resourceList;
	[SerializeField] private int[] resourceAmount;
	[SerializeField] private AudioSource[] AudioSourceList;
	[SerializeField] private EnemyAttackScript enemyAttack;
	[SerializeField] private EnemySkillScript enemySkill;
	/// <summary>
	/// Set only for bosses, as 1.5 times the scaled damage (integer halves). Example: damage 8
	/// gives 8 + 4 = 12.
	/// </summary>
	private int skillDamage;

	//Bullet Variable
	[SerializeField] private GameObject bullet;
	[SerializeField] private Transform bulletPivot;
	[SerializeField] private Transform bulletParent;

	/// <summary>
	/// The first yield lets other scripts' Start run before manager and player data is read. Each
	/// stat grows by (level-1) times a tenth of itself, using integer division. Example at level 5:
	/// maxHealth 100 becomes 100 + 4*10 = 140, but damage 8 stays 8, because 8/10 is 0. Stats below
	/// 10 never grow.
	/// </summary>
	IEnumerator Start() {
		
		// Wait for all start function in other script execute
		yield return new WaitForEndOfFrame();

		// Set some property
		SetAudioSource();
		if (InGameManager.manager != null) {
			maxHealth += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level-1) * (maxHealth/10));
			damage += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level-1) * (damage/10));
			defense += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level-1) * (defense/10));
		} else if (MainBuildingManager.manager != null) {
			maxHealth += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level-1) * (maxHealth/10));
			damage += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level-1) * (damage/10));
			defense += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level-1) * (defense/10));
		}
		health = maxHealth;
		// The agent moves the body but does not turn it, so Update can map agent velocity to
		// directional animations in local space.
		GetComponent<NavMeshAgent>().updateRotation = false;

		// Start corutine to check whether enemy attack player or not
		StartCoroutine(IeHitPlayer());

		// Start corutine to check whether enemy attack tower or not
		StartCoroutine(IeHitTower());

		// Start corutine to fire boss skill
		if (enemyType == "Boss") {
			skillDamage = damage + damage/2;
			StartCoroutine(IeEnemySkill());
		}

		// Wait next fixed update
		yield return new WaitForFixedUpdate();

		// Correct euler angle
		transform.localEulerAngles = Vector3.zero;

		// Set destination path for enemy
		GetComponent<NavMeshAgent>().SetDestination(destination[indexDestination].position);
	}

	/// <summary>
	/// Hands this enemy's sources to the shared AudioScript. The helpers below index this array by
	/// slot: 0 for hit, 1 for attack, 2 for skill.
	/// </summary>
	private void SetAudioSource() {
		AudioScript.audio.SetOtherAudioSource(AudioSourceList);
	}

	private void EnemyHittedSound() {
		AudioSourceList[0].Play();
	}

	private void EnemyAttackSound() {
		AudioSourceList[1].Play();
	}

	private void EnemySkillSound() {
		AudioSourceList[2].Play();
	}

	/// <summary>
	/// Picks a building-entry sound by exact enemyName. Other names play nothing.
	/// </summary>
	private void EnemyMainBuildingSound() {
		if (enemyName == "EnemyMeleeType1") {
			AudioScript.audio.PlayEnemyMeleeType1EnterMainBuilding();
		} else if (enemyName == "EnemyMeleeType2") {
			AudioScript.audio.PlayEnemyMeleeType2EnterMainBuilding();
		} else if (enemyName == "EnemyRangeType1") {
			AudioScript.audio.PlayEnemyRangeType1EnterMainBuilding();
		} else if (enemyName == "BossType1") {
			AudioScript.audio.PlayBossType1EnterMainBuilding();
		}
	}

	/// <summary>
	/// The Update body reads the menu status of whichever manager the scene has.
	/// </summary>
	private void Update() {
		// When the menu status lacks "Play", or the enemy is not moving, velocity and animation
		// speed are held at zero. If the skill sound is playing, all sources pause and are resumed
		// on the next moving frame. While moving, each frame re-aims at the tower or, if provoked,
		// at the player, and then schedules a waypoint check.
		if ((InGameManager.manager != null ? InGameManager.manager.MenuStatus : MainBuildingManager.manager.MenuStatus).Contains("Play")) {
			if (status == "Move") {
				EnemyAnimation(transform.InverseTransformVector(GetComponent<NavMeshAgent>().velocity));

				if (AudioSourceList[2].isPlaying) {
					for (int i = 0; i < AudioSourceList.Length; i++) {
						AudioSourceList[i].UnPause();
					}
					ValidateDestination();
				}
				if (destination.Length > 0 && !isProvoked) {
					AttackTower();
					ValidateDestination();
				} else if (isProvoked) {
					AttackPlayer();
					ValidateDestination();
				}
			} else {
				GetComponent<NavMeshAgent>().velocity = Vector3.zero;
				enemyAnim.speed = 0;
				
				if(AudioSourceList[2].isPlaying) {
					for (int i = 0; i < AudioSourceList.Length; i++) {
						AudioSourceList[i].Pause();
					}
				}
			}
		} else {
			GetComponent<NavMeshAgent>().velocity = Vector3.zero;
			enemyAnim.speed = 0;
			if(AudioSourceList[2].isPlaying) {
				for (int i = 0; i < AudioSourceList.Length; i++) {
					AudioSourceList[i].Pause();
				}
			}
		}
	}

	// No force hitted
	public void Hitted(int damage, bool isPlayer, bool isCritical) {
		EnemyHittedSound();
		int totalDamage = Mathf.RoundToInt(damage*((float)damage/(float)defense));
		if (totalDamage < 0) {
			totalDamage = 0;
		}
		if (!isCritical) {
			uiEnemy.ShowDamageTaken(totalDamage);
		} else {
			uiEnemy.ShowCriticalDamageTaken(totalDamage);
		}

		health -= totalDamage;

		ChangeHealthBar();

		if (status != "Die") {
			CheckHealth(health, isPlayer);
		}

		if (Random.Range(0, 100) < 20) {
			AttackPlayer();
			ValidateDestination();
			towerPos = null;
			isTowerAvailable = false;
		}
	}

	// Add some force while hitted
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical) {
		EnemyHittedSound();
		Vector3 hittedPos = (InGameManager.manager != null ? InGameManager.manager.Player : MainBuildingManager.manager.Player).transform.position;
        Vector3 knockbackDirection = transform.position - hittedPos;

        GetComponent<Rigidbody>().AddForceAtPosition(knockbackDirection*force*300, hittedPos);
        StartCoroutine(IeKnockBack());

		int totalDamage = Mathf.RoundToInt(damage*((float)damage/(float)defense));
		if (totalDamage < 0) {
			totalDamage = 0;
		}
		if (!isCritical) {
			uiEnemy.ShowDamageTaken(totalDamage);
		} else {
			uiEnemy.ShowCriticalDamageTaken(totalDamage);
		}
		health -= totalDamage;

		ChangeHealthBar();

		if (status != "Die") {
			CheckHealth(health, isPlayer);
		}

		if (Random.Range(0, 100) < 20) {
			AttackPlayer();
			ValidateDestination();
			towerPos = null;
			isTowerAvailable = false;
		}
	}

	// Add some force while hitted and Stun Status Ailment
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical, bool isStun, float statusDuration) {
		EnemyHittedSound();
		Vector3 hittedPos = (InGameManager.manager != null ? InGameManager.manager.Player : MainBuildingManager.manager.Player).transform.position;
        Vector3 knockbackDirection = transform.position - hittedPos;

        GetComponent<Rigidbody>().AddForceAtPosition(knockbackDirection*force*300, hittedPos);
        StartCoroutine(IeKnockBack());

		int totalDamage = Mathf.RoundToInt(damage*((float)damage/(float)defense));
		if (totalDamage < 0) {
			totalDamage = 0;
		}
		if (!isCritical) {
			uiEnemy.ShowDamageTaken(totalDamage);
		} else {
			uiEnemy.ShowCriticalDamageTaken(totalDamage);
		}
		health -= totalDamage;

		ChangeHealthBar();

		if (status != "Die") {
			CheckHealth(health, isPlayer);
		}

		if (isStun) {
			StartCoroutine(StunDuration(statusDuration));
		}
		
		if (Random.Range(0, 100) < 20) {
			AttackPlayer();
			ValidateDestination();
			towerPos = null;
			isTowerAvailable = false;
		}
	}

	/// <summary>
	/// Maps a skill name to a timed effect: WarCry provokes, WebArrow immobilizes, FearBomb blocks
	/// attacks. Other names are ignored.
	/// </summary>
	public void DeBuff(string skillName, float duration) {
		if (skillName == "WarCry") {
			StartCoroutine(IeWarCryDuration(duration));
		} else if (skillName == "WebArrow") {
			StartCoroutine(IeWebArrowDuration(duration));
		} else if (skillName == "FearBomb") {
			print("Enemy got Fear");
			StartCoroutine(IeFearBombDuration(duration));
		}
	}

	/// <summary>
	/// Scales the bar on x by the fraction of health left. Example: 70 of 140 gives 0.5.
	/// </summary>
	private void ChangeHealthBar() {
		Vector3 localScale = healthBar.localScale;
		localScale.x = (float) health/(float)maxHealth;
		healthBar.localScale = localScale;
	}

	/// <summary>
	/// Takes the agent velocity in local space. Each axis past ±0.05 sets one animator integer. An
	/// axis below the threshold is reset to 0, and with no motion both are reset through "Idle".
	/// Positive y maps to "MoveBackward" and negative y to "MoveForward".
	/// </summary>
	private void EnemyAnimation(Vector3 _moveVec){
		bool isMoveSide = false;
		bool isMoveForwardBackward = false;
		if(_moveVec.y > 0.05f)
		{
			isMoveForwardBackward = true;
			EnemyAnimation("MoveBackward");
		}
		if(_moveVec.y < -0.05f)
		{
			isMoveForwardBackward = true;
			EnemyAnimation("MoveForward");
		}
		if(_moveVec.x < -0.05f)
		{
			isMoveSide = true;
			EnemyAnimation("MoveLeft");
		}
		if(_moveVec.x > 0.05f)
		{
			isMoveSide = true;
			EnemyAnimation("MoveRight");
		}
		if(!isMoveSide && !isMoveForwardBackward)
		{
			EnemyAnimation("Idle");	
		}
		if(!isMoveSide)
		{
			EnemyAnimation("NotMoveHorizontal");
		}
		else if(!isMoveForwardBackward)
		{
			EnemyAnimation("NotMoveVertical");
		}
	}

	/// <summary>
	/// Resets animator speed to 1 on every call, undoing the freeze that Update applies when the
	/// enemy is not moving.
	/// </summary>
	private void EnemyAnimation(string _type) {
		enemyAnim.speed = 1f;
		if (_type == "MoveForward") {
			enemyAnim.SetInteger("BackwardForward", 2);
		} else if (_type == "MoveBackward") {
			enemyAnim.SetInteger("BackwardForward", -2);
		} else if (_type == "MoveLeft") {
			enemyAnim.SetInteger("LeftRight", -2);
		} else if (_type == "MoveRight") {
			enemyAnim.SetInteger("LeftRight", 2);
		} else if(_type == "Idle") {
			enemyAnim.SetInteger("BackwardForward", 0);
			enemyAnim.SetInteger("LeftRight", 0);
		} else if (_type == "NotMoveHorizontal") {
			enemyAnim.SetInteger("LeftRight", 0);
		} else if (_type == "NotMoveVertical") {
			enemyAnim.SetInteger("BackwardForward", 0);
		} else if (_type == "Die") {
			enemyAnim.SetTrigger("IsDie");
		} else if(_type == "Attack") {
			enemyAnim.SetTrigger("IsAttack");
		}
	}

	/// <summary>
	/// Returns a step along the dominant axis only, at 50 units per second. Example: offset
	/// (3,0,-5) has |z| greater than |x|, so it gives (0,0,-50*deltaTime). Any status other than
	/// "Move" gives zero.
	/// </summary>
	private Vector3 EnemyMovement(Vector3 currentPos, Vector3 targetPos) {
		if (status == "Move") {
			Vector3 localPos = targetPos - currentPos; 

			if (Mathf.Abs(localPos.x) >= Mathf.Abs(localPos.z)) {
				return new Vector3(50 * Mathf.Sign(localPos.x)*Time.deltaTime, 0, 0);
			} else if (Mathf.Abs(localPos.x) < Mathf.Abs(localPos.z)) {
				return new Vector3(0, 0, 50 * Mathf.Sign(localPos.z)*Time.deltaTime);
			}
		} 
		return Vector3.zero;
	}

	// Player's Resource
	private void DecreasePlayerResource() {
		PlayerScript script = null;
		if (InGameManager.manager != null) {
			script = InGameManager.manager.Player;
		} else if (MainBuildingManager.manager != null) {
			script = MainBuildingManager.manager.Player;
		}
		for (int i = 0; i < resourceList.Length; i++) {
			script.DecreaseResource(resourceList[i], resourceAmount[i]);
		}
	}

	/// <summary>
	/// Retargets only while the active manager's menu status contains "Play".
	/// </summary>
	public void AttackTower() {
		if (InGameManager.manager != null) {
			if (InGameManager.manager.MenuStatus.Contains("Play")) {
				TargetTower();
			}
		} else if (MainBuildingManager.manager != null) {
			if (MainBuildingManager.manager.MenuStatus.Contains("Play")) {
				TargetTower();
			}
		}
	}

	public void AttackPlayer() {
		if (InGameManager.manager != null) {
			if (InGameManager.manager.MenuStatus.Contains("Play")) {
				TargetPlayer();
			}
		} else if (MainBuildingManager.manager != null) {
			if (MainBuildingManager.manager.MenuStatus.Contains("Play")) {
				TargetPlayer();
			}
		}
	}

	/// <summary>
	/// Runs only while no tower is targeted and the agent is active. Each call schedules a fresh
	/// waypoint check 0.1 s later.
	/// </summary>
	private void ValidateDestination() {
		if (!isTowerAvailable && GetComponent<NavMeshAgent>().isActiveAndEnabled) {
			enumValidateDestination = IeValidateDestination();
			if (enumValidateDestination != null) {
				StopCoroutine(enumValidateDestination);
			}
			StartCoroutine(enumValidateDestination);
		}
	}

	/// <summary>
	/// Clearing isAttackTower lets the next TargetTower call send the agent to this tower.
	/// </summary>
	public void EnableTowerAttack(Transform _towerPos) {
		towerPos = _towerPos;
		isTowerAvailable = true;
		isAttackTower = false;
	}

	/// <summary>
	/// Sends the agent back to the waypoint it was on before it turned toward the tower.
	/// </summary>
	public void DisableTowerAttack() {
		towerPos = null;
		isTowerAvailable = false;
		GetComponent<NavMeshAgent>().destination = destination[indexDestination].position;
	}

	/// <summary>
	/// The building takes four times the scaled damage, and only in the InGameManager scene. The
	/// enemy leaves the spawner list before the emptiness check, so the last one to arrive can
	/// advance the story when progress is at Chapter 1, Scene 6, part 2.
	/// </summary>
	public void EnterMainBuilding(Collider other) {
		if (InGameManager.manager != null) {
			other.GetComponent<InGameMainBuildingScript>().DecreaseHealth(damage * 4);
		}
		
		EnemyMainBuildingSound();
		spawner.EnemyList.Remove(gameObject);
		if (spawner.IsEmpty()) {
			CharacterClass chara = null;
			if (InGameManager.manager != null) {
				chara = InGameManager.manager.Player.CharacterInfo;
				if (chara.Chapter == 1 && chara.Scene == 6 && chara.StoryPart == 2) {
					chara.StoryPart = 3;
					InGameManager.manager.UIManager.ShowNextStoryUIScene();
				}
			}
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Freezes the enemy for knockBackTime. It resumes "Move" only if nothing else, such as a stun
	/// or death, changed status during the wait.
	/// </summary>
	private IEnumerator IeKnockBack() {
		if (status != "Die"){
			status = "Idle";
			yield return new WaitForSeconds(knockBackTime);
			if (status == "Idle") status = "Move";
		}
		yield return null;
	}

	/// <summary>
	/// The status guard makes the death path run once. The detection collider is turned off, a
	/// death sound is picked by name, gold is paid, the bar is drained, the death animation is
	/// triggered and removal is scheduled. A repeat hit on a dead enemy only clamps health and the
	/// bar at zero.
	/// </summary>
	private void CheckHealth(int _health, bool _isPlayer) {
		if (_health <= 0 && status != "Die") {
			status = "Die";
			detectionCollider.enabled = false;

			//Give Gold 
			if (enemyName == "EnemyMeleeType1") {
				AudioScript.audio.PlayEnemyMeleeType1Die();
			} else if (enemyName == "EnemyMeleeType2") {
				AudioScript.audio.PlayEnemyMeleeType2Die();
			} else if (enemyName == "EnemyRangeType1") {
				AudioScript.audio.PlayEnemyRangeType1Die();
			} else if (enemyName == "BossType1") {
				AudioScript.audio.PlayBossType1Die();
			}
			if (InGameManager.manager != null) {
				InGameManager.manager.Player.AddGold(gold);
			} else if (MainBuildingManager.manager != null) {
				MainBuildingManager.manager.Player.AddGold(gold);
			}
			health = 0;
			ChangeHealthBar();
			AudioScript.audio.PlayDead();
			EnemyAnimation("Die");
			StartCoroutine(IeDelayDestroyEnemy());
		} else if (health < 0) {
			health = 0;
			ChangeHealthBar();
		}
	}

	/// <summary>
	/// The 0.75 s delay keeps the object alive while the death animation plays. The object is
	/// removed from the spawner list before the list is checked, and the last enemy to die can
	/// advance either of two story points.
	/// </summary>
	private IEnumerator IeDelayDestroyEnemy() {
		status = "Die";
		yield return new WaitForSeconds(0.75f);
		spawner.EnemyList.Remove(gameObject);
		if (spawner.IsEmpty()) {
			CharacterClass chara = null;
			if (InGameManager.manager != null) {
				chara = InGameManager.manager.Player.CharacterInfo;
				if (chara.Chapter == 1 && chara.Scene == 6 && chara.StoryPart == 2) {
					chara.StoryPart = 3;
					InGameManager.manager.UIManager.ShowNextStoryUIScene();
				} else if (chara.Chapter == 1 && chara.Scene == 27 && chara.StoryPart == 1) {
					chara.StoryPart = 2;
					InGameManager.manager.UIManager.ShowNextStoryUIScene();
				}
			}
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Every 8 s, an enemy named BossType1 fires its skill when IsSkill is true or
	/// ColliderWithTower holds any entries. The enemy is set to "Idle" for 1 s, the player is
	/// stunned for 3 s with skillDamage if IsSkill is set, and the towers in contact are stunned
	/// through TowerStunSkill.
	/// </summary>
	private IEnumerator IeEnemySkill() {
		while (true) {
			yield return new WaitForSeconds(8f);
			if (enemyName == "BossType1") {
				if (enemySkill.IsSkill || enemySkill.ColliderWithTower.Count > 0) {
					enemySkill.EnemySkillAnim.SetTrigger("Show");
					
					status = "Idle";
					EnemySkillSound();

					if (enemySkill.IsSkill) {
						if (InGameManager.manager != null) {
							InGameManager.manager.Player.StunStatusAilments(skillDamage, transform.position, 3f, false);
						} else if (MainBuildingManager.manager != null) {
							MainBuildingManager.manager.Player.StunStatusAilments(skillDamage, transform.position, 3f, false);
						}
					}

					if (enemySkill.ColliderWithTower.Count > 0) {
						enemySkill.TowerStunSkill(skillDamage);
					}

					yield return new WaitForSeconds(1f);
					status = "Move";
				} 
			}
		}
	}

	/// <summary>
	/// Checked once per fixed step. Each strike waits attackDelay and then plays sound and
	/// animation. It waits another 0.2 s and checks contact, menu status, status and fear again
	/// before dealing damage. A strike cycle is therefore about 1.25 + 0.2 = 1.45 s at the default
	/// delay. Poison deals damage/4 (12 gives 3) over 10 s.
	/// </summary>
	private IEnumerator IeHitPlayer() {
		while (true) {
			if (status != "Stun" && status != "Die" && !isFear) {
				if (InGameManager.manager != null) {
					if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play")) {
						if (enemyAttackType == enemyAttackTypeList.Melee) {
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear) {
								if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play")  && status != "Stun" && status != "Die" && !isFear) {
										if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, false);
										} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, true);
										}
									}
								} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play")  && status != "Stun" && status != "Die" && !isFear) {
										if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, false);
										} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, true);
										}
									}
									// In this branch the poison call sits outside the second
									// check, so it runs for every swing that passes the first
									// check.
									InGameManager.manager.Player.PoisonStatusAilments(damage/4, 10f);
								}
							}
						} else if (enemyAttackType == enemyAttackTypeList.Range) {
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear) {
								EnemyAttackSound();
								EnemyAnimation("Attack");
								yield return new WaitForSeconds(0.2f);
								// Unity names a clone after its prefab, so the Contains checks
								// below pick the setup by the bullet prefab's name.
								GameObject tempObj = Instantiate(bullet, bulletPivot.position, Quaternion.identity);
								tempObj.transform.SetParent(bulletParent);
								tempObj.transform.localScale = new Vector3(1,1,1);
								if (tempObj.name.Contains("WindAttack")) {
									tempObj.GetComponent<WindAttackScript>().Damage = damage;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
										tempObj.GetComponent<WindAttackScript>().IsPoison = false;
									} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
										tempObj.GetComponent<WindAttackScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
										tempObj.GetComponent<WindAttackScript>().IsMagic = false;
									} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
										tempObj.GetComponent<WindAttackScript>().IsMagic = true;
									}
									tempObj.GetComponent<WindAttackScript>().Target = InGameManager.manager.Player.gameObject;
								} else if (tempObj.name.Contains("OrbTrap")) {
									tempObj.GetComponent<OrbTrapScript>().Damage = damage;
									tempObj.transform.localScale = new Vector3(0.25f, 0.25f,1);
									tempObj.transform.localEulerAngles = new Vector3(0,0,0);
									// The orb is placed under the player on x and z and keeps the
									// spawn pivot's height.
									Vector3 trapPos = tempObj.transform.position;
									trapPos.x = InGameManager.manager.Player.transform.position.x;
									trapPos.z = InGameManager.manager.Player.transform.position.z;
									tempObj.transform.position = trapPos;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
										tempObj.GetComponent<OrbTrapScript>().IsPoison = false;
									} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
										tempObj.GetComponent<OrbTrapScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
										tempObj.GetComponent<OrbTrapScript>().IsMagic = false;
									} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
										tempObj.GetComponent<OrbTrapScript>().IsMagic = true;
									}
								}
							}
						}
					}
				} else if (MainBuildingManager.manager != null) {
					if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play")) {
						if (enemyAttackType == enemyAttackTypeList.Melee) {
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear) {
								if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play")  && status != "Stun" && status != "Die" && !isFear) {
										if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, false);
										} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, true);
										}
									}
								} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play")  && status != "Stun" && status != "Die" && !isFear) {
										if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, false);
										} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1f, true);
										}
										// In this branch the poison is applied only when the
										// second check passes.
										MainBuildingManager.manager.Player.PoisonStatusAilments(damage/4, 10f);
									}
								}
							}
						} else if (enemyAttackType == enemyAttackTypeList.Range) {
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear) {
								EnemyAttackSound();
								EnemyAnimation("Attack");
								yield return new WaitForSeconds(0.2f);
								GameObject tempObj = Instantiate(bullet, bulletPivot.position, Quaternion.identity);
								tempObj.transform.SetParent(bulletParent);
								tempObj.transform.localScale = new Vector3(1,1,1);
								if (tempObj.name.Contains("WindAttack")) {
									tempObj.GetComponent<WindAttackScript>().Damage = damage;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
										tempObj.GetComponent<WindAttackScript>().IsPoison = false;
									} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
										tempObj.GetComponent<WindAttackScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
										tempObj.GetComponent<WindAttackScript>().IsMagic = false;
									} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
										tempObj.GetComponent<WindAttackScript>().IsMagic = true;
									}
									tempObj.GetComponent<WindAttackScript>().Target = MainBuildingManager.manager.Player.gameObject;
								} else if (tempObj.name.Contains("OrbTrap")) {
									tempObj.GetComponent<OrbTrapScript>().Damage = damage;
									tempObj.transform.localScale = new Vector3(0.25f, 0.25f,1);
									tempObj.transform.localEulerAngles = new Vector3(0,0,0);
									Vector3 trapPos = tempObj.transform.position;
									trapPos.x = MainBuildingManager.manager.Player.transform.position.x;
									trapPos.z = MainBuildingManager.manager.Player.transform.position.z;
									tempObj.transform.position = trapPos;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal) {
										tempObj.GetComponent<OrbTrapScript>().IsPoison = false;
									} else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison) {
										tempObj.GetComponent<OrbTrapScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics) {
										tempObj.GetComponent<OrbTrapScript>().IsMagic = false;
									} else if (enemyAttackCategory == enemyAttackCategoryList.Magic) {
										tempObj.GetComponent<OrbTrapScript>().IsMagic = true;
									}
								}
							}
						}
					}	
				}
			}
					
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Strikes the tower every attackDelay while contact, tower target, isTargetTower and "Play"
	/// all hold. A destroyed tower compares equal to null in Unity, so when the target vanishes
	/// DisableTowerAttack sends the enemy back to its waypoint.
	/// </summary>
	private IEnumerator IeHitTower() {
		while (true) {
			if (InGameManager.manager != null) {
				if (enemyAttack.IsCollideWithTower && towerPos != null && isTargetTower && isTowerAvailable && InGameManager.manager.MenuStatus.Contains("Play")) {
					yield return new WaitForSeconds(attackDelay);
					if (status != "Stun" && status != "Die" && !isFear) {
						EnemyAttackSound();
						if (towerPos != null) {
							towerPos.GetComponent<TowerScript>().DecreaseTowerHealth(damage);
						}
					}
				} else if (isTowerAvailable && towerPos == null) {
					DisableTowerAttack();
				}
			} else if (MainBuildingManager.manager != null) {
				if (enemyAttack.IsCollideWithTower && towerPos != null && isTargetTower && isTowerAvailable && MainBuildingManager.manager.MenuStatus.Contains("Play")) {
					yield return new WaitForSeconds(attackDelay);
					if (status != "Stun" && status != "Die" && !isFear) {
						EnemyAttackSound();
						if (towerPos != null) {
							towerPos.GetComponent<TowerScript>().DecreaseTowerHealth(damage);
						}
					}
				} else if (isTowerAvailable && towerPos == null) {
					DisableTowerAttack();
				}
			}

			
			yield return new WaitForFixedUpdate();
		}
	}

	private void TargetTower() {
		if (isTargetTower && isTowerAvailable) {
			NavMeshAgent agent = GetComponent<NavMeshAgent>();

			// isAttackTower is cleared when a tower is handed over, so the path is sent once per
			// tower.
			if (towerPos != null && !isAttackTower) {
				isAttackTower = true;
				agent.destination = towerPos.position;
			}
		}
	}

	/// <summary>
	/// Sends the agent to the player's position at the moment of the call. Update calls this every
	/// moving frame while provoked, so the path follows the player.
	/// </summary>
	private void TargetPlayer() {
		if (isProvoked) {
			NavMeshAgent agent = GetComponent<NavMeshAgent>();
			if (InGameManager.manager != null) {
				agent.destination = InGameManager.manager.Player.transform.position;
			} else if (MainBuildingManager.manager != null) {
				agent.destination = MainBuildingManager.manager.Player.transform.position;
			}
		}
	}

	//CoRoutine Function
	private IEnumerator StunDuration(float _duration) {
		if (status != "Die") {
			// The enemy moves again afterwards, unless it died meanwhile or was already stunned at
			// the start.
			string tempStatus = status;
			status = "Stun";
			uiEnemy.ControlConfuseAnim(true);
			yield return new WaitForSeconds(_duration);
			if (status == "Stun" && tempStatus != "Stun") status = "Move";
			uiEnemy.ControlConfuseAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Moves to the next waypoint once the agent is within 0.1 of its current one. Example: with 3
	/// waypoints, index 2 is final and the enemy stays there.
	/// </summary>
	private IEnumerator IeValidateDestination() {
		yield return new WaitForSeconds(0.1f);
		if (GetComponent<NavMeshAgent>().isActiveAndEnabled) {
			if (GetComponent<NavMeshAgent>().remainingDistance < 0.1f) {
				if (indexDestination < destination.Length - 1) {
					indexDestination += 1;
					GetComponent<NavMeshAgent>().destination = destination[indexDestination].position;
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Shows the provoke effect and holds isProvoked for the duration.
	/// </summary>
	private IEnumerator IeWarCryDuration(float _duration) {
		isProvoked = true;
		uiEnemy.ControlProvokeAnim();
			yield return new WaitForSeconds(_duration);
		isProvoked = false;
	}

	/// <summary>
	/// Same status handling as StunDuration, with the web effect shown instead of the confusion
	/// effect.
	/// </summary>
	private IEnumerator IeWebArrowDuration(float _duration) {
		if (status != "Die") {
			string tempStatus = status;
			status = "Stun";
			uiEnemy.ControlWebAnim(true);
			yield return new WaitForSeconds(_duration);
			if (status == "Stun" && tempStatus != "Stun") status = "Move";
			uiEnemy.ControlWebAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Blocks both attack loops for the duration while the fear effect is shown.
	/// </summary>
	private IEnumerator IeFearBombDuration(float _duration) {
		isFear = true;
		uiEnemy.ControlFearAnim(true);
			yield return new WaitForSeconds(_duration);
		isFear = false;
		uiEnemy.ControlFearAnim(false);
	}

	/// <summary>
	/// Enum types for the three inspector fields at the top of the class.
	/// </summary>
	private enum enemyAttackTypeList {
		Melee,
		Range
	}

	private enum enemyAttackCategoryList {
		Physics,
		Magic
	}

	private enum enemyAttackStatusAilmentTypeList {
		Normal,
		Poison
	}
}
