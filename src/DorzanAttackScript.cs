/*
 * Tracks whether this trigger overlaps a collider named "Player" or tagged "Tower", exposed as
 * read-only flags that enter and stay set and exit clears.
 */
using UnityEngine;

public class DorzanAttackScript : MonoBehaviour
{
	private bool isCollideWithPlayer;
	private bool isCollideWithTower;

	public bool IsColliderWithPlayer
	{
		get
		{
			return this.isCollideWithPlayer;
		}
	}

	public bool IsCollideWithTower
	{
		get
		{
			return this.isCollideWithTower;
		}
	}

	#region Unity

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
			isCollideWithPlayer = true;
		}
		else if(other.tag == "Tower")
		{
			isCollideWithTower = true;
		}
	}

	/// <summary>
	/// Stay checks the tag first, so a collider both named "Player" and tagged "Tower" gets its
	/// tower flag here after enter set only the player flag.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if(other.tag == "Tower" && !isCollideWithTower)
		{
			isCollideWithTower = true;
		}
		else if(other.name == "Player" && !isCollideWithPlayer)
		{
			isCollideWithPlayer = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(other.name == "Player")
		{
			isCollideWithPlayer = false;
		}
		else if(other.tag == "Tower")
		{
			isCollideWithTower = false;
		}
	}

	#endregion
}
