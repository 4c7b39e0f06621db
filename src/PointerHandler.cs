/*
 * Each pointer handler finds main through Camera.main. On enter, it maps the object's name to a
 * description key, looks the key up in the editor's language, and opens the description panel. On
 * exit, it closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// On palette icons and described buttons: shows the item's description in the editor's language.
public class PointerHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public void OnPointerEnter(PointerEventData eventData) {
		main m = Camera.main.GetComponent<main>();
		Dictionary<string, string>[] languages = {ItemDescription.english, ItemDescription.french, ItemDescription.spanishmexico, ItemDescription.dutch};
		// The array's order must follow Constants.languageType, since languageID indexes it
		// directly. A name missing from the key table throws here.
		m.itemDescription.text = languages[m.languageID][ItemDescription.itemDescription[m.getItemOriginalName(name)]];
		m.itemDescriptionPanel.SetActive(true);
	}

	public void OnPointerExit(PointerEventData eventData) {
		Camera.main.GetComponent<main>().itemDescriptionPanel.SetActive(false);
	}
}
