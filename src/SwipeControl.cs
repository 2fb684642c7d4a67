using UnityEngine;

/// <summary>
/// Swiping between views; FeedbackManager turns it off while the notebook is open.
/// </summary>
public class SwipeControl : MonoBehaviour
{
    public bool CanInteract = true;
}
