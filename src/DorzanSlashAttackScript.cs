using UnityEngine;
using System.Collections;

/// <summary>
/// Dorzan's ranged slash (DorzanScript.IeHitPlayer). It flies on the force it was given, hurts the
/// player on its first contact as WindAttackScript and FireBallAttack do, and is removed then or
/// after one second without a hit.
/// </summary>
public class DorzanSlashAttackScript : MonoBehaviour {
	private bool isHit;
	private int damage = 20;

	public int Damage{
		set{damage = value;}
	}

	IEnumerator Start () {
		yield return new WaitForSeconds(1f);
		if(isHit == false){
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" && isHit == false){
			// A physical hit: neither poison nor magic, so the player's defense applies.
			if(InGameManager.manager != null){
				InGameManager.manager.Player.DecreaseHealth(damage, false, false);
			}else if(MainBuildingManager.manager != null){
				MainBuildingManager.manager.Player.DecreaseHealth(damage, false, false);
			}
			isHit = true;
			// The collider is disabled before Destroy, which takes effect at the end of the frame,
			// so a second trigger in the same step cannot deal damage again.
			GetComponent<Collider>().enabled = false;
			Destroy(gameObject);
		}
	}
}
