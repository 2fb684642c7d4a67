/*
 * Forwards music requests to the FadeMusic found in the scene at Start. Each call does nothing
 * when none was found.
 */
using Fungus;
using UnityEngine;

public class MusicLinker : MonoBehaviour
{
    private FadeMusic m_FadeMusic;

    private void Start()
    {
        m_FadeMusic = FindObjectOfType<FadeMusic>();
    }

    public void SetGameMusic()
    {
        if (m_FadeMusic)
        {
            m_FadeMusic.SetGameMusic();
        }
    }

    public void SetEndMusic()
    {
        if (m_FadeMusic)
        {
            m_FadeMusic.SetEndMusic();
        }
    }

    public void SetOutroMusic()
    {
        if (m_FadeMusic)
        {
            m_FadeMusic.SetOutroMusic();
        }
    }
}
