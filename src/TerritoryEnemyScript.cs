/*
 * Drives one enemy that wanders inside a rectangular territory, chases and strikes the player once
 * provoked, and reacts to hits, stuns, webs and fear. Start scales the stats to the player's level
 * and then runs two endless coroutines. IeHitPlayer checks every physics step whether to strike.
 * IeEnemyMovement switches between random wandering and chasing or fleeing. The flags isAttack,
 * isAggressive, isProvoked and isFear, together with the status string, form the state that these
 * coroutines, FixedUpdate, the Hitted overloads and the debuff timers all read and write. Each
 * player lookup tries InGameManager.manager first and falls back to MainBuildingManager.manager.
 */
using System.Collections;
using UnityEngine;

public class TerritoryEnemyScript : MonoBehaviour
{
	/// <summary>
	/// These three settings choose between a close strike and a spawned projectile, between
	/// physical and magic damage, and whether a hit also poisons.
	/// </summary>
	[SerializeField] private enemyAttackTypeList enemyAttackType;
	[SerializeField] private enemyAttackCategoryList enemyAttackCategory;
	[SerializeField] private enemyAttackStatusAilmentTypeList enemyAttackStatusAilmentType;
	/// <summary>
	/// While true, FixedUpdate may start an attack as soon as the player is detected inside the
	/// territory. IeWarCryDuration sets it. The end of a chase in IeEnemyMovement clears it, and so
	/// does fear.
	/// </summary>
	[SerializeField] private bool isAggressive;
	/// <summary>
	/// Stays null unless a spawner assigns it. Death removes the enemy through it, and the story
	/// check reads its remaining count.
	/// </summary>
	private SpawnEnemyTerritorialScript spawnSourceScript;
	private bool isStory;
	/// <summary>
	/// While true, IeEnemyMovement keeps chasing even after the enemy has left its territory.
	/// </summary>
	[SerializeField] private bool isProvoked;
	/// <summary>
	/// Blocks every strike in IeHitPlayer, and IeEnemyMovement flees instead of chasing.
	/// </summary>
	[SerializeField] private bool isFear;
	/// <summary>
	/// World-space territory bounds, inclusive. The "Y" pair is compared against the z coordinate.
	/// Until InitiatePosition runs, all four are zero.
	/// </summary>
	private float minXPosMove, maxXPosMove, minYPosMove, maxYPosMove;
	/// <summary>
	/// Set when a chase begins and cleared by IeEnemyMovement once the chase or flight loop exits.
	/// </summary>
	private bool isAttack;
	/// <summary>
	/// Handles are kept so a restart can stop the running instance first instead of leaving two
	/// loops running side by side.
	/// </summary>
	private IEnumerator enumEnemyMovement, enumEnemyChangeMovement, enumStart;
	/// <summary>
	/// Keeps the level bonus from being added again when OnEnable reruns IeStart.
	/// </summary>
	private bool isLevelScaled;

	private enum enemyAttackTypeList
	{
		Melee, Range
	}

	private enum enemyAttackCategoryList
	{
		Physics, Magic
	}

	private enum enemyAttackStatusAilmentTypeList
	{
		Normal, Poison
	}

	public bool IsAggressive
	{
		set
		{
			isAggressive = value;
		}
	}

	public SpawnEnemyTerritorialScript SpawnSourceScript
	{
		set
		{
			spawnSourceScript = value;
		}
	}

	public bool IsStory
	{
		set
		{
			isStory = value;
		}
	}

	private bool isDetectPlayer;

	public bool IsDetectPlayer
	{
		get
		{
			return isDetectPlayer;
		}
		set
		{
			isDetectPlayer = value;
		}
	}

	public void InitiatePosition(float _minXPosMove, float _maxXPosMove, float _minYPosMove, float _maxYPosMove)
	{
		minXPosMove = _minXPosMove;
		maxXPosMove = _maxXPosMove;
		minYPosMove = _minYPosMove;
		maxYPosMove = _maxYPosMove;
	}

	/// <summary>
	/// OnEnable runs before Start, so on the first enable enumStart is null and Start does the
	/// launch. On later enables, IeStart is run again, which relaunches IeHitPlayer and the
	/// movement loop, because Unity stops a GameObject's coroutines when it is deactivated.
	/// </summary>
	private void OnEnable()
	{
		if (enumStart != null)
		{
			StopCoroutine(enumStart);
			enumStart = IeStart();
			StartCoroutine(enumStart);
		}
	}

	private void Start()
	{
		enumStart = IeStart();
		StartCoroutine(enumStart);
	}

	private IEnumerator IeStart()
	{
		enumEnemyMovement = IeEnemyMovement();

		// Each stat gains (level − 1) × (stat / 8), using integer division. At level 5, maxHealth
		// 100 gains 4 × 12 = 48 to reach 148, and damage 8 gains 4 × 1 to reach 12. Defense 1
		// gains nothing, because 1 / 8 is 0.
		if (!isLevelScaled && InGameManager.manager != null)
		{
			maxHealth += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
			damage += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
			defense += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
		}
		else if (!isLevelScaled && MainBuildingManager.manager != null)
		{
			maxHealth += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (maxHealth / 8));
			damage += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (damage / 8));
			defense += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (defense / 8));
		}

		// Set even when neither manager exists, so a scene without a manager never applies the
		// bonus later.
		isLevelScaled = true;
		health = maxHealth;
		GetComponent<UnityEngine.AI.NavMeshAgent>().speed = movementSpeed;

		// Rotation is left to this script. After one physics step, the rotation is reset to zero
		// before the movement loop starts.
		GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = false;

		// Started on every IeStart run without being stored, so only deactivation stops it.
		StartCoroutine(IeHitPlayer());
		yield return new WaitForFixedUpdate();
		transform.localEulerAngles = new Vector3();
		EnemyMovementCoroutineControl();
	}

	private void SetAudioSource()
	{
		AudioScript.audio.SetOtherAudioSource(AudioSourceList);
	}

	/// <summary>
	/// AudioSourceList index 0 is the hurt sound and index 1 is the attack sound. Index 2 gates
	/// pause and resume in FixedUpdate.
	/// </summary>
	private void EnemyHittedSound()
	{
		AudioSourceList[0].Play();
	}

	private void EnemyAttackSound()
	{
		AudioSourceList[1].Play();
	}

	[SerializeField] private Collider detectionCollider;

	[SerializeField] private Animator enemyAnim;
	[SerializeField] private Transform healthBar;
	[SerializeField] private EnemyUserInterface uiEnemy;
	[SerializeField] private AudioSource[] AudioSourceList;

	[SerializeField] private EnemyAttackScript enemyAttack;
	[SerializeField] private EnemySkillScript enemySkill;

	/// <summary>
	/// The enemy animates only while the active manager's menu status contains "Play" and status is
	/// "Move". In any other case, including knockback, stun and death, the agent velocity is zeroed
	/// and the animator is frozen at speed 0.
	/// </summary>
	private void FixedUpdate()
	{
		if (InGameManager.manager != null && InGameManager.manager.MenuStatus.Contains("Play") && status == "Move")
		{
			// The agent velocity is converted into the enemy's local axes so that EnemyAnimation
			// can choose directional clips.
			EnemyAnimation(transform.InverseTransformVector(GetComponent<UnityEngine.AI.NavMeshAgent>().velocity));

			if (AudioSourceList[2].isPlaying)
			{
				for (int i = 0; i < AudioSourceList.Length; i++)
				{
					AudioSourceList[i].UnPause();
				}
			}
		}
		else if (MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus.Contains("Play") && status == "Move")
		{
			EnemyAnimation(transform.InverseTransformVector(GetComponent<UnityEngine.AI.NavMeshAgent>().velocity));

			if (AudioSourceList[2].isPlaying)
			{
				for (int i = 0; i < AudioSourceList.Length; i++)
				{
					AudioSourceList[i].UnPause();
				}
			}
		}
		else
		{
			GetComponent<UnityEngine.AI.NavMeshAgent>().velocity = new Vector3();
			enemyAnim.speed = 0;

			if (AudioSourceList[2].isPlaying)
			{
				for (int i = 0; i < AudioSourceList.Length; i++)
				{
					AudioSourceList[i].Pause();
				}
			}
		}

		// Aggro needs four things at once: no chase already running, an aggressive enemy, a
		// detected player, and an enemy standing inside its territory and not stunned. It then
		// provokes for 1 second and restarts the movement loop so the chase branch takes over at
		// once.
		if (!isAttack && isAggressive && isDetectPlayer)
		{
			if (isEnemyInsideArea() && status != "Stun")
			{
				isAttack = true;
				StartCoroutine(IeWarCryDuration(1));
				EnemyMovementCoroutineControl();
			}
		}
	}

	private int skillDamage;

	[SerializeField] private GameObject bullet;
	[SerializeField] private Transform bulletPivot;
	[SerializeField] private Transform bulletParent;

	/// <summary>
	/// Each Hitted overload provokes a passive enemy, applies damage, updates the health bar and,
	/// unless the enemy is afraid, starts a chase. The overloads differ only in knockback and stun.
	/// </summary>
	public void Hitted(int damage, bool isPlayer, bool isCritical)
	{
		if (!isAggressive)
		{
			StartCoroutine(IeWarCryDuration(1));
		}
		EnemyHittedSound();
		// Damage scales as damage² / defense. For example, damage 6 against defense 10 gives 6 ×
		// 0.6 = 3.6, which rounds to 4. Damage 20 against defense 10 gives 40. A negative result
		// is raised to 0, so a hit never heals.
		int tempDmg = Mathf.RoundToInt(damage * ((float)damage / defense));
		if (tempDmg < 0)
		{
			tempDmg = 0;
		}
		if (!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDmg);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDmg);
		}
		health -= tempDmg;
		ChangeHealthBar();
		// A second hit on an enemy already dying skips CheckHealth, so its death is handled only
		// once.
		if (status != "Die")
		{
			CheckHealth(health, isPlayer);
		}
		// A feared enemy takes the damage but does not turn on the player.
		if (!isFear)
		{
			isAttack = true;
			EnemyMovementCoroutineControl();
		}
	}

	/// <summary>
	/// Adds a physics push away from the player, plus a short knockback pause unless the enemy is
	/// stunned or dead.
	/// </summary>
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical)
	{
		if (!isAggressive)
		{
			StartCoroutine(IeWarCryDuration(1));
		}
		EnemyHittedSound();
		Vector3 posToHit = new Vector3();
		if (InGameManager.manager != null)
		{
			posToHit = InGameManager.manager.Player.transform.position;
		}
		else if (MainBuildingManager.manager != null)
		{
			posToHit = MainBuildingManager.manager.Player.transform.position;
		}
		// The direction is not normalized, so the push grows with distance. An enemy 2 units away
		// with force 1 gets a force of magnitude 200.
		Vector3 dirToKnockBack = transform.position - posToHit;
		GetComponent<Rigidbody>().AddForceAtPosition(dirToKnockBack * force * 100, posToHit);
		if (status != "Stun" && status != "Die")
		{
			StartCoroutine(IeKnockBack());
		}
		int tempDmg = Mathf.RoundToInt(damage * ((float)damage / defense));
		if (tempDmg < 0)
		{
			tempDmg = 0;
		}
		if (!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDmg);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDmg);
		}
		health -= tempDmg;
		ChangeHealthBar();
		if (status != "Die")
		{
			CheckHealth(health, isPlayer);
		}
		if (!isFear)
		{
			isAttack = true;
			EnemyMovementCoroutineControl();
		}
	}

	/// <summary>
	/// Uses five times the push of the knockback overload. When isStun is set, it skips the
	/// knockback pause and starts StunDuration after the damage.
	/// </summary>
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical, bool isStun, float statusDuration)
	{
		if (!isAggressive)
		{
			StartCoroutine(IeWarCryDuration(1));
		}
		EnemyHittedSound();
		Vector3 posToHit = new Vector3();
		if (InGameManager.manager != null)
		{
			posToHit = InGameManager.manager.Player.transform.position;
		}
		else if (MainBuildingManager.manager != null)
		{
			posToHit = MainBuildingManager.manager.Player.transform.position;
		}
		Vector3 dirToKnockBack = transform.position - posToHit;
		GetComponent<Rigidbody>().AddForceAtPosition(dirToKnockBack * force * 500, posToHit);
		if (!isStun && status != "Stun" && status != "Die")
		{
			StartCoroutine(IeKnockBack());
		}
		int tempDmg = Mathf.RoundToInt(damage * ((float)damage / defense));
		if (tempDmg < 0)
		{
			tempDmg = 0;
		}
		if (!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDmg);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDmg);
		}
		health -= tempDmg;
		ChangeHealthBar();
		if (status != "Die")
		{
			CheckHealth(health, isPlayer);
		}
		if (!isFear)
		{
			isAttack = true;
			EnemyMovementCoroutineControl();
		}

		if (isStun)
		{
			print("Enemy Got stun");
			StartCoroutine(StunDuration(statusDuration));
		}
	}

	/// <summary>
	/// Skill names other than the three listed are ignored. WebArrow also provokes a passive enemy
	/// for the same duration as the web.
	/// </summary>
	public void DeBuff(string skillName, float duration)
	{
		if (skillName == "WarCry")
		{
			StartCoroutine(IeWarCryDuration(duration));
		}
		else if (skillName == "WebArrow")
		{
			if (!isAggressive)
			{
				StartCoroutine(IeWarCryDuration(duration));
			}
			StartCoroutine(IeWebArrowDuration(duration));
		}
		else if (skillName == "FearBomb")
		{
			StartCoroutine(IeFearBombDuration(duration));
		}
	}

	[SerializeField] private string enemyName = "EnemyMeleeType1";
	/// <summary>
	/// Status is one of "Move", "Idle" (knockback), "Stun" (stun or web) and "Die". Only "Move"
	/// lets FixedUpdate animate.
	/// </summary>
	private string status = "Move";

	private int health = 100;
	[SerializeField] private int maxHealth = 100;
	[SerializeField] private int damage = 8;
	[SerializeField] private int defense = 1;
	[SerializeField] private int experience = 8;
	[SerializeField] private int gold = 10;
	[SerializeField] private float movementSpeed = 1.0f;
	[SerializeField] private float attackDelay = 2;
	/// <summary>
	/// Length of the "Idle" pause started by IeKnockBack.
	/// </summary>
	private float knockBackTime = 0.3f;

	/// <summary>
	/// The bar's x scale is the health fraction. 37 of 148 gives 0.25. CheckHealth clamps health at
	/// 0 so the scale never goes negative.
	/// </summary>
	private void ChangeHealthBar()
	{
		Vector3 temp = healthBar.localScale;
		temp.x = (float)health / maxHealth;
		healthBar.localScale = temp;
	}

	/// <summary>
	/// A dead zone of ±0.05 on each local axis keeps small drift from switching clips. Positive
	/// local y selects MoveBackward. Local velocity (0.3, 0, 0) sets LeftRight to 2, and because no
	/// vertical motion is needed, NotMoveVertical zeroes BackwardForward.
	/// </summary>
	private void EnemyAnimation(Vector3 _moveVec)
	{
		bool isHorizontalNeeded = false, isVerticalNeeded = false;

		if (_moveVec.y > 0.05f)
		{
			isVerticalNeeded = true;
			EnemyAnimation("MoveBackward");
		}
		else if (_moveVec.y < -0.05f)
		{
			isVerticalNeeded = true;
			EnemyAnimation("MoveForward");
		}

		if (_moveVec.x < -0.05f)
		{
			isHorizontalNeeded = true;
			EnemyAnimation("MoveLeft");
		}
		else if (_moveVec.x > 0.05f)
		{
			isHorizontalNeeded = true;
			EnemyAnimation("MoveRight");
		}

		if (!isHorizontalNeeded && !isVerticalNeeded)
		{
			EnemyAnimation("Idle");
		}

		// Whichever axis is still, its parameter is reset to 0 so a previous direction does not
		// linger.
		if (!isHorizontalNeeded)
		{
			EnemyAnimation("NotMoveHorizontal");
		}
		else if (!isVerticalNeeded)
		{
			EnemyAnimation("NotMoveVertical");
		}
	}

	/// <summary>
	/// Every call sets the animator speed back to 1, undoing the freeze FixedUpdate applies outside
	/// "Move".
	/// </summary>
	private void EnemyAnimation(string _type)
	{
		enemyAnim.speed = 1;

		if (_type == "MoveForward")
		{
			enemyAnim.SetInteger("BackwardForward", 2);
		}
		else if (_type == "MoveBackward")
		{
			enemyAnim.SetInteger("BackwardForward", -2);
		}
		else if (_type == "MoveLeft")
		{
			enemyAnim.SetInteger("LeftRight", -2);
		}
		else if (_type == "MoveRight")
		{
			enemyAnim.SetInteger("LeftRight", 2);
		}
		else if (_type == "Idle")
		{
			enemyAnim.SetInteger("BackwardForward", 0);
			enemyAnim.SetInteger("LeftRight", 0);
		}
		else if (_type == "NotMoveHorizontal")
		{
			enemyAnim.SetInteger("LeftRight", 0);
		}
		else if (_type == "NotMoveVertical")
		{
			enemyAnim.SetInteger("BackwardForward", 0);
		}
		else if (_type == "Die")
		{
			enemyAnim.SetTrigger("IsDie");
		}
		else if (_type == "Attack")
		{
			enemyAnim.SetTrigger("IsAttack");
		}
	}

	/// <summary>
	/// The only place the movement loop is restarted. Stopping the old instance first keeps a
	/// single loop steering the agent.
	/// </summary>
	private void EnemyMovementCoroutineControl()
	{
		if (enumEnemyMovement != null)
		{
			StopCoroutine(enumEnemyMovement);
		}
		enumEnemyMovement = IeEnemyMovement();
		StartCoroutine(enumEnemyMovement);
	}

	/// <summary>
	/// Setting status to "Idle" stops movement in FixedUpdate for knockBackTime. After that, status
	/// returns to "Move" unless the enemy died or was stunned in the meantime.
	/// </summary>
	private IEnumerator IeKnockBack()
	{
		if (status != "Die")
		{
			status = "Idle";
			yield return new WaitForSeconds(knockBackTime);
			if (status == "Idle")
			{
				status = "Move";
			}
		}
		yield return null;
	}

	/// <summary>
	/// Death runs once. It disables the detection collider, plays the death sounds, empties the
	/// bar, removes the parent object from its spawner and schedules destruction. If the enemy is
	/// already dead, a negative health is only clamped to 0.
	/// </summary>
	private void CheckHealth(int _health, bool _isPlayer)
	{
		if (_health <= 0 && status != "Die")
		{
			status = "Die";
			detectionCollider.enabled = false;

			if (enemyName == "EnemyMeleeType1")
			{
				AudioScript.audio.PlayEnemyMeleeType1Die();
			}
			else if (enemyName == "EnemyMeleeType2")
			{
				AudioScript.audio.PlayEnemyMeleeType2Die();
			}
			else if (enemyName == "EnemyRangeType1")
			{
				AudioScript.audio.PlayEnemyRangeType1Die();
			}
			else if (enemyName == "BossType1")
			{
				AudioScript.audio.PlayBossType1Die();
			}

			health = 0;
			ChangeHealthBar();

			AudioScript.audio.PlayDead();
			// Removal happens here, before IeDelayDestroyEnemy reads enemyListCount, so the count
			// already excludes this enemy.
			if (spawnSourceScript != null)
			{
				spawnSourceScript.RemoveEnemyFromList(transform.parent.gameObject);
			}
			EnemyAnimation("Die");
			StartCoroutine(IeDelayDestroyEnemy(_isPlayer));
		}
		else if (health < 0)
		{
			health = 0;
			ChangeHealthBar();
		}
	}

	/// <summary>
	/// Rewards are granted at once. Destruction of the parent object and any story scene wait 0.75
	/// seconds.
	/// </summary>
	private IEnumerator IeDelayDestroyEnemy(bool _isPlayer)
	{
		status = "Die";

		bool isRunStory = false;
		// Story progress advances only when this was the spawner's last enemy and the player's
		// chapter, scene and part match one of the listed checkpoints. This branch needs
		// spawnSourceScript to be set whenever isStory is true.
		if (isStory && spawnSourceScript.enemyListCount == 0)
		{
			CharacterClass tempCharClass = null;
			if (InGameManager.manager != null)
			{
				tempCharClass = InGameManager.manager.Player.CharacterInfo;
				if (tempCharClass.Chapter == 1 && tempCharClass.Scene == 2)
				{
					if (tempCharClass.StoryPart == 3 || tempCharClass.StoryPart == 2)
					{
						tempCharClass.Chapter = 1;
						tempCharClass.Scene = 3;
						tempCharClass.StoryPart = 1;
						isRunStory = true;
					}
				}
				else if (tempCharClass.Chapter == 1 && tempCharClass.Scene == 9 && tempCharClass.StoryPart == 1)
				{
					tempCharClass.Chapter = 1;
					tempCharClass.Scene = 10;
					tempCharClass.StoryPart = 1;
					isRunStory = true;
				}
			}
			else if (MainBuildingManager.manager != null)
			{
				tempCharClass = MainBuildingManager.manager.Player.CharacterInfo;
				if (tempCharClass.Chapter == 1 && tempCharClass.Scene == 18 && tempCharClass.StoryPart == 2)
				{
					tempCharClass.Chapter = 1;
					tempCharClass.Scene = 18;
					tempCharClass.StoryPart = 3;
					isRunStory = true;
				}
				else if (tempCharClass.Chapter == 1 && tempCharClass.Scene == 20 && tempCharClass.StoryPart == 3)
				{
					tempCharClass.Chapter = 1;
					tempCharClass.Scene = 20;
					tempCharClass.StoryPart = 4;
					isRunStory = true;
				}
			}
		}

		// Experience and gold are granted only when _isPlayer is true.
		if (_isPlayer)
		{
			if (InGameManager.manager != null)
			{
				InGameManager.manager.Player.AddExperience(experience);
				InGameManager.manager.Player.AddGold(gold);
			}
			else if (MainBuildingManager.manager != null)
			{
				MainBuildingManager.manager.Player.AddExperience(experience);
				MainBuildingManager.manager.Player.AddGold(gold);
			}
		}
		yield return new WaitForSeconds(0.75f);
		if (isRunStory)
		{
			if (InGameManager.manager != null)
			{
				InGameManager.manager.UIManager.ShowNextStoryUIScene();
			}
			else if (MainBuildingManager.manager != null)
			{
				MainBuildingManager.manager.UIManager.ShowNextStoryUIScene();
			}
		}
		Destroy(transform.parent.gameObject);
	}

	/// <summary>
	/// Checked once per physics step for the life of the object. Any strike is skipped while the
	/// enemy is stunned, dead or afraid, or when the menu is not in play, the enemy is not
	/// attacking, or the attack collider does not touch the player.
	/// </summary>
	private IEnumerator IeHitPlayer()
	{
		while (true)
		{
			if (status != "Stun" && status != "Die" && !isFear)
			{
				if (InGameManager.manager != null)
				{
					if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play") && isAttack)
					{
						if (enemyAttackType == enemyAttackTypeList.Melee)
						{
							// Each strike is preceded by attackDelay, and the state is checked
							// again after it because the enemy may have been stunned or killed
							// while waiting.
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear)
							{
								if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
								{
									EnemyAttackSound();
									EnemyAnimation("Attack");
									// A 0.2-second windup separates the attack animation from the
									// damage. Contact and state are checked again so that the
									// player can step away.
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play") && isAttack && status != "Stun" && status != "Die" && !isFear)
									{
										if (enemyAttackCategory == enemyAttackCategoryList.Physics)
										{
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, false);
										}
										else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
										{
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, true);
										}
									}
								}
								else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
								{
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && InGameManager.manager.MenuStatus.Contains("Play") && isAttack && status != "Stun" && status != "Die" && !isFear)
									{
										if (enemyAttackCategory == enemyAttackCategoryList.Physics)
										{
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, false);
										}
										else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
										{
											InGameManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, true);
										}
										// Poison strength is a quarter of the damage, truncated.
										// Damage 8 gives 2, passed together with 10.
										InGameManager.manager.Player.PoisonStatusAilments((int)(damage / 4.0f), 10);
									}
								}
							}
						}
						else if (enemyAttackType == enemyAttackTypeList.Range)
						{
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear)
							{
								EnemyAttackSound();
								EnemyAnimation("Attack");
								yield return new WaitForSeconds(0.2f);
								// The projectile is parented under bulletParent and moved to
								// bulletPivot. Its type is chosen by the instance name, which
								// Unity derives from the prefab's name.
								GameObject tempObj = Instantiate(bullet, transform.position, Quaternion.identity);
								tempObj.transform.SetParent(bulletParent);
								tempObj.transform.position = bulletPivot.position;
								if (tempObj.name.Contains("WindAttack"))
								{
									tempObj.transform.localScale = new Vector3(1, 1, 1);
									tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
									tempObj.GetComponent<WindAttackScript>().Damage = damage;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
									{
										tempObj.GetComponent<WindAttackScript>().IsPoison = false;
									}
									else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
									{
										tempObj.GetComponent<WindAttackScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics)
									{
										tempObj.GetComponent<WindAttackScript>().IsMagic = false;
									}
									else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
									{
										tempObj.GetComponent<WindAttackScript>().IsMagic = true;
									}
									tempObj.GetComponent<WindAttackScript>().Target = InGameManager.manager.Player.gameObject;
								}
								else if (tempObj.name.Contains("OrbTrap"))
								{
									tempObj.transform.localScale = new Vector3(0.25f, 0.25f, 1);
									tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
									// The trap is placed at the player's x and z but keeps the
									// pivot's height, so it appears under the player.
									Vector3 tempPos = tempObj.transform.position;
									tempPos.x = InGameManager.manager.Player.transform.position.x;
									tempPos.z = InGameManager.manager.Player.transform.position.z;
									tempObj.transform.position = tempPos;
									tempObj.GetComponent<OrbTrapScript>().Damage = damage;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
									{
										tempObj.GetComponent<OrbTrapScript>().IsPoison = false;
									}
									else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
									{
										tempObj.GetComponent<OrbTrapScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics)
									{
										tempObj.GetComponent<OrbTrapScript>().IsMagic = false;
									}
									else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
									{
										tempObj.GetComponent<OrbTrapScript>().IsMagic = true;
									}
								}
							}
						}
					}
				}
				else if (MainBuildingManager.manager != null)
				{
					if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play") && isAttack)
					{
						// In this branch, the strike comes without a leading attackDelay wait. A
						// fixed 1-second pause follows each strike instead.
						if (enemyAttackType == enemyAttackTypeList.Melee)
						{
							if (status != "Stun" && status != "Die" && !isFear)
							{
								if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
								{
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play") && isAttack && status != "Stun" && status != "Die" && !isFear)
									{
										if (enemyAttackCategory == enemyAttackCategoryList.Physics)
										{
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, false);
										}
										else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
										{
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, true);
										}
									}
									yield return new WaitForSeconds(1);
								}
								else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
								{
									EnemyAttackSound();
									EnemyAnimation("Attack");
									yield return new WaitForSeconds(0.2f);
									if (enemyAttack.IsColliderWithPlayer && MainBuildingManager.manager.MenuStatus.Contains("Play") && isAttack && status != "Stun" && status != "Die" && !isFear)
									{
										if (enemyAttackCategory == enemyAttackCategoryList.Physics)
										{
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, false);
										}
										else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
										{
											MainBuildingManager.manager.Player.DecreaseHealth(damage, transform.position, 1.0f, true);
										}
									}
									MainBuildingManager.manager.Player.PoisonStatusAilments((int)(damage / 4.0f), 10);
									yield return new WaitForSeconds(1);
								}
							}
						}
						else if (enemyAttackType == enemyAttackTypeList.Range)
						{
							yield return new WaitForSeconds(attackDelay);
							if (status != "Stun" && status != "Die" && !isFear)
							{
								EnemyAttackSound();
								EnemyAnimation("Attack");
								yield return new WaitForSeconds(0.2f);
								GameObject tempObj = Instantiate(bullet, bulletPivot.position, Quaternion.identity);
								tempObj.transform.SetParent(bulletParent);
								tempObj.transform.position = bulletPivot.position;

								if (tempObj.name.Contains("WindAttack"))
								{
									tempObj.transform.localScale = new Vector3(1, 1, 1);
									tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
									tempObj.GetComponent<WindAttackScript>().Damage = damage;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
									{
										tempObj.GetComponent<WindAttackScript>().IsPoison = false;
									}
									else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
									{
										tempObj.GetComponent<WindAttackScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics)
									{
										tempObj.GetComponent<WindAttackScript>().IsMagic = false;
									}
									else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
									{
										tempObj.GetComponent<WindAttackScript>().IsMagic = true;
									}
									tempObj.GetComponent<WindAttackScript>().Target = MainBuildingManager.manager.Player.gameObject;
								}
								else if (tempObj.name.Contains("OrbTrap"))
								{
									tempObj.GetComponent<OrbTrapScript>().Damage = damage;
									tempObj.transform.localScale = new Vector3(0.25f, 0.25f, 1);
									tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
									Vector3 tempPos = tempObj.transform.position;
									tempPos.x = MainBuildingManager.manager.Player.transform.position.x;
									tempPos.z = MainBuildingManager.manager.Player.transform.position.z;
									tempObj.transform.position = tempPos;
									if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Normal)
									{
										tempObj.GetComponent<OrbTrapScript>().IsPoison = false;
									}
									else if (enemyAttackStatusAilmentType == enemyAttackStatusAilmentTypeList.Poison)
									{
										tempObj.GetComponent<OrbTrapScript>().IsPoison = true;
									}
									if (enemyAttackCategory == enemyAttackCategoryList.Physics)
									{
										tempObj.GetComponent<OrbTrapScript>().IsMagic = false;
									}
									else if (enemyAttackCategory == enemyAttackCategoryList.Magic)
									{
										tempObj.GetComponent<OrbTrapScript>().IsMagic = true;
									}
								}
							}
						}
					}
				}
			}
			// Every pass ends with one physics-step wait, so the endless loop never stalls a
			// frame.
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Inclusive box test on world x and z. An enemy exactly on a bound still counts as inside.
	/// </summary>
	private bool isEnemyInsideArea()
	{
		Vector3 tempPos = transform.position;
		if (tempPos.x < minXPosMove || tempPos.x > maxXPosMove)
		{
			return false;
		}
		if (tempPos.z < minYPosMove || tempPos.z > maxYPosMove)
		{
			return false;
		}
		return true;
	}

	private IEnumerator StunDuration(float _duration)
	{
		if (status != "Die")
		{
			// The enemy moves again when the stun ends. A death during the stun is kept, and a
			// stun that began during another one leaves the end to that one.
			string tempStatus = status;
			status = "Stun";
			uiEnemy.ControlConfuseAnim(true);
			yield return new WaitForSeconds(_duration);
			if (status == "Stun" && tempStatus != "Stun")
			{
				status = "Move";
			}
			uiEnemy.ControlConfuseAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Wanders while not attacking, provoked or afraid. Otherwise it stops wandering, chases or
	/// flees, then clears isAttack and isAggressive and waits 3 seconds before it can wander again.
	/// </summary>
	private IEnumerator IeEnemyMovement()
	{
		while (true)
		{
			if (!isAttack && !isProvoked && !isFear)
			{
				// The null check keeps one wander coroutine alive across passes instead of
				// starting a new one every physics step.
				if (enumEnemyChangeMovement == null)
				{
					enumEnemyChangeMovement = IeEnemyChangeMovement();
					StartCoroutine(enumEnemyChangeMovement);
				}
				yield return new WaitForFixedUpdate();
			}
			else
			{
				yield return new WaitForFixedUpdate();
				// Stopping wandering and nulling its handle lets a fresh wander start after the
				// cooldown.
				if (enumEnemyChangeMovement != null)
				{
					StopCoroutine(enumEnemyChangeMovement);
					enumEnemyChangeMovement = null;
				}
				if (InGameManager.manager != null)
				{
					// The condition reads as (isAttack and inside the territory) or provoked,
					// while not afraid and while the player has health left. Leaving the territory
					// ends the chase unless a provocation is still active.
					while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && InGameManager.manager.Player.CharacterInfo.Health > 0)
					{
						Vector3 tempDes = transform.position;
						tempDes.x = InGameManager.manager.Player.transform.position.x;
						tempDes.z = InGameManager.manager.Player.transform.position.z;
						GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						if (enemyAttackType == enemyAttackTypeList.Range)
						{
							// A ranged enemy halts 2.5 units from the player. Wandering resets the
							// distance to 0, which is why it is set again only when it is 0.
							if (GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance == 0)
							{
								GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 2.5f;
							}
						}
						yield return new WaitForFixedUpdate();
					}
					// The enemy flees while afraid and within 2 units. The target mirrors the
					// player through the enemy, so with the enemy at x = 3 and the player at x =
					// 4, the target x is 2.
					while (isFear && InGameManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, InGameManager.manager.Player.transform.position) < 2)
					{
						Vector3 tempDes = transform.position;
						tempDes.x -= (InGameManager.manager.Player.transform.position.x - tempDes.x);
						tempDes.z -= (InGameManager.manager.Player.transform.position.z - tempDes.z);
						GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						yield return new WaitForFixedUpdate();
					}
				}
				else if (MainBuildingManager.manager != null)
				{
					while ((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0)
					{
						Vector3 tempDes = transform.position;
						tempDes.x = MainBuildingManager.manager.Player.transform.position.x;
						tempDes.z = MainBuildingManager.manager.Player.transform.position.z;
						GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						if (enemyAttackType == enemyAttackTypeList.Range)
						{
							if (GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance == 0)
							{
								GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 2.5f;
							}
						}
						yield return new WaitForFixedUpdate();
					}
					while (isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(transform.position, MainBuildingManager.manager.Player.transform.position) < 2)
					{
						Vector3 tempDes = transform.position;
						tempDes.x -= (MainBuildingManager.manager.Player.transform.position.x - tempDes.x);
						tempDes.z -= (MainBuildingManager.manager.Player.transform.position.z - tempDes.z);
						GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						yield return new WaitForFixedUpdate();
					}
				}
				// Clearing both flags means that after the 3-second cooldown, only detection by a
				// newly aggressive enemy, a hit or a debuff restarts a chase.
				isAttack = false;
				isAggressive = false;
				yield return new WaitForSeconds(3);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Sets the agent destination to the player's x and z each physics step while isAttack holds,
	/// and skips any step where the agent is inactive.
	/// </summary>
	private IEnumerator IeEnemyChasePlayer()
	{
		while (isAttack)
		{
			Vector3 tempDes = transform.position;
			if (InGameManager.manager != null)
			{
				tempDes.x = InGameManager.manager.Player.transform.position.x;
				tempDes.z = InGameManager.manager.Player.transform.position.z;
			}
			else if (MainBuildingManager.manager != null)
			{
				tempDes.x = MainBuildingManager.manager.Player.transform.position.x;
				tempDes.z = MainBuildingManager.manager.Player.transform.position.z;
			}
			if (GetComponent<UnityEngine.AI.NavMeshAgent>().isActiveAndEnabled)
			{
				GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Picks a random point inside the territory, keeping the current height. Random.Range with
	/// integers excludes its upper bound, so each point is held for 8 to 11 whole seconds.
	/// </summary>
	private IEnumerator IeEnemyChangeMovement()
	{
		while (true)
		{
			if (enemyAttackType == enemyAttackTypeList.Range)
			{
				// Resets the ranged stopping distance so that wandering reaches its random points
				// exactly.
				if (GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance != 0)
				{
					GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 0;
				}
			}

			Vector3 tempDes = transform.position;
			tempDes.x = Random.Range(minXPosMove, maxXPosMove);
			tempDes.z = Random.Range(minYPosMove, maxYPosMove);
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
			yield return new WaitForSeconds(Random.Range(8, 12));
		}
	}

	/// <summary>
	/// Provokes for the given time and leaves isAggressive set afterwards. When calls overlap, the
	/// first one to finish clears isProvoked.
	/// </summary>
	private IEnumerator IeWarCryDuration(float _duration)
	{
		isProvoked = true;
		isAggressive = true;
		uiEnemy.ControlProvokeAnim();
		yield return new WaitForSeconds(_duration);
		isProvoked = false;
	}

	/// <summary>
	/// Same status handling as StunDuration, but shows the web animation instead of the confusion
	/// one.
	/// </summary>
	private IEnumerator IeWebArrowDuration(float _duration)
	{
		if (status != "Die")
		{
			string tempStatus = status;
			status = "Stun";
			uiEnemy.ControlWebAnim(true);
			yield return new WaitForSeconds(_duration);
			if (status == "Stun" && tempStatus != "Stun")
			{
				status = "Move";
			}
			uiEnemy.ControlWebAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Restarting the movement loop right after setting fear makes the flee branch take over at
	/// once instead of finishing the current chase. When the timer ends, only fear is lifted, and
	/// the enemy stays passive.
	/// </summary>
	private IEnumerator IeFearBombDuration(float _duration)
	{
		isFear = true;
		isAttack = false;
		isAggressive = false;
		EnemyMovementCoroutineControl();
		uiEnemy.ControlFearAnim(true);
		yield return new WaitForSeconds(_duration);
		isFear = false;
		uiEnemy.ControlFearAnim(false);
	}
}
