// Stand-in for the game engine's UI widgets: values and events only, nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; } = "";
	}

	public class Image : Behaviour {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Button : Behaviour {
		public UnityEvent onClick { get; private set; } = new UnityEvent();
		internal override Component Copy() {
			Button b = (Button)base.Copy();
			b.onClick = new UnityEvent();
			return b;
		}
	}

	// Setting a value to a different one fires onValueChanged, as the engine does.
	public class InputField : Behaviour {
		string value = "";
		public UnityEvent<string> onValueChanged { get; private set; } = new UnityEvent<string>();
		public int caretPosition { get; set; }
		public string text {
			get { return value; }
			set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); }
		}
	}

	public class Dropdown : Behaviour {
		int selected;
		public UnityEvent<int> onValueChanged { get; private set; } = new UnityEvent<int>();
		public int value {
			get { return selected; }
			set { if (selected == value) return; selected = value; onValueChanged.Invoke(value); }
		}
	}

	public class Scrollbar : Behaviour {
		float position;
		public UnityEvent<float> onValueChanged { get; private set; } = new UnityEvent<float>();
		public float value {
			get { return position; }
			// Any float is accepted here; Unity's Scrollbar clamps its value to 0..1.
			set { if (position == value) return; position = value; onValueChanged.Invoke(value); }
		}
	}
}
