/*
 * Event-system interface that lets ExecuteEvents ask a handler to create a drop step at a sibling
 * index.
 */
using UnityEngine.EventSystems;

public interface ICreatePalletteDropStep : IEventSystemHandler {
	void CreatePalletteDropStep(int siblingIndex);
}
