using UnityEngine;

/// <summary>
/// Holds the gate Animator of a NextArea trigger; PlayerDetectionColliderScript opens it
/// ("IsOpen") when the player walks in.
/// </summary>
public class NextAreaScript : MonoBehaviour
{
	// gate of this area
	[SerializeField]
	private Animator gateAnim;

	// get
	public Animator GateAnim { get { return gateAnim; } }
}
