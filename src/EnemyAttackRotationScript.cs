/*
 * While another trigger collider stays inside this object's trigger, turns the object toward a
 * collider tagged Tower or named Player, measuring direction in the world X–Z plane.
 */
using UnityEngine;

public class EnemyAttackRotationScript : MonoBehaviour
{
	private void OnTriggerStay(Collider other)
	{
		if (other.tag == "Tower")
		{
			Vector3 vectorToTarget = other.transform.position;
			Vector3 enemyPos = transform.position;
			vectorToTarget -= enemyPos;
			// Atan2(z, x) gives degrees from +X: a target 5 units along +Z yields 90, which is
			// written to the local Z angle.
			float angle = Mathf.Atan2 (vectorToTarget.z, vectorToTarget.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3 (0f, 0f, angle);
		}
		else if (other.name == "Player")
		{
			Vector3 vectorToTarget = other.transform.position;
			Vector3 enemyPos = transform.position;
			vectorToTarget -= enemyPos;
			float angle = Mathf.Atan2 (vectorToTarget.z, vectorToTarget.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3 (0f, 0f, angle);
		}
	}
}
