/*
 * Fades this object's AudioSource out to silence or in to the BGM volume held by
 * AudioScript.audio, stepping 0.0125 every 0.02 seconds; setting IsFade false stops a running fade
 * where it is.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class SoundAnimScript : MonoBehaviour
{
    bool isFade;
    AudioSource audioSource;

    public bool IsFade { set { isFade = value; } }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Start must already have run to cache audioSource.
    /// </summary>
    public void SetFadeOutAnimatorCtrl()
    {
        isFade = true;
        StartCoroutine(IeFadeOutSound());
    }

    public void SetFadeInAnimatorCtrl()
    {
        isFade = true;
        StartCoroutine(IeFadeInSound());
    }

    IEnumerator IeFadeOutSound()
    {
        audioSource.volume = AudioScript.audio.BGMVolume;

        while (audioSource.volume > 0f && isFade)
        {
            // With BGMVolume at 1.0, the 80 steps take about 1.6 seconds.
            yield return new WaitForSeconds(0.02f);

            audioSource.volume -= 0.0125f;
        }
        yield return null;
    }

    IEnumerator IeFadeInSound()
    {
        audioSource.volume = 0.0f;

        while (audioSource.volume < AudioScript.audio.BGMVolume && isFade)
        {
            yield return new WaitForSeconds(0.02f);

            audioSource.volume += 0.0125f;

            // This stops the last step from overshooting; for a BGMVolume of 0.51, the fade
            // reaches 0.5125 and is set back to 0.51.
            if (audioSource.volume > AudioScript.audio.BGMVolume)
            {
                audioSource.volume = AudioScript.audio.BGMVolume;
            }
        }
        yield return null;
    }
}
