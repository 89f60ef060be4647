/*
 * Each physics step, eases this object toward the player and turns it to face the player, less 90
 * degrees about local Z.
 */
using UnityEngine;

public class GodfreySlashAttackScript : MonoBehaviour
{
	[SerializeField]
	private Transform player;

	private void FixedUpdate()
	{
		// Moves a deltaTime fraction of the remaining gap, so it slows as it closes in.
		transform.position = Vector3.Lerp (transform.position, player.transform.position, Time.deltaTime * 1.0f);

		Vector3 vectorToTarget = player.transform.position - transform.position;
		float angle = Mathf.Atan2 (vectorToTarget.z, vectorToTarget.x) * Mathf.Rad2Deg;
		transform.localEulerAngles = new Vector3 (0f, 0f, angle - 90f);
	}
}
