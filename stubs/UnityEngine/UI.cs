// Stand-in for Unity's UI components (UnityEngine.UI Text and Image), its pointer event interface
// (UnityEngine.EventSystems) and UnityEngine.Events: plain state that the host shows. Not Unity's code.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>Sizes the RectTransform to the sprite.</summary>
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rect) rect.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
