// Stand-in for Unity's UI (UnityEngine.UI) and render pipeline volumes (UnityEngine.Rendering,
// UnityEngine.Rendering.Universal): the flags and colours that scripts set; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent : Object
    {
        public bool active = true;
    }

    public class VolumeProfile : Object
    {
        public readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class DepthOfField : VolumeComponent { }
}
