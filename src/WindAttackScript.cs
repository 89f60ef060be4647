/*
 * Homes a projectile onto its target every physics step, turning it around z to face the target,
 * and destroys it once the target is gone. On touching the Player, it applies damage through
 * whichever scene manager exists. It then plays the hit animation and removes itself half a second
 * later.
 */
using UnityEngine;

public class WindAttackScript : MonoBehaviour {
	private GameObject target;
	private int damage = 20;
	private bool isPoison;
	private bool isMagic;
	[SerializeField]private Animator windAttackAnim;

	public GameObject Target{
		set{target = value;}
	}
	public int Damage{
		set{damage = value;}
	}
	public bool IsPoison{
		set{isPoison = value;}
	}
	public bool IsMagic{
		set{isMagic = value;}
	}
	
	void FixedUpdate () {
		//follow target
		if(target){
			// Time.deltaTime inside FixedUpdate equals the fixed step. At 0.02 seconds the factor
			// is 0.1, so each step covers 10% of the remaining distance and the projectile slows
			// as it closes in.
			transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime*5f);
			Vector3 difference = target.transform.position - transform.position;
			// The angle is measured in the XZ plane and applied as a z rotation.
			float rotation_z = Mathf.Atan2(difference.z, difference.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3(0f,0f,rotation_z );
		}else{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player"){
			// InGameManager is checked first. If neither manager exists, no damage is applied, but
			// the animation and destroy still run.
			if(InGameManager.manager != null){
				InGameManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
			}else if(MainBuildingManager.manager != null){
				MainBuildingManager.manager.Player.DecreaseHealth(damage, isPoison, isMagic);
			}
			windAttackAnim.SetTrigger("Hit");
			Destroy(gameObject,0.5f);
		}
	}
}
