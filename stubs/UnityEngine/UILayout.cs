// Plain stand-in for Unity's Canvas and the UI layout and effect components: HorizontalLayoutGroup,
// RectOffset, LayoutRebuilder, CanvasScaler, Shadow and Outline. They keep their settings; nothing
// is laid out or drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // The root of a UI; it draws nothing here.
    public sealed class Canvas : Behaviour
    {
    }

    public class RectOffset
    {
        public int left;
        public int right;
    }
}

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset m_Padding = new RectOffset();
        [SerializeField] float m_Spacing;

        public RectOffset padding
        {
            get { return m_Padding; }
        }

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    public static class LayoutRebuilder
    {
        // Layout is drawing work, which is not rebuilt here.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; }
        }
    }

    public class Outline : Shadow
    {
    }
}
