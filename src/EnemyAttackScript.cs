/*
 * Tracks whether a collider named Player or tagged Tower is inside this object's trigger, and
 * exposes both flags as read-only properties for other code to poll.
 */
using UnityEngine;

public class EnemyAttackScript : MonoBehaviour 
{
	private bool isCollideWithPlayer;
	private bool isCollideWithTower;

	public bool IsColliderWithPlayer
	{
		get {return this.isCollideWithPlayer;}
	}

	public bool IsCollideWithTower
	{
		get {return this.isCollideWithTower;}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player")
		{
			this.isCollideWithPlayer = true;
		}
		else if (other.tag == "Tower")
		{
			this.isCollideWithTower = true;
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// Sets the flag again while a collider stays inside, so an entry that OnTriggerEnter did
		// not record is still picked up.
		if (other.tag == "Tower" && !isCollideWithTower)
		{
			this.isCollideWithTower = true;
		}
		else if (other.name == "Player" && !isCollideWithPlayer)
		{
			this.isCollideWithPlayer = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Any single exit clears the flag, even if another tower remains; the stay handler then
		// sets it again.
		if (other.name == "Player")
		{
			this.isCollideWithPlayer = false;
		}
		else if (other.tag == "Tower")
		{
			this.isCollideWithTower = false;
		}
	}
}
