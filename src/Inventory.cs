using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Text;

public class Inventory : MonoBehaviour, IHasChanged, ICreatePalletteDropStep {
    [SerializeField] private Transform palletteDrops;   // Will have PalletteSlots as children - to which this script is attached
    [SerializeField] private Text inventoryText;
    [SerializeField] private Scrollbar scrollbar;

    [SerializeField] private bool moveScrollbarToBottom = false;

    void Start() {
        HasChanged();
    }

    public void HasChanged() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        // Make it so that each line for a command starts with a '-'
        builder.Append("-");

        // Go through all the pallette drop steps
        foreach (Transform stackSlot in palletteDrops) {
            // And through the individual commands
            foreach (Transform slotTransform in stackSlot) {
                GameObject item = slotTransform.GetComponent<Slot>().item;

                // If there is an Item in that slot append it to the inventoryText (and separate it from the other commands with a '-')
                if (item) {
                    builder.Append(item.name);
                    builder.Append("-");
                }
            }
        }

        // inventoryText maintains the Text displayed on the top panel (Displays all the commands being used in the current behaviour)
        inventoryText.text = builder.ToString();
    }

    public void ScrollBarValueChanged() {
        if (moveScrollbarToBottom) {
            moveScrollbarToBottom = false;
            scrollbar.value = 0;
        }
    }

    public void CreatePalletteDropStep(int siblingIndex) {
        GameObject newStep = Instantiate(Resources.Load("Prefab/PalletteSlotSingle")) as GameObject;
        newStep.transform.SetParent(palletteDrops, false);

        if (siblingIndex != -1) {
            newStep.transform.SetSiblingIndex(siblingIndex);
        }
        moveScrollbarToBottom = true;
    }

}
