// Stand-in for UnityEngine.UI Graphic, MaskableGraphic, Image, Text, ScrollRect, Shadow and Outline (engine not available here; nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class Shadow : UIBehaviour { }

    public class Outline : Shadow { }
}
