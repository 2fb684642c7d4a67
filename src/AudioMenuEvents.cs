/*
 * Keeps one persistent 2D AudioSource for menu clicks, transitions and swipes across scene loads.
 * Awake marks the object to survive loads. Start then counts AudioMenuEvents instances and, if
 * more than one exists, schedules this one for destruction instead of setting up its source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent(typeof(AudioSource))]
public class AudioMenuEvents : MonoBehaviour
{

    [SerializeField]
    AudioSource AS_Menu;

    [SerializeField][Range(0.0f, 1.0f)] public float volumeClicMenu = 1f;
    [SerializeField]
    AudioClip[] clicMenuClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeTransition = 1f;
    [Space]
    [SerializeField]
    AudioClip[] transitionClips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeSwipe = 1f;
    [SerializeField]
    AudioClip[] swipeClips;


    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        // The count includes this instance, so a copy loaded into a scene where one already
        // persists sees two. It then removes itself after one second and skips the source setup
        // below.
        if (FindObjectsOfType<AudioMenuEvents>().Length > 1)
        {
            StartCoroutine(DestroyAfterTime(1f));
            return;
        }

        AS_Menu = GetComponent<AudioSource>();
        AS_Menu.spatialBlend = 0f;
        AS_Menu.playOnAwake = false;
    }


    // CLIC MENU //
    public void PlayClicMenu()
    {
        if (clicMenuClips != null && clicMenuClips.Length > 0)
        {
            AS_Menu.PlayOneShot(RandomClip(clicMenuClips), volumeClicMenu);
        }
    }
    
    // TRANSITION //
    public void PlayTransition()
    {
        if (transitionClips != null && transitionClips.Length > 0)
        {
            AS_Menu.PlayOneShot(RandomClip(transitionClips), volumeTransition);
        }
    }

    //SWIPE //
    public void PlaySwipe()
    {
        if (swipeClips != null && swipeClips.Length > 0)
        {
            AS_Menu.PlayOneShot(RandomClip(swipeClips), volumeSwipe);
        }
    
    }








    /// <summary>
    /// Integer Range max is exclusive: three swipe clips give an index from 0 to 2; callers skip
    /// empty arrays.
    /// </summary>
    AudioClip RandomClip(AudioClip[] audioclips)
    {
        int rand = UnityEngine.Random.Range(0, audioclips.Length);
        return audioclips[rand];
    }
    IEnumerator DestroyAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
}
