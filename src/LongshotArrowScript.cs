using UnityEngine;
using System.Collections;

/// <summary>
/// The archer's Longshot arrow (PlayerArcherSkillScript through PlayerAttack.AttackCast). On a hit
/// it acts as ArrowScript does: it damages the enemy it meets, then stops and stays stuck in it
/// for 3 seconds.
/// </summary>
public class LongshotArrowScript : MonoBehaviour {
	private bool isHit;
	private bool isCritical;
	private Transform targetHit;
	private Vector3 posHit;
	private int damage = 60;
	
	public int Damage{
		set{damage = value;}
	}
	public bool IsCritical{
		set{isCritical = value;}
	}
	
	/// <summary>
	/// An arrow that has hit nothing within half a second is destroyed.
	/// </summary>
	IEnumerator Start () {
		//Destroy arrow when it's not hitting the enemy
		yield return new WaitForSeconds(.5f);
		if(isHit == false){
			Destroy(gameObject);
		}
	}
	
	void FixedUpdate () {
		if(isHit == true){
			//Follow the target when arrow has hit the target
			if(targetHit != null){
				transform.position = targetHit.position + posHit;
			}else {
				//Destroy
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Enemy"){
			other.GetComponent<EnemyColliderDetectionScript>().Enemy.Hitted(damage, true, isCritical);
			StickTo(other.transform);
		}else if(other.tag == "TerritoryEnemy"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy.Hitted(damage, true, isCritical);
			StickTo(other.transform);
		}else if(other.tag == "Dorzan"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan.Hitted(damage, true, isCritical);
			StickTo(other.transform);
		}else if(other.tag == "FireLord"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord.Hitted(damage, true, isCritical);
			StickTo(other.transform);
		}else if(other.tag == "DamienTrevil"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien.Hitted(damage, true, isCritical);
			StickTo(other.transform);
		}else if(other.tag == "Environment"){
			StickTo(other.transform);
		}
	}

	/// <summary>
	/// Stops the arrow, turns its collider off so it cannot hit twice, keeps its world offset from
	/// the target and removes it after 3 seconds.
	/// </summary>
	private void StickTo (Transform _target) {
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Collider>().enabled = false;
		targetHit = _target;
		posHit = transform.position - targetHit.position;
		isHit = true;
		//Destroy arrow when hit the target after 3 seconds
		Destroy(gameObject, 3f);
	}
}
