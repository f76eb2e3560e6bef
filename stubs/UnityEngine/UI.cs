// Stand-in for the Unity engine's UI and event system: the widgets keep their state; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public bool preserveAspect;

		public void SetNativeSize() { }
	}

	public class Button : Behaviour { }

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
		public Vector2 position;
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
