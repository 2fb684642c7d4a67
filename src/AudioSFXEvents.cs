/*
 * Plays the scene's one-off interaction sound effects through a single 2D AudioSource. Each effect
 * has a volume and a clip array declared as a pair, and its Play method passes a random clip from
 * that array, picked by RandomClip, to PlayOneShot at that volume. Start fetches the source from
 * this GameObject and makes it fully 2D. After that the methods share only that source, and
 * effects fired together, from one method or several, mix on it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioSFXEvents : MonoBehaviour
{

    /// <summary>
    /// Start overwrites this serialized value with GetComponent's result and then sets its
    /// properties, so the GameObject needs its own AudioSource for Start to complete.
    /// </summary>
    [SerializeField]
    AudioSource AS_SFX;

    [Space]
    [Header("Audio Clips")]
    [SerializeField][Range(0.0f, 1.0f)] public float volumeHangOutPhone = 1f;
    [SerializeField]
    AudioClip[] SFX_HangOutPhone;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeChairDrag = 1f;
    [SerializeField]
    AudioClip[] SFX_ChairDrag;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeHelpLydia = 1f;
    [SerializeField]
    AudioClip[] SFX_HelpLydia;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeChipsManipulation = 1f;
    [SerializeField]
    AudioClip[] SFX_ChipsManipulation;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeTakeChips = 1f;
    [SerializeField]
    AudioClip[] SFX_TakeChips;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeChipsOpen = 1f;
    [SerializeField]
    AudioClip[] SFX_ChipsOpen;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeChipsBowl = 1f;
    [SerializeField]
    AudioClip[] SFX_ChipsBowl;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeBasketTake = 1f;
    [SerializeField]
    AudioClip[] SFX_BasketTake;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumePickBottle = 1f;
    [SerializeField]
    AudioClip[] SFX_PickBottle;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeSpongeFloor = 1f;
    [SerializeField]
    AudioClip[] SFX_SpongeFloor;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeDropBottleDesk = 1f;
    [SerializeField]
    AudioClip[] SFX_DropBottleDesk;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeSitFloor = 1f;
    [SerializeField]
    AudioClip[] SFX_SitFloor;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeBreakBottle = 1f;
    [SerializeField]
    AudioClip[] SFX_BreakBottle;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeLookForGarland = 1f;
    [SerializeField]
    AudioClip[] SFX_LookForGarland;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeTakeBowl = 1f;
    [SerializeField]
    AudioClip[] SFX_TakeBowl;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeWineBasketOnTable = 1f;
    [SerializeField]
    AudioClip[] SFX_WineBasketOnTable;
    [SerializeField] [Range(0.0f, 1.0f)] public float volumeWipeGlassOnFloor = 1f;
    [SerializeField]
    AudioClip[] SFX_WipeGlassOnFloor;


    void Start()
    {
        AS_SFX = GetComponent<AudioSource>();
        // Spatial blend 0 makes the source fully 2D, so where the listener stands does not change
        // level or panning.
        AS_SFX.spatialBlend = 0f;
        AS_SFX.playOnAwake = false;
    }

    /// <summary>
    /// Update has no body, so the component does no per-frame work; every sound starts from an
    /// outside call.
    /// </summary>
    void Update()
    {
        
    }


    // HANG OUT PHONE //
    public void PlayHangOutPhone()
    {
        // Every Play method follows the same rule: a null or empty array plays nothing, otherwise
        // one random clip is fired as a one-shot. One-shots stack on the same source instead of
        // cutting each other off, so calling the same method twice quickly layers two clips.
        if (SFX_HangOutPhone != null && SFX_HangOutPhone.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_HangOutPhone), volumeHangOutPhone);
        }
    }

    // CHAIR DRAGGING //
    public void PlayChairDrag()
    {
        if (SFX_ChairDrag != null && SFX_ChairDrag.Length > 0)
        {
            // PlayOneShot leaves the source's clip field untouched, so these effects never replace
            // a clip assigned to AS_SFX.
            AS_SFX.PlayOneShot(RandomClip(SFX_ChairDrag), volumeChairDrag);
        }
    }

    // HELP LYDIA //
    public void PlayHelpLydia()
    {
        if (SFX_HelpLydia != null && SFX_HelpLydia.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_HelpLydia), volumeHelpLydia);
        }
    }


    // CHIPS MANIPULATION //
    public void PlayChipsManipulation()
    {
        if (SFX_ChipsManipulation != null && SFX_ChipsManipulation.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_ChipsManipulation), volumeChipsManipulation);
        }
    }


    // GET CHIPS //
    public void PlayTakeChips()
    {
        if (SFX_TakeChips != null && SFX_TakeChips.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_TakeChips), volumeTakeChips);
        }
    }
    // CHIPS OPEN //
    public void PlayChipsOpen()
    {
        if (SFX_ChipsOpen != null && SFX_ChipsOpen.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_ChipsOpen), volumeChipsOpen);
        }
    }
    // POUR CHIPS ON TO THE BOWL //
    public void PlayChipsBowl()
    {
        if (SFX_ChipsBowl != null && SFX_ChipsBowl.Length > 0)
        {
            // Volume fields are read at call time, so an inspector change during play applies from
            // the next call.
            AS_SFX.PlayOneShot(RandomClip(SFX_ChipsBowl), volumeChipsBowl);
        }
    }



    // BASKET OF BOTTLES //
    public void PlayBasketTake()
    {
        if (SFX_BasketTake != null && SFX_BasketTake.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_BasketTake), volumeBasketTake);
        }
    }
    // PICK BOTTLE //
    public void PlayPickBottle()
    {
        if (SFX_PickBottle != null && SFX_PickBottle.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_PickBottle), volumePickBottle);
        }
    }

    // CLAN SOME SPONGE FLOOR //
    public void PlaySpongeFLoor()
    {
        // The capital L is part of the method name; anything that calls this method by name must
        // match it exactly.
        if (SFX_SpongeFloor != null && SFX_SpongeFloor.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_SpongeFloor), volumeSpongeFloor);
        }
    }

    // DROP BOTTLE ON DESK //
    public void PlayDropBottleDesk()
    {
        if (SFX_DropBottleDesk != null && SFX_DropBottleDesk.Length > 0)
        {
            // None of the Play methods returns a value or reports a skip, so a caller cannot tell
            // whether a clip actually played.
            AS_SFX.PlayOneShot(RandomClip(SFX_DropBottleDesk), volumeDropBottleDesk);
        }
    }

    // SIT DOWN ON THE FLOOR //
    public void PlaySitFloor()
    {
        if (SFX_SitFloor != null && SFX_SitFloor.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_SitFloor), volumeSitFloor);
        }
    }

    // BREAKING BOTTLE //
    public void PlayBreakBottle()
    {
        if (SFX_BreakBottle != null && SFX_BreakBottle.Length > 0)
        {
            // With a one-element array RandomClip always returns that clip, so the same recording
            // plays on every call.
            AS_SFX.PlayOneShot(RandomClip(SFX_BreakBottle), volumeBreakBottle);
        }
    }


    // LOOK FOR GARLAND //
    public void PlayLookForGarland()
    {
        if (SFX_LookForGarland != null && SFX_LookForGarland.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_LookForGarland), volumeLookForGarland);
        }
    }


    // TAKE BOWL //
    public void PlayTakeBowl()
    {
        if (SFX_TakeBowl != null && SFX_TakeBowl.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_TakeBowl), volumeTakeBowl);
        }
    }


    // WINE BASKET ON DESK //
    public void PlayWineBasketOnTable()
    {
        if (SFX_WineBasketOnTable != null && SFX_WineBasketOnTable.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_WineBasketOnTable), volumeWineBasketOnTable);
        }
    }


    // WIPE GLASS FROM THE FLOOR //
    public void PlayWipeGlassOnFloor()
    {
        if (SFX_WipeGlassOnFloor != null && SFX_WipeGlassOnFloor.Length > 0)
        {
            AS_SFX.PlayOneShot(RandomClip(SFX_WipeGlassOnFloor), volumeWipeGlassOnFloor);
        }
    }


    /// <summary>
    /// Integer Random.Range excludes its maximum: for a four-clip array it returns 0, 1, 2 or 3, so
    /// every index is valid. An empty array has no valid index, which is why each caller checks
    /// Length first.
    /// </summary>
    AudioClip RandomClip(AudioClip[] audioclips)
    {
        int rand = UnityEngine.Random.Range(0, audioclips.Length);
        return audioclips[rand];
    }
}
