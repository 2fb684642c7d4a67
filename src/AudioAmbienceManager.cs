/*
 * Plays three ambience sources at once and picks which one is heard by fading exposed mixer
 * parameters. Start gives each source its clip and volume, starts all three, then fades
 * VolLivingRoom up. ToKitchen, ToLivingRoom and ToEmpty each launch three one-second fades through
 * FadeMixerGroup.StartFade, raising one parameter and lowering the other two.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioAmbienceManager : MonoBehaviour
{
    [Header ("AudioSource & AudioClips")]
    public AudioSource AS_LivingRoom;
    public AudioSource AS_Kitchen;
    public AudioSource AS_Empty;

    [Space]
    public AudioClip AMB_LivingRoom;
    public AudioClip AMB_EmptyLivingRoom;
    public AudioClip AMB_Kitchen;

    [Space]
    [Header ("Volume")]
    [Range(0.0f, 1.0f)] public float volumeLivingRoom = 1f;
    [Range(0.0f, 1.0f)] public float volumeKitchen = 1f;
    [Range(0.0f, 1.0f)] public float volumeEmpty = 1f;

    [Space]
    [Header("Audio Mixer")]
    public AudioMixer AmbianceMixer;
    public bool AudioDebug = false;

    void Start()
    {          
        AS_LivingRoom.clip = AMB_LivingRoom;
        AS_Empty.clip = AMB_EmptyLivingRoom;
        AS_Kitchen.clip = AMB_Kitchen;

        AS_LivingRoom.volume = volumeLivingRoom;
        AS_Kitchen.volume = volumeKitchen;
        AS_Empty.volume = volumeEmpty;

        AS_LivingRoom.Play();
        AS_Kitchen.Play();
        AS_Empty.Play();

        // Only VolLivingRoom is faded here, so the kitchen and empty parameters start at whatever
        // level the mixer holds.
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolLivingRoom", 1f, 1f));

    }

    void Update()
    {

    }

    // TO KITCHEN //
    public void ToKitchen()
    {
        // StartFade clamps its target to between 0.0001 and 1 linear, so -80 becomes 0.0001 (-80
        // dB) and 1 becomes 0 dB; the three fades run side by side.
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolKitchen", 1f, 1f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolEmpty", 1f, -80f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolLivingRoom", 1f, -80f));
    }

    public void ToLivingRoom()
    {
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolKitchen", 1f, -80f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolEmpty", 1f, -80f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolLivingRoom", 1f, 1f));
    }

    public void ToEmpty()
    {
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolKitchen", 1f, -80f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolEmpty", 1f, 1f));
        StartCoroutine(FadeMixerGroup.StartFade(AmbianceMixer, "VolLivingRoom", 1f, -80f));
    }

}
