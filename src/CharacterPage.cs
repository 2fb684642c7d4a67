/*
 * Serializable holder pairing a VisualCharacter with empty and full versions of its thumbnail,
 * content and object GameObjects.
 */
using UnityEngine;

[System.Serializable]
public class CharacterPage
{
    public VisualCharacter m_Character;
    public GameObject m_ThumbnailEmpty;
    public GameObject m_ThumbnailFull;
    public GameObject m_ContentEmpty;
    public GameObject m_ContentFull;
    public GameObject m_ObjectEmpty;
    public GameObject m_ObjectFull;
}
