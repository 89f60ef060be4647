using UnityEngine;

/// <summary>
/// NPC outside the story (InGameManager and MainBuildingManager keep them in their npc arrays).
/// AudioScript reaches its footstep source to set the sound volume.
/// </summary>
public class NPCScript : MonoBehaviour {
	[SerializeField] AudioSource audioSrcFootstep;
	public AudioSource AudioSrcFootstep { get { return audioSrcFootstep; } }
}
