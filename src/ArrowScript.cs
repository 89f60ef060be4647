/*
 * Flies an arrow that damages tagged enemies on trigger contact, or sticks into environment
 * geometry, and then rides along with whatever it hit. OnTriggerEnter records the hit transform
 * and the offset from it, and FixedUpdate reads both every physics step to keep the arrow
 * attached. A normal arrow that hits nothing within half a second is destroyed by Start. A story
 * arrow instead gets a leftward push each time it is enabled and deactivates itself a quarter
 * second later. Damage and IsCritical must be set before contact, because they are passed straight
 * to Hitted.
 */
using UnityEngine;
using System.Collections;

public class ArrowScript : MonoBehaviour {
	private bool isHit;
	private bool isCritical;
	[SerializeField]private bool isStory;
	private Transform targetHit;
	private Vector3 posHit;
	/// <summary>
	/// Used as the hit damage unless Damage is assigned first.
	/// </summary>
	private int damage = 20;
	
	public int Damage{
		set{damage = value;}
	}
	public bool IsCritical{
		set{isCritical = value;}
	}
	
	/// <summary>
	/// Start runs once. Story arrows skip the miss timeout and rely on IeOnEnableStory to
	/// deactivate them instead.
	/// </summary>
	IEnumerator Start () {
		//Destroy arrow when it's not hitting the enemy
		if(isStory != true){
			yield return new WaitForSeconds(.5f);
			if(isHit == false){
				Destroy(gameObject);
			}
		}
	}

	void OnEnable () {
		if(isStory == true){
			StartCoroutine(IeOnEnableStory());
		}
	}
	
	/// <summary>
	/// posHit is a world-space offset fixed at the moment of impact, so the arrow follows the
	/// target's movement but not its rotation. Example: impact at (5,1,0) on a target at (4,0,0)
	/// gives an offset of (1,1,0); when the target moves to (10,0,0), the arrow moves to (11,1,0).
	/// </summary>
	void FixedUpdate () {
		if(isHit == true){
			//Follow the target when arrow has hit the target
			if(targetHit != null){
				// Unity's overloaded null check is true for destroyed objects, so an arrow whose
				// target dies before the 3 second timer is removed at once.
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
			// Zeroing the velocity stops the flight, and disabling the collider stops this arrow
			// from triggering on a second object. Each tagged branch repeats this sequence, and
			// targetHit must be set before posHit is computed from it.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Collider>().enabled = false;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			isHit = true;
			//Destroy arrow when hit the target after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "TerritoryEnemy"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Enemy.Hitted(damage, true, isCritical);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Collider>().enabled = false;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			isHit = true;
			//Destroy arrow when hit the target after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "Dorzan"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Dorzan.Hitted(damage, true, isCritical);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Collider>().enabled = false;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			isHit = true;
			//Destroy arrow when hit the target after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "FireLord"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().FireLord.Hitted(damage, true, isCritical);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Collider>().enabled = false;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			isHit = true;
			//Destroy arrow when hit the target after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "DamienTrevil"){
			other.GetComponent<TerritoryEnemyColliderDetectionScript>().Damien.Hitted(damage, true, isCritical);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Collider>().enabled = false;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			isHit = true;
			//Destroy arrow when hit the target after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "Environment"){
			// Environment hits stick like enemy hits but call no Hitted.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			targetHit = other.transform;
			posHit = transform.position - targetHit.position;
			GetComponent<Collider>().enabled = false;
			isHit = true;
			//Destroy arrow when has hit the environment after 3 seconds
			Destroy(gameObject, 3f);
		}else if(other.tag == "Story"){
			// Only the object named Collider-Trunk reacts, and only while an InGameManager exists;
			// any other story collider is ignored and the arrow keeps flying.
			if(InGameManager.manager != null){
				if(other.name == "Collider-Trunk"){
					InGameManager.manager.StoryObjectChapter1[1].SetActive(false);
					Destroy(gameObject);
				}
			}
		}
	}
	
	private IEnumerator IeOnEnableStory () {
		// OnEnable runs on every activation, so re-enabling a story arrow applies the 800 force
		// again.
		GetComponent<Rigidbody>().AddForce(Vector3.left * 800f);
		yield return new WaitForSeconds(.25f);

		gameObject.SetActive(false);

	}
}
