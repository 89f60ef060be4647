/*
 * When a MainBuilding-tagged collider enters this trigger, passes that collider to the assigned
 * EnemyScript's EnterMainBuilding.
 */
using UnityEngine;

public class EnemyColliderDetectionScript : MonoBehaviour
{
	[SerializeField]
	private EnemyScript enemy;

	public EnemyScript Enemy
	{
		get {return this.enemy;}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "MainBuilding")
		{
			enemy.EnterMainBuilding (other);
		}
	}
}
