// Stand-in for the game engine's event system: event data, handler interfaces and ExecuteEvents.
using System.Linq;

namespace UnityEngine.EventSystems {
	public class BaseEventData {
	}

	public class PointerEventData : BaseEventData {
		public Vector2 position { get; set; }
	}

	public interface IEventSystemHandler {
	}

	public interface IDropHandler : IEventSystemHandler {
		void OnDrop(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IPointerEnterHandler : IEventSystemHandler {
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler {
		void OnPointerExit(PointerEventData eventData);
	}

	public static class ExecuteEvents {
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		// Calls the handlers of type T on one object; true when there was one.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			T[] handlers = target.components.OfType<T>().Where(h => ((Behaviour)(object)h).enabled).ToArray();
			foreach (T h in handlers) functor(h, eventData);
			return handlers.Length > 0;
		}

		// Walks from the object up its parents to the first that handles T.
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
			for (Transform t = root.transform; t != null; t = t.parent) {
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			}
			return null;
		}
	}
}
