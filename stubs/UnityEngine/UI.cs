// Stand-in for the Unity engine: the UI components and pointer events that the scripts use.
namespace UnityEngine.UI {
    public class Text : Component {
        public string text { get; set; }
    }

    public class Image : Component {
        public float fillAmount { get; set; } = 1f;
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class InputField : Component {
        public string text { get; set; } = string.Empty;
    }
}

namespace UnityEngine.EventSystems {
    /// <summary>
    /// Carries no data in this stub, unlike Unity's PointerEventData, which holds the pointer's
    /// position, button and more.
    /// </summary>
    public class PointerEventData {
    }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}
