/*
 * Plays door, interaction and letter sounds as one-shots on one 2D AudioSource. Start fetches the
 * AudioSource on this GameObject, makes it fully 2D and turns off playOnAwake. Each Play method
 * then picks a random clip from its own array with RandomClip and plays it at its own volume, so
 * the methods share the source but no other state.
 */
using UnityEngine;
using UnityEngine.Audio;


public class AudioGEEvents : MonoBehaviour
{

    /// <summary>
    /// Start replaces this serialized value with GetComponent's result and then sets its
    /// properties, so the GameObject needs its own AudioSource for Start to complete.
    /// </summary>
    [SerializeField]
    AudioSource AS_GE;

    [Space]
    [Header("Audio Clips")]
    [SerializeField][Range(0.0f, 1.0f)] public float volumeOpenGenDoor = 1f;
    [SerializeField]
    AudioClip[] openGenDoorClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeCloseGenDoor = 1f;
    [SerializeField]
    AudioClip[] closeGenDoorClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeOpenEntryDoor = 1f;
    [SerializeField]
    AudioClip[] openEntryDoorClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeCloseEntryDoor = 1f;
    [SerializeField]
    AudioClip[] closeEntryDoorClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeInteraction = 1f;
    [SerializeField]
    AudioClip[] interactionClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeLetter = 1f;
    [SerializeField]
    AudioClip[] letterClips;


    void Start()
    {
        AS_GE = GetComponent<AudioSource>();
        // Spatial blend 0 makes the source fully 2D, so the listener's position does not change
        // level or panning.
        AS_GE.spatialBlend = 0f;
        AS_GE.playOnAwake = false;
    }

    // OPEN GEN DOOR //
    public void PlayOpenGenDoor()
    {
        // A null or empty array plays nothing; PlayOneShot does not stop sounds already playing, so
        // rapid calls overlap.
        if (openGenDoorClips != null && openGenDoorClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(openGenDoorClips), volumeOpenGenDoor);
        }
    }

    // CLOSE GEN DOOR //
    public void PlayCloseGenDoor()
    {
        if (closeGenDoorClips != null && closeGenDoorClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(closeGenDoorClips), volumeCloseGenDoor);
        }
    }

    // OPEN ENTRY DOOR //
    public void PlayOpenEntryDoor()
    {
        if (openEntryDoorClips != null && openEntryDoorClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(openEntryDoorClips), volumeOpenEntryDoor);
        }
    }

    // CLOSE ENTRY DOOR //
    public void PlayCloseEntryDoor()
    {
        if (closeEntryDoorClips != null && closeEntryDoorClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(closeEntryDoorClips), volumeCloseEntryDoor);
        }
    }

    // INTERACTION //
    public void PlayInteraction()
    {
        if (interactionClips != null && interactionClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(interactionClips), volumeInteraction);
        }
    }

    // LETTER FOUND //
    public void PlayLetter()
    {
        if (letterClips != null && letterClips.Length > 0)
        {
            AS_GE.PlayOneShot(RandomClip(letterClips), volumeLetter);
        }
    }







    /// <summary>
    /// Integer Random.Range excludes the upper bound: with two clips it returns 0 or 1, each
    /// equally likely. Callers guard against empty arrays, which have no index.
    /// </summary>
    AudioClip RandomClip(AudioClip[] audioclips)
    {
        int rand = UnityEngine.Random.Range(0, audioclips.Length);
        return audioclips[rand];
    }
}
