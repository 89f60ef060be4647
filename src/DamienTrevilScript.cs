/*
 * Runs one melee enemy. It wanders inside local bounds, chases and attacks the player, takes
 * damage and reacts to debuffs. A string status ("Move", "Idle", "Stun", "Die") and the isAttack,
 * isAggresive, isProvoked and isFear flags are shared by FixedUpdate and several coroutines. Start
 * runs ie_Start, which launches the endless attack loop and the movement coroutine. FixedUpdate,
 * Hitted and DeBuff change the flags and restart the movement coroutine so it acts on them at
 * once. The player comes from InGameManager if it exists, otherwise from MainBuildingManager.
 */
using UnityEngine;
using System.Collections;

public class DamienTrevilScript : MonoBehaviour {

	/// <summary>
	/// When true, FixedUpdate enters attack mode once IsDetectPlayer is set and the enemy is inside
	/// its bounds; the movement loop clears it again after each chase.
	/// </summary>
	[SerializeField]
	private bool isAggresive;
	[SerializeField]
	private GameObject enemyComponentObj;
	/// <summary>
	/// While true, the movement loop chases the player even outside the bounds, because its chase
	/// test is (isAttack &amp;&amp; inside) || isProvoked.
	/// </summary>
	[SerializeField]
	private bool isProvoked;
	/// <summary>
	/// While true, the enemy neither attacks nor enters attack mode when hit, and the movement loop
	/// moves away from the player instead of chasing.
	/// </summary>
	[SerializeField]
	private bool isFear;
	// ini untuk tidak terlalu melebar pergerakan enemy, buat yang tombak aja
	[SerializeField]
	private float minXPosMove;
	[SerializeField]
	private float maxXPosMove;
	/// <summary>
	/// All four bounds are compared with localPosition x and y, so they are in the parent's space;
	/// wander targets are drawn from the same ranges.
	/// </summary>
	[SerializeField]
	private float minYPosMove;
	[SerializeField]
	private float maxYPosMove;
	// Attack status untuk attack function
	private bool isAttack;
	// untuk control enummerator di luar ieHittedPlayer
	private IEnumerator enumEnemyMovement;
	/// <summary>
	/// Null means no wander coroutine is running; every place that stops it also nulls it so a new
	/// one can be started later.
	/// </summary>
	private IEnumerator enumEnemyChangeMovement;
	private IEnumerator enumStart;
	// untuk detect kalo player ada di dalam attack range
	private bool isDetectPlayer;
	/// <summary>
	/// Disabled in CheckHealth at death.
	/// </summary>
	[SerializeField]
	private Collider detectionCollider;

	// Untuk animation Control
	[SerializeField]
	private Animator enemyAnim;
	// untuk health bar
	[SerializeField]
	private Transform healthBar;
	[SerializeField]
	private EnemyUserInterface uiEnemy;

	// audio source
	[SerializeField]
	private AudioSource[] AudioSourceList;
	/// <summary>
	/// Only when true does a death check the player's story state.
	/// </summary>
	private bool isStory = true;

	[SerializeField]
	private EnemyAttackScript damienSlashAttack;
	[SerializeField]
	private EnemyAttackScript damienThrustAttack;
	[SerializeField]
	private Animator slashAnim;
	[SerializeField]
	private Animator ThrustAnim;

	// status enemy
	private string status = "Move";
	/// <summary>
	/// Set to maxHealth on enable and in ie_Start, and pinned at 0 on death.
	/// </summary>
	private int health = 1000;
	[SerializeField]
	private int maxHealth = 1000;
	[SerializeField]
	private int damage = 20;
	[SerializeField]
	private int defense = 1;
	[SerializeField]
	private int experience = 20;
	[SerializeField]
	private int gold = 100;
	[SerializeField]
	private float movementSpeed = 1.25f;
	[SerializeField]
	private float attackDelay = 2f;
	/// <summary>
	/// Seconds the enemy stays in "Idle", with velocity zeroed, after a knockback hit.
	/// </summary>
	private float knockBackTime = 0.3f;
	/// <summary>
	/// Copies of the inspector stats taken once in Awake, before any OnEnable scaling changes the
	/// live fields.
	/// </summary>
	private int baseMaxHealth;
	private int baseDamage;
	private int baseDefense;

	public bool IsAggresive
	{
		set
		{
			this.isAggresive = value;
		}
	}

	public bool IsStory
	{
		set
		{
			isStory = value;
		}
	}

	public bool IsDetectPlayer
	{
		get
		{
			return isDetectPlayer;
		}

		set
		{
			this.isDetectPlayer = value;
		}
	}

	// Use this for initialization
	public void InitiatePosition(float _minXPosMove, float _maxXPosMove, float _minYPosMove, float _maxYPosMove)
	{
		// Replaces the inspector bounds; the new ranges apply to the next wander pick and the next
		// area check.
		this.minXPosMove = _minXPosMove;
		this.maxXPosMove = _maxXPosMove;
		this.minYPosMove = _minYPosMove;
		this.maxYPosMove = _maxYPosMove;
	}

	private void Awake()
	{
		baseMaxHealth = this.maxHealth;
		baseDamage = this.damage;
		baseDefense = this.defense;
	}

	private void OnEnable()
	{
		// The component object is hidden in OnDisable and shown here, so it follows this enemy's
		// active state.
		enemyComponentObj.SetActive(true);

		this.maxHealth = baseMaxHealth;
		this.damage = baseDamage;
		this.defense = baseDefense;

		// InGameManager wins when both managers exist; with no player the stats stay at base.
		if(InGameManager.manager != null)
		{
			if(InGameManager.manager.Player != null)
			{
				// Scales stats by player level using integer division before rounding: maxHealth
				// 1000 at level 5 adds 4 * (1000 / 8) = 500, giving 1500. The base values are
				// restored first, so each re-enable scales from the base again. Stats below 8, such as defense 1,
				// gain nothing.
				this.maxHealth += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (this.maxHealth / 8));
				this.damage += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (this.damage / 8));
				this.defense += Mathf.RoundToInt((InGameManager.manager.Player.CharacterInfo.Level - 1) * (this.defense / 8));
			}
		}
		else if(MainBuildingManager.manager != null)
		{
			if(MainBuildingManager.manager.Player != null)
			{
				this.maxHealth += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (this.maxHealth / 8));
				this.damage += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (this.damage / 8));
				this.defense += Mathf.RoundToInt((MainBuildingManager.manager.Player.CharacterInfo.Level - 1) * (this.defense / 8));
			}
		}
		// Full health uses the scaled maxHealth, so the health bar starts at 1.
		this.health = this.maxHealth;
		// enumStart is still null on the first enable because Start has not run yet; Start
		// launches the routine then, and only later re-enables restart it here.
		if(enumStart != null)
		{
			StopCoroutine(enumStart);
			enumStart = ie_Start();
			StartCoroutine(enumStart);
		}
	}

	private void OnDisable()
	{
		enemyComponentObj.SetActive(false);
		// Nulling the wander handle lets ie_EnemyMovement start a fresh wander routine after
		// re-enable, because it only starts one when the handle is null.
		if(enumEnemyChangeMovement != null)
		{
			StopCoroutine(enumEnemyChangeMovement);
			enumEnemyChangeMovement = null;
		}
		if(enumEnemyMovement != null)
		{
			StopCoroutine(enumEnemyMovement);
		}
	}

	private void Start()
	{
		enumStart = ie_Start();
		StartCoroutine(enumStart);
	}

	/// <summary>
	/// Sets agent speed, turns off agent rotation so the enemy's local axes stay fixed for
	/// EnemyAnimation, starts the attack loop, waits one physics step, zeroes local rotation, then
	/// starts movement.
	/// </summary>
	private IEnumerator ie_Start()
	{
		enumEnemyMovement = ie_EnemyMovement();
		this.health = this.maxHealth;

		this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = this.movementSpeed;
		this.GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = false;

		// ie_HitPlayer loops every frame but does nothing until isAttack is set.
		StartCoroutine(ie_HitPlayer());
		yield return new WaitForFixedUpdate();

		this.transform.localEulerAngles = Vector3.zero;

		EnemyMovementCoroutineControl();
	}

	private void SetAudioSource()
	{
		AudioScript.audio.SetOtherAudioSource(AudioSourceList);
	}

	/// <summary>
	/// Index 0 of AudioSourceList is the hit sound and index 1 the attack sound, so the array needs
	/// at least two entries.
	/// </summary>
	private void EnemyHittedSound()
	{
		AudioSourceList[0].Play();
	}

	private void EnemyAttackSound()
	{
		AudioSourceList[1].Play();
	}

	/// <summary>
	/// Animation follows the agent only while the menu is in play and status is "Move"; any other
	/// status or menu zeroes the agent velocity each physics step, which holds the enemy still
	/// during knockback, stun and death.
	/// </summary>
	private void FixedUpdate()
	{
		if(InGameManager.manager != null && InGameManager.manager.MenuStatus.Contains("Play") && this.status == "Move")
		{
			EnemyAnimation(transform.InverseTransformVector(this.GetComponent<UnityEngine.AI.NavMeshAgent>().velocity));
		}
		else if(MainBuildingManager.manager != null && MainBuildingManager.manager.MenuStatus.Contains("Play") && this.status == "Move")
		{
			EnemyAnimation(transform.InverseTransformVector(this.GetComponent<UnityEngine.AI.NavMeshAgent>().velocity));
		}
		else
		{
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().velocity = Vector3.zero;
		}

		// Aggro needs all of these: not already attacking, aggressive, player detected, inside
		// bounds and not stunned. It also provokes for 1 second and restarts the movement loop so
		// the chase begins at once.
		if(!this.isAttack)
		{
			if(this.isAggresive)
			{
				if(this.isDetectPlayer)
				{
					if(isEnemyInsideArea() && this.status != "Stun")
					{
						this.isAttack = true;
						StartCoroutine(ie_WarCryDuration(1f));
						EnemyMovementCoroutineControl();
					}
				}
			}
		}
	}

	/// <summary>
	/// Damage taken is round(damage * damage / defense); 20 damage against defense 5 gives 20 * 4 =
	/// 80, against defense 40 gives 10. A non-aggressive enemy is provoked for 1 second, and unless
	/// feared, the hit puts it into attack mode.
	/// </summary>
	public void Hitted(int damage, bool isPlayer, bool isCritical)
	{
		if(!this.isAggresive)
		{
			StartCoroutine(ie_WarCryDuration(1f));
		}

		EnemyHittedSound();
		int tempDamage = Mathf.RoundToInt(damage * ((float)damage / (float)this.defense));

		if(tempDamage < 0)
			tempDamage = 0;
		if(!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDamage);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDamage);
		}

		this.health -= tempDamage;

		ChangeHealthBar();

		// Rewards and the death sequence run once, since later hits see status "Die".
		if(this.status != "Die")
		{
			CheckHealth(this.health, isPlayer);
		}

		if(!isFear)
		{
			this.isAttack = true;

			EnemyMovementCoroutineControl();
		}
	}

	/// <summary>
	/// Like the three-argument overload, plus a push straight away from the player scaled by force
	/// * 100 and, unless stunned, a knockback pause. With no manager the contact point stays at the
	/// world origin.
	/// </summary>
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical)
	{
		if(!this.isAggresive)
		{
			StartCoroutine(ie_WarCryDuration(1f));
		}

		EnemyHittedSound();

		Vector3 contactVec = new Vector3();
		if(InGameManager.manager != null)
		{
			contactVec = InGameManager.manager.Player.transform.position;
		}
		else if(MainBuildingManager.manager != null)
		{
			contactVec = MainBuildingManager.manager.Player.transform.position;
		}
		Vector3 forceVec = this.transform.position - contactVec;
		this.GetComponent<Rigidbody>().AddForceAtPosition(forceVec * force * 100, contactVec);
		if(this.status != "Stun")
		{
			StartCoroutine(ie_KnockBack());
		}

		int tempDamage = Mathf.RoundToInt(damage * ((float)damage / (float)this.defense));

		if(tempDamage < 0)
			tempDamage = 0;
		if(!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDamage);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDamage);
		}

		this.health -= tempDamage;

		ChangeHealthBar();

		if(this.status != "Die")
		{
			CheckHealth(this.health, isPlayer);
		}

		if(!isFear)
		{
			this.isAttack = true;

			EnemyMovementCoroutineControl();
		}
	}

	/// <summary>
	/// Like the force overload but pushes with force * 500; a stunning hit skips the knockback
	/// pause and starts StunDuration for statusDuration seconds after the damage is applied.
	/// </summary>
	public void Hitted(int damage, float force, bool isPlayer, bool isCritical, bool isStun, float statusDuration)
	{
		if(!this.isAggresive)
		{
			StartCoroutine(ie_WarCryDuration(1f));
		}

		EnemyHittedSound();

		Vector3 contactVec = new Vector3();
		if(InGameManager.manager != null)
		{
			contactVec = InGameManager.manager.Player.transform.position;
		}
		else if(MainBuildingManager.manager != null)
		{
			contactVec = MainBuildingManager.manager.Player.transform.position;
		}
		Vector3 forceVec = this.transform.position - contactVec;
		this.GetComponent<Rigidbody>().AddForceAtPosition(forceVec * force * 500, contactVec);

		if(!isStun)
		{
			if(this.status != "Stun")
			{
				StartCoroutine(ie_KnockBack());
			}
		}

		int tempDamage = Mathf.RoundToInt(damage * ((float)damage / (float)this.defense));

		if(tempDamage < 0)
			tempDamage = 0;

		if(!isCritical)
		{
			uiEnemy.ShowDamageTaken(tempDamage);
		}
		else
		{
			uiEnemy.ShowCriticalDamageTaken(tempDamage);
		}

		this.health -= tempDamage;

		ChangeHealthBar();

		if(this.status != "Die")
		{
			CheckHealth(this.health, isPlayer);
		}

		if(!isFear)
		{
			this.isAttack = true;
			EnemyMovementCoroutineControl();
		}

		if(isStun)
		{
			print("Enemy Got Stun");
			StartCoroutine(StunDuration(statusDuration));
		}
	}

	// Untuk Debuff dari Status Detail
	public void DeBuff(string skillName, float duration)
	{
		// Unknown skill names are ignored. WarCry provokes for the duration, WebArrow holds the
		// enemy in "Stun" and also provokes a non-aggressive one, and FearBomb makes it flee.
		if(skillName == "WarCry")
		{
			StartCoroutine(ie_WarCryDuration(duration));
		}
		else if(skillName == "WebArrow")
		{
			if(!isAggresive)
			{
				StartCoroutine(ie_WarCryDuration(duration));
			}

			StartCoroutine(ie_WebArrowDuration(duration));
		}
		else if(skillName == "FearBomb")
		{
			StartCoroutine(ie_FearBombDuration(duration));
		}
	}

	/// <summary>
	/// The bar's x scale is health / maxHealth, so 250 of 1000 gives 0.25; the other axes are kept.
	/// </summary>
	private void ChangeHealthBar()
	{
		Vector3 tempScale = this.healthBar.localScale;
		tempScale.x = (float)this.health / (float)this.maxHealth;
		this.healthBar.localScale = tempScale;
	}

	/// <summary>
	/// Maps local velocity to animator values with a 0.05 dead zone: positive local y plays
	/// MoveBackward, negative MoveForward, and x picks left or right. For (0.1, 0, 0), LeftRight
	/// becomes 2 and, with no vertical motion, NotMoveVertical clears BackwardForward.
	/// </summary>
	private void EnemyAnimation(Vector3 _moveVec)
	{
		bool moveHorizontal = false;
		bool moveVertical = false;

		if(_moveVec.y > 0.05f)
		{
			moveVertical = true;
			EnemyAnimation("MoveBackward");
		}
		else if(_moveVec.y < -0.05f)
		{
			moveVertical = true;
			EnemyAnimation("MoveForward");
		}

		if(_moveVec.x < -0.05f)
		{
			moveHorizontal = true;
			EnemyAnimation("MoveLeft");
		}
		else if(_moveVec.x > 0.05f)
		{
			moveHorizontal = true;
			EnemyAnimation("MoveRight");
		}

		if(moveHorizontal == false && moveVertical == false)
		{
			EnemyAnimation("Idle");
		}
		if(moveHorizontal == false)
		{
			EnemyAnimation("NotMoveHorizontal");
		}
		else if(moveVertical == false)
		{
			EnemyAnimation("NotMoveVertical");
		}
	}

	/// <summary>
	/// Each call resets the animator speed to 1; unmatched names change nothing else.
	/// </summary>
	private void EnemyAnimation(string _type)
	{
		this.enemyAnim.speed = 1f;
		if(_type == "MoveForward")
		{
			enemyAnim.SetInteger("BackwardForward", 2);
		}
		else if(_type == "MoveBackward")
		{
			enemyAnim.SetInteger("BackwardForward", -2);
		}
		else if(_type == "MoveLeft")
		{
			enemyAnim.SetInteger("LeftRight", -2);
		}
		else if(_type == "MoveRight")
		{
			enemyAnim.SetInteger("LeftRight", 2);
		}
		else if(_type == "Idle")
		{
			enemyAnim.SetInteger("BackwardForward", 0);
			enemyAnim.SetInteger("LeftRight", 0);
		}
		else if(_type == "NotMoveHorizontal")
		{
			enemyAnim.SetInteger("LeftRight", 0);
		}
		else if(_type == "NotMoveVertical")
		{
			enemyAnim.SetInteger("BackwardForward", 0);
		}
		else if(_type == "Die1")
		{
			enemyAnim.SetTrigger("Die1");
		}
		else if(_type == "Die2")
		{
			enemyAnim.SetTrigger("Die2");
		}
		else if(_type == "Attack")
		{
			enemyAnim.SetTrigger("IsAttack");
		}
	}

	/// <summary>
	/// Plays the second death animation and deactivates the whole object one second later.
	/// </summary>
	public void Die2()
	{
		StartCoroutine(ie_Die2());
	}

	#region enum
	/// <summary>
	/// A restart makes the loop read the attack, provoke and fear flags at once instead of after
	/// its current wait, such as the 3-second pause after a chase.
	/// </summary>
	private void EnemyMovementCoroutineControl()
	{
		if(this.enumEnemyMovement != null)
		{
			StopCoroutine(this.enumEnemyMovement);
		}
		this.enumEnemyMovement = ie_EnemyMovement();
		StartCoroutine(this.enumEnemyMovement);
	}

	/// <summary>
	/// "Idle" zeroes velocity in FixedUpdate for knockBackTime, then movement resumes unless a
	/// death or a stun came meanwhile.
	/// </summary>
	private IEnumerator ie_KnockBack()
	{
		if(this.status != "Die")
		{
			this.status = "Idle";
			yield return new WaitForSeconds(knockBackTime);
			if(this.status == "Idle")
				this.status = "Move";
		}
		yield return null;
	}

	/// <summary>
	/// On the first drop to zero or below, it marks death, disables detection, grants experience
	/// and gold only for player kills, pins health and the bar at zero, plays the death sound and
	/// schedules the death animation.
	/// </summary>
	private void CheckHealth(int _health, bool _isPlayer)
	{
		if(_health <= 0 && this.status != "Die")
		{
			this.status = "Die";
			detectionCollider.enabled = false;
			if(_isPlayer)
			{
				if(InGameManager.manager != null)
				{
					InGameManager.manager.Player.AddExperience(this.experience);
					InGameManager.manager.Player.AddGold(this.gold);
				}
				else if(MainBuildingManager.manager != null)
				{
					MainBuildingManager.manager.Player.AddExperience(this.experience);
					MainBuildingManager.manager.Player.AddGold(this.gold);
				}
			}
			this.health = 0;
			ChangeHealthBar();
			AudioScript.audio.PlayDead();
			StartCoroutine(ie_DelayDestroyEnemy());
		}
		else if(this.health < 0)
		{
			this.health = 0;
			ChangeHealthBar();
		}
	}

	/// <summary>
	/// Waits 0.75 seconds before the Die1 trigger. In story mode under InGameManager, if the
	/// player's story state is chapter 1, scene 29, part 2, it moves to part 3, shows the next
	/// story scene and hides the component object.
	/// </summary>
	private IEnumerator ie_DelayDestroyEnemy()
	{
		status = "Die";
		yield return new WaitForSeconds(0.75f);
		EnemyAnimation("Die1");

		// story
		if(isStory)
		{
			CharacterClass tempChar = null;
			if(InGameManager.manager != null)
			{
				tempChar = InGameManager.manager.Player.CharacterInfo;
				if(tempChar.Chapter == 1 && tempChar.Scene == 29 && tempChar.StoryPart == 2)
				{
					tempChar.Chapter = 1;
					tempChar.Scene = 29;
					tempChar.StoryPart = 3;
					InGameManager.manager.UIManager.ShowNextStoryUIScene();
					enemyComponentObj.SetActive(false);
				}
			}
		}
	}

	private IEnumerator ie_Die2()
	{
		EnemyAnimation("Die2");
		yield return new WaitForSeconds(1f);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Once isAttack is set, it waits attackDelay and attacks only if the slash collider touches
	/// the player. The slash lands 0.2 s later for damage and the thrust about 0.42 s after that
	/// for damage * 1.5, so 20 and 30. Each condition is checked again after every wait, since
	/// stun, death, fear or the menu may change meanwhile.
	/// </summary>
	private IEnumerator ie_HitPlayer()
	{
		while(true)
		{
			if(this.status != "Stun" && this.status != "Die" && !isFear)
			{
				if(InGameManager.manager != null)
				{
					if(InGameManager.manager.MenuStatus.Contains("Play"))
					{
						if(isAttack)
						{
							yield return new WaitForSeconds(attackDelay);

							if(damienSlashAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
							{
								// attack
								EnemyAttackSound();
								EnemyAnimation("Attack");
								slashAnim.SetTrigger("Slash");
								yield return new WaitForSeconds(0.2f);
								if(damienSlashAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
								{
									InGameManager.manager.Player.DecreaseHealth(damage, this.transform.position, 1f, false);
								}
								ThrustAnim.SetTrigger("Stab");
								yield return new WaitForSeconds(0.41666666f);
								if(damienThrustAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && InGameManager.manager.MenuStatus.Contains("Play"))
								{
									InGameManager.manager.Player.DecreaseHealth(Mathf.RoundToInt(damage * 1.5f), this.transform.position, 1f, false);
								}
							}
						}
					}
				}
				else if(MainBuildingManager.manager != null)
				{
					if(MainBuildingManager.manager.MenuStatus.Contains("Play"))
					{
						if(isAttack)
						{
							yield return new WaitForSeconds(attackDelay);

							if(damienSlashAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
							{
								// attack
								EnemyAttackSound();
								EnemyAnimation("Attack");
								yield return new WaitForSeconds(0.2f);
								if(damienSlashAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
								{
									MainBuildingManager.manager.Player.DecreaseHealth(damage, this.transform.position, 1f, false);
								}
								yield return new WaitForSeconds(0.41666666f);
								if(damienThrustAttack.IsColliderWithPlayer && this.status != "Stun" && this.status != "Die" && !isFear && MainBuildingManager.manager.MenuStatus.Contains("Play"))
								{
									MainBuildingManager.manager.Player.DecreaseHealth(Mathf.RoundToInt(damage * 1.5f), this.transform.position, 1f, false);
								}
							}
						}
					}
				}
			}
			// Yields one frame per pass so the loop never spins without waiting.
			yield return null;
		}
	}

	/// <summary>
	/// In wander mode it keeps one wander coroutine running. In attack mode it stops wandering,
	/// chases, flees while feared, then clears isAttack and isAggresive and waits 3 seconds before
	/// checking the flags again.
	/// </summary>
	private IEnumerator ie_EnemyMovement()
	{
		while(true)
		{
			// Not In Attack mode
			if(!isAttack && !isProvoked && !isFear)
			{
				// change movement every 10 seconds
				if(enumEnemyChangeMovement == null)
				{
					enumEnemyChangeMovement = ie_EnemyChangeMovement();
					StartCoroutine(enumEnemyChangeMovement);
				}
				// wait until the next frame
				yield return new WaitForFixedUpdate();
			}
			// In Attack mode
			else
			{
				yield return new WaitForFixedUpdate();

				if(enumEnemyChangeMovement != null)
				{
					StopCoroutine(enumEnemyChangeMovement);
					enumEnemyChangeMovement = null;
				}
				// chasing the target from ctrlPlayer until it's not in the attack range and attack status is false
				if(InGameManager.manager != null)
				{
					// && binds tighter than ||, so a provoked enemy chases even outside its
					// bounds. Only x and z follow the player; y stays the enemy's own.
					while((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && InGameManager.manager.Player.CharacterInfo.Health > 0)
					{
						Vector3 tempDes = this.transform.position;
						tempDes.x = InGameManager.manager.Player.transform.position.x;
						tempDes.z = InGameManager.manager.Player.transform.position.z;
						if(this.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled)
							this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						// wait for the next frame
						yield return new WaitForFixedUpdate();
					}

					// The target mirrors the player through the enemy: enemy x 3 and player x 4
					// give 2. It flees only while the player is within 2 units.
					while(isFear && InGameManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(this.transform.position, InGameManager.manager.Player.transform.position) < 2)
					{
						Vector3 tempDes = this.transform.position;
						tempDes.x = tempDes.x - (InGameManager.manager.Player.transform.position.x - tempDes.x);
						tempDes.z = tempDes.z - (InGameManager.manager.Player.transform.position.z - tempDes.z);
						this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;

						// wait for the next frame
						yield return new WaitForFixedUpdate();
					}
				}
				else if(MainBuildingManager.manager != null)
				{
					while((isAttack && isEnemyInsideArea() || isProvoked) && !isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0)
					{
						Vector3 tempDes = this.transform.position;
						tempDes.x = MainBuildingManager.manager.Player.transform.position.x;
						tempDes.z = MainBuildingManager.manager.Player.transform.position.z;
						this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;
						// wait for the next frame
						yield return new WaitForFixedUpdate();
					}

					while(isFear && MainBuildingManager.manager.Player.CharacterInfo.Health > 0 && Vector3.Distance(this.transform.position, MainBuildingManager.manager.Player.transform.position) < 2)
					{
						Vector3 tempDes = this.transform.position;
						tempDes.x = tempDes.x - (MainBuildingManager.manager.Player.transform.position.x - tempDes.x);
						tempDes.z = tempDes.z - (MainBuildingManager.manager.Player.transform.position.z - tempDes.z);
						this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = tempDes;

						// wait for the next frame
						yield return new WaitForFixedUpdate();
					}
				}

				// reset attack status
				isAttack = false;
				// reset aggresive status
				isAggresive = false;

				yield return new WaitForSeconds(3f);
			}
			yield return null;
		}
	}

	/// <summary>
	/// The bounds are inclusive and checked against local x and y only; z is ignored.
	/// </summary>
	private bool isEnemyInsideArea()
	{
		Vector3 tempPos = this.transform.localPosition;
		if(tempPos.x < this.minXPosMove || tempPos.x > this.maxXPosMove)
		{
			return false;
		}
		else if(tempPos.y < this.minYPosMove || tempPos.y > this.maxYPosMove)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	private IEnumerator StunDuration(float _duration)
	{
		if(this.status != "Die")
		{
			// Returns to "Move" when the stun ends, unless the enemy died meanwhile or was already
			// stunned at the start.
			string tempStatus = this.status;
			this.status = "Stun";
			uiEnemy.ControlConfuseAnim(true);
			yield return new WaitForSeconds(_duration);
			if(this.status == "Stun" && tempStatus != "Stun")
				this.status = "Move";
			uiEnemy.ControlConfuseAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Picks a random local x and y inside the bounds, keeps local z, converts to world space
	/// through the parent if there is one, and picks again after 8 to 11 whole seconds, because the
	/// integer Random.Range excludes its maximum.
	/// </summary>
	private IEnumerator ie_EnemyChangeMovement()
	{
		while(true)
		{
			Vector3 tempDes = this.transform.localPosition;
			tempDes.x = UnityEngine.Random.Range(this.minXPosMove, this.maxXPosMove);
			tempDes.y = UnityEngine.Random.Range(this.minYPosMove, this.maxYPosMove);
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = (this.transform.parent != null) ? this.transform.parent.TransformPoint(tempDes) : tempDes;
			yield return new WaitForSeconds(UnityEngine.Random.Range(8, 12));
		}
	}

	/// <summary>
	/// Provokes for the duration but leaves isAggresive set; only the movement loop clears it after
	/// a chase.
	/// </summary>
	private IEnumerator ie_WarCryDuration(float _duration)
	{
		this.isProvoked = true;
		this.isAggresive = true;
		uiEnemy.ControlProvokeAnim();
		yield return new WaitForSeconds(_duration);

		this.isProvoked = false;

	}

	/// <summary>
	/// Same pattern as StunDuration with the web indicator: status returns to "Move" only if it is
	/// still "Stun" and was not "Stun" at the start.
	/// </summary>
	private IEnumerator ie_WebArrowDuration(float _duration)
	{
		if(this.status != "Die")
		{
			string tempStatus = this.status;
			this.status = "Stun";
			uiEnemy.ControlWebAnim(true);
			yield return new WaitForSeconds(_duration);
			if(this.status == "Stun" && tempStatus != "Stun")
				this.status = "Move";
			uiEnemy.ControlWebAnim(false);
		}
		yield return null;
	}

	/// <summary>
	/// Clears attack and aggression and restarts movement so the loop goes straight to its flee
	/// branch; when fear ends, the loop resumes on its own schedule.
	/// </summary>
	private IEnumerator ie_FearBombDuration(float _duration)
	{
		this.isFear = true;

		this.isAttack = false;
		this.isAggresive = false;
		EnemyMovementCoroutineControl();
		this.uiEnemy.ControlFearAnim(true);
		yield return new WaitForSeconds(_duration);

		this.isFear = false;
		this.uiEnemy.ControlFearAnim(false);
	}
	#endregion
}
