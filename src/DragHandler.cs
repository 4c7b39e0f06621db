using UnityEngine;
using UnityEngine.EventSystems;

// On palette icons: a drag carries a copy of the icon to a program slot.
public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public static GameObject itemBeingDragged;

	public void OnBeginDrag(PointerEventData eventData) {
		itemBeingDragged = Instantiate(gameObject);
		itemBeingDragged.name = name;
		itemBeingDragged.transform.SetParent(transform.root, false);
	}

	public void OnDrag(PointerEventData eventData) {
		itemBeingDragged.transform.position = eventData.position;
	}

	// Slot.OnDrop has put the copy into a slot, or it is dropped
	public void OnEndDrag(PointerEventData eventData) {
		if (itemBeingDragged.transform.parent.GetComponent<Slot>() != null) {
			Destroy(itemBeingDragged.GetComponent<DragHandler>());
			Destroy(itemBeingDragged.GetComponent<PointerHandler>());
			ExecuteEvents.ExecuteHierarchy<IHasChanged>(itemBeingDragged, null, (x, y) => x.HasChanged());
		} else {
			Destroy(itemBeingDragged);
		}
		itemBeingDragged = null;
	}
}
