/*
 * Plays diary sounds as one-shots on a single 2D AudioSource and moves the mixer between an opened
 * and a closed snapshot. Start takes the source from this GameObject, makes it fully 2D, turns off
 * playOnAwake and transitions to the closed snapshot. Each Play method draws a random clip from
 * its own array through RandomClip and plays it at its own volume. Only the open and close methods
 * also switch snapshots.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// RequireComponent makes Unity add an AudioSource alongside this component, which Start then looks
/// up.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioDiaryEvents : MonoBehaviour
{

    /// <summary>
    /// Serialized, but Start overwrites it with this GameObject's AudioSource, so an inspector
    /// assignment does not last.
    /// </summary>
    [SerializeField]
    AudioSource AS_Diary;

    [Space]
    [Header("Snapshots")]
    [SerializeField]
    AudioMixerSnapshot SS_OpenedDiary;
    [SerializeField]
    AudioMixerSnapshot SS_ClosedDiary;
    /// <summary>
    /// Seconds for every snapshot transition: the one in Start and those in the open and close
    /// methods.
    /// </summary>
    [SerializeField]
    float transitionTimeSnapshot = 1f;

    [Space]
    [Header ("Audio Clips")]
    [SerializeField][Range(0.0f, 1.0f)] public float volumeOpenDiary = 1f;
    [SerializeField]
    AudioClip[] openDiaryClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeCloseDiary = 1f;
    [SerializeField]
    AudioClip[] closeDiaryClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeTurnPageDiary = 1f;
    [SerializeField]
    AudioClip[] turnPageClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeMarkerSelDiary = 1f;
    [SerializeField]
    AudioClip[] markerSelectionClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeCharacterSelDiary = 1f;
    [SerializeField]
    AudioClip[] characterSelectionClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeClicDiary = 1f;
    [SerializeField]
    AudioClip[] clicClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeLetterDiary = 1f;
    [SerializeField]
    AudioClip[] letterClips;


    void Start()
    {
        AS_Diary = GetComponent<AudioSource>();
        AS_Diary.spatialBlend = 0f;
        AS_Diary.playOnAwake = false;

        SS_ClosedDiary.TransitionTo(transitionTimeSnapshot);
    }

    // OPEN DIARY //
    public void PlayOpenDiary()
    {
        // A null or empty clip array only skips the sound; the snapshot change below still runs.
        if (openDiaryClips != null && openDiaryClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(openDiaryClips), volumeOpenDiary);
        }

        SS_OpenedDiary.TransitionTo(transitionTimeSnapshot);
    }


    // CLOSE DIARY //
    public void PlayCloseDiary()
    {
        if (closeDiaryClips != null && closeDiaryClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(closeDiaryClips), volumeCloseDiary);
        }

        SS_ClosedDiary.TransitionTo(transitionTimeSnapshot);
    }

    // TURN PAGE //
    public void PlayTurnPageDiary()
    {
        if (turnPageClips != null && turnPageClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(turnPageClips), volumeTurnPageDiary);
        }

    }

    //MARKER SELECTION //
    public void PlayMarkerSelectionDiary()
    {
        if (markerSelectionClips != null && markerSelectionClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(markerSelectionClips), volumeMarkerSelDiary);
        }
    }

    //CHARACTER SELECTION//
    public void PlayCharacterSelectionDiary()
    {
        if (characterSelectionClips != null && characterSelectionClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(characterSelectionClips), volumeCharacterSelDiary);
        }
    }

    // CLIC //
    public void PlayClicDiary()
    {
        if (clicClips != null && clicClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(clicClips), volumeClicDiary);
        }
    }

    // LETTERS //
    public void PlayLetterDiary()
    {
        if (letterClips != null && letterClips.Length > 0)
        {
            AS_Diary.PlayOneShot(RandomClip(letterClips), volumeLetterDiary);
        }
    }








    /// <summary>
    /// Integer UnityEngine.Random.Range excludes the maximum, so a three-clip array yields index 0,
    /// 1 or 2. Every caller checks for null and empty first, since an empty array has no index to
    /// return.
    /// </summary>
    AudioClip RandomClip(AudioClip[] audioclips)
    {
        int rand = UnityEngine.Random.Range(0, audioclips.Length);
        return audioclips[rand];
    }
}
