/*
 * Swaps the footstep audio source's clip when the character enters a trigger whose tag names a
 * ground surface, so later footstep playback uses that surface's sound.
 */
using UnityEngine;

public class CharacterAudioScript : MonoBehaviour
{     
    [SerializeField]
    AudioClip[] footstepSoundClip;

    [SerializeField]
    AudioSource srcFootstepSound;

    void OnTriggerEnter( Collider other)
    {  
        // Each tag maps to a fixed array slot from 0 to 4, so the inspector array needs five clips
        // in that order; any other tag keeps the current clip.
        if(other.gameObject.tag == "Step-Normal")
        {
            this.srcFootstepSound.clip = footstepSoundClip[0];
        }
        else if(other.gameObject.tag == "Step-Snow")
        {
            this.srcFootstepSound.clip = footstepSoundClip[1];
        }
        else if(other.gameObject.tag == "Step-Wood")
        {
            this.srcFootstepSound.clip = footstepSoundClip[2];
        }
        else if(other.gameObject.tag == "Step-Grass")
        {
            this.srcFootstepSound.clip = footstepSoundClip[3];
        }
        else if(other.gameObject.tag == "Step-Stone")
        {
            this.srcFootstepSound.clip = footstepSoundClip[4];
        }
    }
}
