// Stand-in for Fungus's Clickable2D: only the flag that says whether the object takes clicks.
namespace Fungus
{
    public class Clickable2D : UnityEngine.MonoBehaviour
    {
        public bool ClickEnabled = true;
    }
}
