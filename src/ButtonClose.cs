using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// On a program icon's face: the first click crosses the command, a click on the crossed one removes it.
public class ButtonClose : MonoBehaviour {

	public void OnMouseClick() {
		main m = Camera.main.GetComponent<main>();
		if (m.GetCrossSlot() != transform) {
			m.UnsetCrossSlot();
			m.SetCrossSlot(transform);
			GetComponent<Image>().sprite = Resources.Load<Sprite>("Micronoids/icn_cross");
			return;
		}

		// the slot if the step keeps others, else the whole step
		Transform slot = transform.parent.parent;
		Transform step = slot.parent;
		Transform removed = step.childCount > 1 ? slot : step;
		Transform palletteDrops = step.parent;
		removed.SetParent(null, false);
		Destroy(removed.gameObject);
		m.SetCrossSlot(null);
		ExecuteEvents.ExecuteHierarchy<IHasChanged>(palletteDrops.gameObject, null, (x, y) => x.HasChanged());
	}
}
