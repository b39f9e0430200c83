// Stand-in for the Unity engine's UI event system (host program, not rebuilt): EventSystem.current, pointer-over state the host presets, and the handler interfaces.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		// stand-in: host sets state; IsPointerOverGameObject returns it for every pointer
		public bool pointerOverGameObject;

		public static EventSystem current { get; set; }

		internal static void Clear()
		{
			current = null;
		}

		void OnEnable()
		{
			current = this;
		}

		void OnDisable()
		{
			if (current == this) current = null;
		}

		public bool IsPointerOverGameObject()
		{
			return pointerOverGameObject;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return pointerOverGameObject;
		}
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}
}
