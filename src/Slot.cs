/*
 * Handles drops onto a UI slot: it reads the item being dragged from DragHandler.itemBeingDragged
 * and either parents it into this slot, inserts it into a new row above or below this slot's row,
 * or leaves it where it is. Conflict checks and the configuration panels come from the main
 * component on the main camera. After a drop that counts as accepted, the dragged item's name
 * prefix decides which configuration panel opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems ;


public class Slot : MonoBehaviour, IDropHandler {

	/// <summary>
	/// The slot counts as occupied when it has any child, and that first child is the item it
	/// holds.
	/// </summary>
	public GameObject item {
		get  {
			if(transform.childCount>0){
				return transform.GetChild (0).gameObject;
			}
			return null;
		}
	}


	/// <summary>
	/// Makes the dropped item's first child act as a close button by adding ButtonClose and Button
	/// to it and routing clicks to OnMouseClick.
	/// </summary>
	private void AddListener(Transform draggingStep){
		Transform tr_icon_close = draggingStep.GetChild (0);

		tr_icon_close.gameObject.AddComponent<ButtonClose> ();
		tr_icon_close.gameObject.AddComponent<Button> ();

		ButtonClose bc = tr_icon_close.gameObject.GetComponent<ButtonClose> ();
		Button btn_close = tr_icon_close.gameObject.GetComponent<Button> ();

		btn_close.onClick.AddListener (delegate {
			bc.OnMouseClick();
		});
	}

	public void OnDrop(PointerEventData eventData) {

		if(!DragHandler.itemBeingDragged) return;

		Transform draggingStep = DragHandler.itemBeingDragged.transform;

		bool isConflict = false;
		bool isDroped = false;
		bool isStartStep = false;

		// A slot whose only child is named icn_start is a start step, and items are never placed
		// into it.
		if (transform.childCount == 1 && transform.GetChild (0).name.CompareTo ("icn_start") == 0) {
			isStartStep = true;
		}

		// Items whose name starts with icn_function_link skip the conflict check. When there is no
		// conflict, the slot's highlight image is hidden and its CheckConflictItem is removed.
		if (!isStartStep && draggingStep.name.IndexOf ("icn_function_link") != 0) {
			if (Camera.main.GetComponent<main> ().CheckConflict (this.transform.parent, draggingStep.name)) {
				isConflict = true;
			} else {
				GetComponent<Image> ().enabled = false;
				Destroy (GetComponent<CheckConflictItem> ());
			}
		}


		// Names containing function are marked as dropped without being reparented here.
		if (!isStartStep && !item && !isConflict) {
			if (draggingStep.name.IndexOf ("function") == -1) {
				DragHandler.itemBeingDragged.transform.SetParent (transform, false);
				AddListener (draggingStep);
				// With -1 as the index, CreatePalletteDropStep is asked for a new drop step
				// whenever this slot is the only child of its row.
				if (transform.parent.childCount == 1) {
					ExecuteEvents.ExecuteHierarchy<ICreatePalletteDropStep> (gameObject, null,
						(x, y) => x.CreatePalletteDropStep (-1)
					);
				}
			}
			isDroped = true;

		} else {

			if (!isStartStep && !isConflict && (transform.parent.childCount == 1 || transform.parent.childCount == 2)) {
				// A function name found past index 0 adds a PalletteSlot beside this slot, unless
				// the row is PalletteGrid.
				if (draggingStep.name.IndexOf ("function") > 0) {
					if (transform.parent.name.CompareTo ("PalletteGrid") != 0) {
						GameObject newItem = Instantiate (Resources.Load ("Prefab/PalletteSlot")) as GameObject;
						newItem.transform.SetParent (transform.parent, false);
						newItem.AddComponent<CheckConflictItem> ();
					}
					isDroped = true;
				}
			}   
			if (Camera.main.GetComponent<main> ().conflictSlotImage == null && draggingStep.name.IndexOf ("function") <= 0) {
				if (transform.parent.childCount == 1 || transform.parent.childCount == 2 || transform.parent.childCount == 3) {
					int index;
					// The pointer's height relative to the slot picks the insertion point. For
					// example, if the row's sibling index is 3, a drop above inserts at 3 and a
					// drop below inserts at 4; a drop above a start step is ignored.
					float posY = eventData.position.y - transform.position.y;
					if ((posY > 0f && !isStartStep) || posY <= 0f) {
						if (posY > 0f) {
							index = transform.parent.GetSiblingIndex ();
						} else {
							index = transform.parent.GetSiblingIndex () + 1;
						}

						ExecuteEvents.ExecuteHierarchy<ICreatePalletteDropStep> (gameObject, null,
							(x, y) => x.CreatePalletteDropStep (index)
						);
					
						// The item goes into the first child of the row now at that index, and
						// that child's image is hidden.
						transform.parent.parent.GetChild (index).GetChild (0).GetComponent<Image> ().enabled = false;
						DragHandler.itemBeingDragged.transform.SetParent (transform.parent.parent.GetChild (index).GetChild (0), false);
						AddListener (DragHandler.itemBeingDragged.transform);
						Destroy(draggingStep.parent.GetComponent<CheckConflictItem>());
						isDroped = true;
						isConflict = false;
					}
				}
			}
		}



		// Only an accepted drop with no conflict opens a panel, and the panel is chosen by name
		// prefix.
		if(!isConflict && isDroped){
			if (draggingStep.name.IndexOf ("icn_output_timer") == 0) {
				Camera.main.GetComponent<main> ().ShowTimerPanel (true);
				Camera.main.GetComponent<main> ().SetTimerTransform (draggingStep);
					
			} else if (draggingStep.name.IndexOf ("icn_output_eyes") == 0) {
				Camera.main.GetComponent<main> ().ShowColorPickerPanel (true);
				Camera.main.GetComponent<main> ().SetColorPickerTransform (draggingStep);

			} else if (draggingStep.name.IndexOf ("icn_output_sound") == 0) {
				Camera.main.GetComponent<main> ().ShowAudioSelectPanel (true);
				Camera.main.GetComponent<main> ().SetAudioSelectTransform (draggingStep);
				
			} else if (draggingStep.name.IndexOf ("icn_input_comair") == 0) {
				Camera.main.GetComponent<main> ().ShowComairInputSelectPanel (true);
				Camera.main.GetComponent<main> ().SetComairInputSelectTransform (draggingStep);

			} else if (draggingStep.name.IndexOf ("icn_output_comair") == 0) {
				Camera.main.GetComponent<main> ().ShowComairOutputSelectPanel (true);
				Camera.main.GetComponent<main> ().SetComairOutputSelectTransform (draggingStep);
			}
		}
	}
}
