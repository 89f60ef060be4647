/*
 * Passes trigger events on to whichever enemy scripts are assigned in the Inspector; any left null
 * are skipped. A Tower entering hands the tower's transform to EnemyScript.EnableTowerAttack
 * unless IsTowerAvailable is already true. A Player entering or leaving toggles IsDetectPlayer.
 */
using UnityEngine;

public class EnemyDetectionScript : MonoBehaviour 
{
	[SerializeField]
	private EnemyScript enemyScript;

	[SerializeField]
	private TerritoryEnemyScript territoryEnemyScript;

	[SerializeField]
	private DorzanScript dorzanScript;

	[SerializeField]
	private FireLordScript firelordScript;

	[SerializeField]
	private DamienTrevilScript damienTrevilScript;

	private void OnTriggerEnter(Collider other)
	{
		//WHEN TOWER ENTER ENEMY'S RANGE
		if (other.tag == "Tower" && enemyScript != null && !enemyScript.IsTowerAvailable)
		{
			// Needs a TowerColliderScript on the Tower-tagged collider; the transform passed on is
			// its Tower's, not the collider's.
			enemyScript.EnableTowerAttack (other.GetComponent<TowerColliderScript> ().Tower.transform);
		}

		if (other.tag == "Player")
		{
			// Only the first script in this order whose flag is still false is updated, so with
			// several assigned, one player entry sets just one flag.
			if (enemyScript != null && !enemyScript.IsDetectPlayer)
			{
				enemyScript.IsDetectPlayer = true;
			}
			else if (territoryEnemyScript != null && !territoryEnemyScript.IsDetectPlayer)
			{
				territoryEnemyScript.IsDetectPlayer = true;
			}
			else if (dorzanScript != null && !dorzanScript.IsDetectPlayer)
			{
				dorzanScript.IsDetectPlayer = true;
			}
			else if (firelordScript != null && !firelordScript.IsDetectPlayer)
			{
				firelordScript.IsDetectPlayer = true;
			}
			else if (damienTrevilScript != null && !damienTrevilScript.IsDetectPlayer)
			{
				damienTrevilScript.IsDetectPlayer = true;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			// Exit clears only the first set flag, in the same order as entry.
			if (enemyScript != null && enemyScript.IsDetectPlayer)
			{
				enemyScript.IsDetectPlayer = false;
			}
			else if (territoryEnemyScript != null && territoryEnemyScript.IsDetectPlayer)
			{
				territoryEnemyScript.IsDetectPlayer = false;
			}
			else if (dorzanScript != null && dorzanScript.IsDetectPlayer)
			{
				dorzanScript.IsDetectPlayer = false;
			}
			else if (firelordScript != null && firelordScript.IsDetectPlayer)
			{
				firelordScript.IsDetectPlayer = false;
			}
			else if (damienTrevilScript != null && damienTrevilScript.IsDetectPlayer)
			{
				damienTrevilScript.IsDetectPlayer = false;
			}
		}
	}
}
