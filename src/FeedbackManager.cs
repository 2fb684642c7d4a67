/*
 * Drives the visual side of dialogue and notebook scenes: fading and recentring character
 * portraits, switching which pose sprite is shown for each character, toggling a depth-of-field
 * blur, and filling notebook pages and tabs. Start builds the per-character pose lists and caches
 * the blur and swipe components, so the other methods assume it has already run. The blur, the
 * notebook button, SwipeControl.CanInteract and the Fungus clickables are shared state that the
 * enable and disable methods flip in pairs.
 */
using DG.Tweening;
using Fungus;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class FeedbackManager : MonoBehaviour
{
    [SerializeField] private GameObject m_CharactersParent;

    [SerializeField] private VolumeProfile m_Volume;

    [SerializeField] private Button m_CarnetButton;

    [SerializeField] private Transform m_ElieSpriteParent;
    [SerializeField] private Transform m_ChoSpriteParent;
    [SerializeField] private Transform m_LydiaSpriteParent;
    [SerializeField] private Transform m_AdamSpriteParent;
    [SerializeField] private Transform m_AnonSpriteParent;

    /// <summary>
    /// Whatever is assigned here in the Inspector is replaced in Start by the children found under
    /// m_ElieSpriteParent.
    /// </summary>
    [SerializeField] private List<Transform> m_ElieSprites;
    private List<Transform> m_ChoSprites;
    private List<Transform> m_LydiaSprites;
    private List<Transform> m_AdamSprites;
    private List<Transform> m_AnonSprites;

    /// <summary>
    /// Filled from m_Volume in Start; the blur methods assume the profile contains a DepthOfField
    /// override, otherwise this stays null.
    /// </summary>
    private DepthOfField m_Depth;
    private SwipeControl m_SwipeControl;

    //*****Carnet*****

    [Header("Carnet")]
    public List<CharacterPage> m_CharacterPages = new List<CharacterPage>();

    public Transform m_SelectedButton;
    public Transform m_UnselectedButtons;

    [SerializeField] private GameObject m_ButtonMap;
    [SerializeField] private GameObject m_ButtonRelation;
    [SerializeField] private GameObject m_ButtonHypothese;
    [SerializeField] private GameObject m_CarnetActif;
    [SerializeField] private GameObject m_QuitButton;
    [SerializeField] private List<Fungus.Clickable2D> m_ClickableObjets = new List<Fungus.Clickable2D>();

    //*****Carnet*****

    private void Start()
    {
        m_Volume.TryGet<DepthOfField>(out m_Depth);
        m_SwipeControl = GetComponent<SwipeControl>();
        // GetComponentsInChildren lists the parent itself first, then every descendant, including
        // inactive ones because of the true argument. RemoveAt(0) drops the parent, so a parent
        // with three pose children yields 4 transforms and keeps 3.
        m_ElieSprites = new List<Transform>(m_ElieSpriteParent.GetComponentsInChildren<Transform>(true));
        m_ElieSprites.RemoveAt(0);
        m_ChoSprites = new List<Transform>(m_ChoSpriteParent.GetComponentsInChildren<Transform>(true));
        m_ChoSprites.RemoveAt(0);
        m_LydiaSprites = new List<Transform>(m_LydiaSpriteParent.GetComponentsInChildren<Transform>(true));
        m_LydiaSprites.RemoveAt(0);
        m_AdamSprites = new List<Transform>(m_AdamSpriteParent.GetComponentsInChildren<Transform>(true));
        m_AdamSprites.RemoveAt(0);
        m_AnonSprites = new List<Transform>(m_AnonSpriteParent.GetComponentsInChildren<Transform>(true));
        m_AnonSprites.RemoveAt(0);
    }

    public void DisableDialogue()
    {
        StartCoroutine(DisableDialogueCO());
    }

    /// <summary>
    /// Every direct child of m_CharactersParent must have a CanvasGroup. Each child slides back to
    /// its local origin and fades to alpha 0 over 0.5 s.
    /// </summary>
    IEnumerator DisableDialogueCO()
    {
        float time = 0.5f;
        foreach (Transform child in m_CharactersParent.transform)
        {
            child.DOLocalMove(Vector3.zero, time, false);
            child.GetComponent<CanvasGroup>().DOFade(0f, time);
        }
        // Interaction is restored after half the tween time, 0.25 s, while the fade is still
        // running.
        yield return new WaitForSeconds(time / 2);
        m_Depth.active = false;
        m_CarnetButton.interactable = true;
        m_SwipeControl.CanInteract = true;
    }

    /// <summary>
    /// Shorter variant of DisableDialogueCO: a 0.15 s move back to origin with no fade and no wait
    /// before interaction is restored.
    /// </summary>
    public void ResetPositionAndFadeCharactere()
    {
        float time = 0.15f;
        foreach (Transform child in m_CharactersParent.transform)
        {
            child.DOLocalMove(Vector3.zero, time, false);
        }
        m_Depth.active = false;
        m_CarnetButton.interactable = true;
        m_SwipeControl.CanInteract = true;
    }

    public void EnableCarnet()
    {
        if (m_CarnetActif)
        {
            m_SwipeControl.CanInteract = false;
        }
        m_Depth.active = true;

        m_SwipeControl.CanInteract = false;
        // Fungus clickables in the scene are turned off so clicks meant for the notebook do not
        // reach objects behind it.
        for (int i = 0; i < m_ClickableObjets.Count; i++)
        {
            m_ClickableObjets[i].ClickEnabled = false;
        }
    }

    public void DisableCarnet()
    {
        m_Depth.active = false;
        for (int i = 0; i < m_ClickableObjets.Count; i++)
        {
            m_ClickableObjets[i].ClickEnabled = true;
        }
        // Clicks come back at once, but swiping only after 0.2 s, in DisableCarnetCO.
        StartCoroutine(DisableCarnetCO());
    }

    IEnumerator DisableCarnetCO()
    {
        yield return new WaitForSeconds(0.2f);
        m_SwipeControl.CanInteract = true;
    }

    /// <summary>
    /// Routes to that character's pose list; a VisualCharacter with no case here changes nothing.
    /// </summary>
    public void SetCharacterPose(VisualCharacter p_Character, int p_IndexPose)
    {
        switch (p_Character)
        {
            case VisualCharacter.Elie:
                SetCharacterPoseVisual(m_ElieSprites, p_IndexPose);
                break;
            case VisualCharacter.Cho:
                SetCharacterPoseVisual(m_ChoSprites, p_IndexPose);
                break;
            case VisualCharacter.Lydia:
                SetCharacterPoseVisual(m_LydiaSprites, p_IndexPose);
                break;
            case VisualCharacter.Adam:
                SetCharacterPoseVisual(m_AdamSprites, p_IndexPose);
                break;

            case VisualCharacter.Anon:
                SetCharacterPoseVisual(m_AnonSprites, p_IndexPose);
                break;
        }
    }

    /// <summary>
    /// Every pose is hidden first, so exactly one sprite of the list ends up active, with its Image
    /// alpha forced to 1 in case an earlier fade left it transparent.
    /// </summary>
    private void SetCharacterPoseVisual(List<Transform> p_Sprites, int p_IndexPose)
    {
        foreach (Transform sprite in p_Sprites)
        {
            sprite.gameObject.SetActive(false);
        }

        if (p_IndexPose < p_Sprites.Count)
        {
            Debug.Log(p_Sprites[p_IndexPose].gameObject.name);
            p_Sprites[p_IndexPose].gameObject.SetActive(true);
            Image sprite = p_Sprites[p_IndexPose].GetComponent<Image>();
            Color spriteColor = sprite.color;
            spriteColor.a = 1f;
            sprite.color = spriteColor;
        }
        else
        {
            p_Sprites[0].gameObject.SetActive(true);
            Image sprite = p_Sprites[0].GetComponent<Image>();
            Color spriteColor = sprite.color;
            spriteColor.a = 1f;
            sprite.color = spriteColor;
        }
    }

    //*****Fonctions carnet*****

    public void SetContent(VisualCharacter p_Character)
    {
        // All pages whose m_Character matches are switched from their empty to their filled
        // thumbnail and content.
        foreach (CharacterPage characterPage in m_CharacterPages)
        {
            if (characterPage.m_Character == p_Character)
            {
                characterPage.m_ThumbnailEmpty.SetActive(false);
                characterPage.m_ThumbnailFull.SetActive(true);
                characterPage.m_ContentEmpty.SetActive(false);
                characterPage.m_ContentFull.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only the object slot of matching pages is filled; thumbnail and content are left as they
    /// are.
    /// </summary>
    public void SetObject(VisualCharacter p_Character)
    {
        foreach (CharacterPage characterPage in m_CharacterPages)
        {
            if (characterPage.m_Character == p_Character)
            {
                characterPage.m_ObjectEmpty.SetActive(false);
                characterPage.m_ObjectFull.SetActive(true);
            }
        }
    }

    /// <summary>
    /// m_SelectedButton holds the active tab. Only its first child is moved back to
    /// m_UnselectedButtons before the clicked tab is reparented under it.
    /// </summary>
    public void SetOngletCarnet(Transform p_ButtonTransform)
    {
        if(m_SelectedButton.childCount > 0 && m_SelectedButton.GetChild(0) != null)
        {
            m_SelectedButton.GetChild(0).SetParent(m_UnselectedButtons);
        }
        p_ButtonTransform.SetParent(m_SelectedButton);

    }

    public void DepthDesactivation()
    {
        m_Depth.active = false;
    }

    public void DepthActivation()
    {
        m_Depth.active = true;
    }

    //*****Fonctions carnet*****
}
