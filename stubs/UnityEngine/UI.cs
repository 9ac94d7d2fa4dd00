// Stand-in for Unity's UI (UnityEngine.UI Text, Graphic, CanvasScaler) and the EventSystem.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] Color colorValue = Color.white;
        public virtual Color color { get => colorValue; set => colorValue = value; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>A label; its preferred width is its longest line at 0.6 of the font size a character.</summary>
    public class Text : Graphic
    {
        [SerializeField] string textValue = "";
        public Font font;
        public int fontSize = 50;
        public TextAnchor alignment = TextAnchor.MiddleCenter;
        public virtual string text { get => textValue; set => textValue = value ?? ""; }

        public virtual float preferredWidth
        {
            get
            {
                float max = 0;
                foreach (var line in textValue.Split('\n'))
                {
                    float w = 0;
                    foreach (var c in line)
                    {
                        if (font != null) { font.GetCharacterInfo(c, out var info); w += info.advance * (float)fontSize / font.fontSize; }
                        else w += fontSize * 0.6f;
                    }
                    if (w > max) max = w;
                }
                return max;
            }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem currentSystem;
        public static EventSystem current
        {
            get => currentSystem ? currentSystem : currentSystem = Object.FindAll<EventSystem>().FirstOrDefault();
            set => currentSystem = value;
        }

        /// <summary>No UI raycast targets exist here (the game's buttons test their own bounds).</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public int pointerId { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
