// Stand-in for the colour-picker package (not here): a component in the colour panel that turns the
// picked colour into main.colorPickerValue, r<<10 | g<<5 | b, each channel scaled to 0-20.
using UnityEngine;

namespace SpriteColor {
	public class ColorPicker : MonoBehaviour {

		// The host's call: the user picks a colour.
		public void Pick(Color32 color) {
			Camera.main.GetComponent<main>().colorPickerValue = (color.r * 20 / 255) << 10 | (color.g * 20 / 255) << 5 | (color.b * 20 / 255);
		}
	}
}
