/*
 * Drives a persistent music AudioSource through intro, game, end and outro states. Start plays the
 * intro effect and then the intro clip. After that, each state change, from the public setters or
 * the A, Z and E keys, schedules the matching clip to start when the current clip ends. In Game
 * state the scheduled coroutine keeps chaining random game-loop clips.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FadeMusic : MonoBehaviour
{
    public enum MusicState { Intro, Game, End, Outro };
    /// <summary>
    /// Static, so the state is shared by every FadeMusic instance and survives scene loads.
    /// </summary>
    static public MusicState m_ActualState;
    public AudioClip m_IntroSoundEffect;
    public AudioClip m_IntroClip;
    public List<AudioClip> m_GameLoopClip;
    public AudioClip m_EndClip;
    public AudioClip m_OutroClip;

    AudioSource m_MusicAudioSource;
    IEnumerator m_NextClipCO;


    void Start()
    {
        m_MusicAudioSource = GetComponent<AudioSource>();

        DontDestroyOnLoad(gameObject);
        SetIntroMusic();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
            SetGameMusic();
        if (Input.GetKeyDown(KeyCode.Z))
            SetEndMusic();
        if (Input.GetKeyDown(KeyCode.E))
            SetOutroMusic();
    }

    // SET MUSIC //
    // Call external / Manager //
    public void SetIntroMusic()
    {
        StartCoroutine(SetIntroMusicCO());
    }
    public void SetGameMusic()
    {
        ActualState = MusicState.Game;
    }
    public void SetEndMusic()
    {
        ActualState = MusicState.End;
    }
    public void SetOutroMusic()
    {
        ActualState = MusicState.Outro;
        // With loop off, the clip on the source plays once and stops instead of repeating.
        m_MusicAudioSource.loop = false;
    }


    IEnumerator SetIntroMusicCO()
    {
        m_MusicAudioSource.clip = m_IntroSoundEffect;
        m_MusicAudioSource.Play();
        yield return new WaitForSeconds(m_IntroSoundEffect.length);
        m_MusicAudioSource.clip = m_IntroClip;
        m_MusicAudioSource.Play();
    }
    void SetNextClip(AudioClip p_NextClip)
    {
        // Only one switch is pending at a time: a new state cancels the waiting coroutine, so
        // pressing Z during the game chain drops the next random game clip.
        if (m_NextClipCO != null)
            StopCoroutine(m_NextClipCO);
        m_NextClipCO = SetNextClipCO(p_NextClip);
        StartCoroutine(m_NextClipCO);
    }
    IEnumerator SetNextClipCO(AudioClip p_NextClip)
    {
        // Waits for the rest of the current clip: a 30 s clip at time 12 s waits 18 s.
        yield return new WaitForSeconds(m_MusicAudioSource.clip.length - m_MusicAudioSource.time);

        m_MusicAudioSource.clip = p_NextClip;
        m_MusicAudioSource.Play();
        if (ActualState == MusicState.Game)
        {
            yield return new WaitForSeconds(0.1f);
            SetNextClip(GetRandomGameClip());
        }
    }


    AudioClip GetRandomGameClip()
    {
        return m_GameLoopClip[UnityEngine.Random.Range(0, m_GameLoopClip.Count)];
    }

    MusicState ActualState
    {
        get
        {
            return m_ActualState;
        }
        set
        {
            if (value == MusicState.Game)
                SetNextClip(GetRandomGameClip());
            if (value == MusicState.End)
                SetNextClip(m_EndClip);
            if (value == MusicState.Outro)
                SetNextClip(m_OutroClip);
            // Set after scheduling: the coroutine reads the state only after its first wait, so by
            // then it sees the new value.
            m_ActualState = value;
        }
    }

}
