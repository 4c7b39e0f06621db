// The host's part, which the engine does for the editor's scripts: it builds the scene and its prefabs,
// runs Awake, Start and the frames, turns typed commands into a user's clicks, drags and keys, and
// prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using SpriteColor;

/// <summary>
/// Holds one scene's references between commands. Build fills canvas, palette, inventoryText and m,
/// and Command and Show read them, so Start must run before either.
/// </summary>
public class Host {
	/// <summary>
	/// These are the canvas children that Show reports when active, in this order. Each name must
	/// match a panel that Build places directly under the canvas, since Show looks each one up with
	/// First. MessagePanel and ItemDescriptionPanel are printed separately.
	/// </summary>
	static readonly string[] panels = {"DeleteAllPanel","TimerPanel","ColorPickerPanel","AudioSelectPanel","ComairInputSelectPanel","ComairOutputSelectPanel","IcnInputPanel","FirmwareUpdatePanel","BehaviourPanel","BehaviourOverwritePanel"};

	Transform canvas, palette;
	Text inventoryText;
	main m;
	/// <summary>
	/// This is the object that last got a pointer enter from the hover command, kept so the next
	/// hover sends it pointer exit first.
	/// </summary>
	GameObject hovered;

	public static void Main() {
		Host host = new Host();
		Console.Write(host.Start());
		string line;
		// Reading stops at end of input, on an application quit request, or when Command returns
		// null for quit.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string screen = host.Command(line);
			if (screen == null) break;
			Console.Write(screen);
		}
	}

	// Loads the scene, runs its first frame and gives the screen.
	public string Start() {
		// Build is handed to the scene loader, and one frame then runs so the first screen shows
		// the scene after it has started.
		SceneManager.Load(Build);
		SceneManager.RunFrame();
		return Show();
	}

	// ---------------- scene and prefabs ----------------

	static GameObject Obj(string name, Transform parent, bool active = true) {
		GameObject g = new GameObject(name);
		// SetParent with false keeps local coordinates, so the localPosition values set later in
		// Build are relative to the parent.
		if (parent != null) g.transform.SetParent(parent, false);
		// Panels and palette slots are created inactive and stay hidden until the scripts activate
		// them.
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, Transform parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text) {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	// A button calling what the code made for it; described buttons carry their key as name.
	static Button Btn(string name, Transform parent, UnityAction click) {
		GameObject g = Obj(name, parent);
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		b.onClick.AddListener(click);
		// Only names listed in the description table get a PointerHandler, so hovering any other
		// button shows no description.
		if (ItemDescription.itemDescription.ContainsKey(name)) g.AddComponent<PointerHandler>();
		return b;
	}

	static void SetField(object target, string field, object value) {
		// Writes a non-public instance field by reflection. A misspelt field name makes GetField
		// return null, and the call then fails.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// A step is a PalletteSlotSingle holding one slot, so STEP.0 exists for every step built this
	/// way.
	/// </summary>
	static GameObject Step(Transform parent) {
		GameObject step = Obj("PalletteSlotSingle", parent);
		Slot(step.transform);
		return step;
	}

	static GameObject Slot(Transform parent) {
		GameObject slot = Obj("PalletteSlot", parent);
		slot.AddComponent<Slot>();
		slot.AddComponent<Image>();
		return slot;
	}

	// A command icon: Image, Button, drag and description; child 0 its face, then a Text.
	static GameObject Icon(string name, bool palette) {
		GameObject g = Obj(name, null);
		g.AddComponent<Image>();
		g.AddComponent<Button>();
		// Only palette icons can be dragged or described. The start icon is built without these
		// components, and DragHandler strips them from copies dropped into the program.
		if (palette) {
			g.AddComponent<DragHandler>();
			g.AddComponent<PointerHandler>();
		}
		Add<Image>("Face", g.transform).sprite = Resources.Load<Sprite>("Micronoids/" + name);
		Label("Text", g.transform, "");
		return g;
	}

	// A list item: Image and Button; child 1 a Text.
	static GameObject ListItem(string name) {
		GameObject g = Obj(name, null);
		g.AddComponent<Image>().sprite = Resources.Load<Sprite>("Micronoids/btn_generic9slice_up");
		g.AddComponent<Button>();
		Add<Image>("Icon", g.transform);
		Label("Text", g.transform, "");
		return g;
	}

	/// <summary>
	/// Registers every prefab before any scene object exists, since Build's Step calls and the
	/// scripts load them by Resources path. AddPrefab marks them as assets, taking them out of the
	/// scene.
	/// </summary>
	static void Prefabs() {
		Resources.AddPrefab("Prefab/PalletteSlotSingle", Step(null));
		Resources.AddPrefab("Prefab/PalletteSlot", Slot(null));
		// an icon for every palette command (the conflict table's rows, and the link), the start and a sound
		foreach (string c in ConflictItem.conflictItem.Select(row => row[0]).Concat(new[] {"icn_function_link", "icn_start", "icn_sound"})) {
			// Icons are named after their command, and drag commands, Show and DragHandler's
			// copies rely on that name.
			Resources.AddPrefab("Prefab/RobotDino/" + c, Icon(c, true));
		}
		Resources.AddPrefab("Prefab/RobotDino/icn_sound_select", ListItem("icn_sound_select"));
		Resources.AddPrefab("Prefab/RobotDino/icn_comair_select", ListItem("icn_comair_select"));
		Resources.AddPrefab("Prefab/BehaviourFile", ListItem("BehaviourFile"));
		Resources.AddPrefab("Prefab/TraceLine", Obj("TraceLine", null).AddComponent<LineRenderer>().gameObject);
	}

	static Transform Panel(string name, Transform parent) {
		return Obj(name, parent, false).transform;
	}

	/// <summary>
	/// Builds the scene and wires every button to main, GameSaveLoad or Inventory. The references
	/// assigned to m and save here are the ones those scripts use, so all of them are set before
	/// the first frame runs.
	/// </summary>
	void Build() {
		Prefabs();

		// Scripts reach main through Camera.main.GetComponent<main>(), so main sits on this camera
		// object with GameSaveLoad and the AudioSource that Show reads.
		GameObject cam = Obj("Main Camera", null);
		cam.AddComponent<Camera>();
		m = cam.AddComponent<main>();
		GameSaveLoad save = cam.AddComponent<GameSaveLoad>();
		cam.AddComponent<AudioSource>();

		Transform world = Obj("World", null).transform;
		m.AngleCurrent = Obj("AngleCurrent", world).transform;
		m.Angle2D = Obj("Angle2D", world).transform;
		m.Angle2D.localPosition = new Vector3(0, 10, 0);
		m.Angle3D = Obj("Angle3D", world).transform;
		m.Angle3D.localPosition = new Vector3(0, 5, -5);
		m.defaultCamera = Obj("DefaultCamera", world).transform;
		m.defaultCamera.localPosition = new Vector3(0, 1, -10);
		m.micronoidRed = Add<Animation>("RobotRed", m.AngleCurrent).gameObject;
		m.micronoidGreen = Add<Animation>("RobotGreen", m.AngleCurrent).gameObject;
		m.micronoidBlue = Add<Animation>("RobotBlue", m.AngleCurrent).gameObject;
		// Only the red robot starts active, and it is m.dino, whose position and animation Show
		// prints.
		m.micronoidGreen.SetActive(false);
		m.micronoidBlue.SetActive(false);
		m.dino = m.micronoidRed;
		m.traceDot = Obj("TraceDot", m.AngleCurrent);

		canvas = Obj("Canvas", null).transform;
		m.canvas = canvas.gameObject.AddComponent<Canvas>();
		m.factoryPanel = Obj("FactoryPanel", canvas, false);
		m.micronoidRedButton = Btn("ButtonRedRobot", canvas, delegate { m.ChangeModelRed(false); }).GetComponent<Image>();
		m.micronoidGreenButton = Btn("ButtonGreenRobot", canvas, delegate { m.ChangeModelGreen(false); }).GetComponent<Image>();
		m.micronoidBlueButton = Btn("ButtonBlueRobot", canvas, delegate { m.ChangeModelBlue(false); }).GetComponent<Image>();

		// palettes: three tabs ordered file, sound, command; the last is on top
		Transform left = Obj("PanelLeft", canvas).transform;
		m.panelLeftRT = (RectTransform)left;
		palette = Obj("Palette", left).transform;
		m.palletteFileTap = Obj("PalletteFile", palette);
		m.palletteSoundTap = Obj("PalletteSound", palette);
		m.palletteCommandTap = Obj("PalletteCommand", palette);
		// The slot counts are 8 file, 8 sound and 15 command. All slots start hidden, and Show
		// lists only the active ones.
		m.palletteFileSlot = Enumerable.Range(0, 8).Select(i => Obj("FileSlot" + i, m.palletteFileTap.transform, false)).ToArray();
		m.palletteSoundSlot = Enumerable.Range(0, 8).Select(i => Obj("SoundSlot" + i, m.palletteSoundTap.transform, false)).ToArray();
		m.palletteCommandSlot = Enumerable.Range(0, 15).Select(i => Obj("CommandSlot" + i, m.palletteCommandTap.transform, false)).ToArray();
		m.ButtonPalletteCommand = Btn("ButtonPalletteCommand", left, m.SetPalletteCommandTop).gameObject;
		m.ButtonPalletteSound = Btn("ButtonPalletteSound", left, m.SetPalletteSoundTop).gameObject;
		m.ButtonPalletteFile = Btn("ButtonPalletteFile", left, m.SetPalletteFileTop).gameObject;
		Btn("PagePrevious", left, m.PallettePreviousPage);
		Btn("PageNext", left, m.PalletteNextPage);

		// the program: a start step holding icn_start, and one empty step
		Transform drops = Obj("PalletteDrops", canvas).transform;
		// main and GameSaveLoad share this same transform, so both see one program.
		m.palletteDrops = save.palletteDrops = drops;
		Inventory inventory = drops.gameObject.AddComponent<Inventory>();
		// GetChild(0) is the step's single slot. Its image is turned off so only the start icon
		// shows there.
		Transform startSlot = Step(drops).transform.GetChild(0);
		startSlot.GetComponent<Image>().enabled = false;
		GameObject start = Icon("icn_start", false);
		start.transform.SetParent(startSlot, false);
		// Clicking the start icon asks whether to delete the whole program.
		start.GetComponent<Button>().onClick.AddListener(delegate { m.ShowDeleteAllPanel(true); });
		Step(drops);
		// While this mask is active, the drag command skips the drop, and the dragged copy is
		// discarded.
		m.palletteDropMask = Obj("PalletteDropMask", canvas, false);
		Scrollbar scrollbar = Add<Scrollbar>("Scrollbar", canvas);
		scrollbar.onValueChanged.AddListener(delegate { inventory.ScrollBarValueChanged(); });
		m.scrollbar = scrollbar;
		// Inventory's fields are private, so its step container, text and scrollbar are set
		// through SetField.
		SetField(inventory, "palletteDrops", drops);
		inventoryText = Label("InventoryText", canvas, "");
		SetField(inventory, "inventoryText", inventoryText);
		SetField(inventory, "scrollbar", scrollbar);
		m.commandText = Label("CommandText", canvas, "");

		Button play = Btn("Button3DPlay", canvas, m.DecodeCommand);
		m.button3DPlay = play;
		m.button3DPlayRT = (RectTransform)play.transform;
		m.image3DPlay = Add<Image>("ImagePlay", play.transform);
		m.button3DClose = Btn("Button3DClose", canvas, m.CloseAnimation);
		m.button3DCloseRT = (RectTransform)m.button3DClose.transform;
		Btn("Button3DTick", canvas, save.EnableBehaviourPanel);
		m.buttonCamera = Btn("ButtonCamera", canvas, m.ToggleButtonCameraImage);
		Btn("ButtonFirmware", canvas, delegate { m.ShowFirmwareUpdatePanel(true); });
		Dropdown language = Add<Dropdown>("LanguageDropdown", canvas);
		language.onValueChanged.AddListener(delegate { m.changeLanguageID(language); });
		m.languageDropDown = language;

		// p is reused for each panel. The listeners capture m or save, not p, so reassigning p
		// does not change them.
		Transform p = Panel("DeleteAllPanel", canvas);
		m.deleteAllPanel = p.gameObject;
		m.deleteAllPanelTitle = Label("Title", p, "ARE YOU SURE YOU WANT TO DELETE THE WHOLE PROGRAM?");
		// Label hangs the text under its button. Contents prints it because "YES" differs from the
		// button's name "DeleteYes".
		m.deleteAllPanelYes = Label("Text", Btn("DeleteYes", p, m.SetClearPalletteDrop).transform, "YES");
		m.deleteAllPanelNo = Label("Text", Btn("DeleteNo", p, delegate { m.ShowDeleteAllPanel(false); }).transform, "NO");

		p = Panel("TimerPanel", canvas);
		m.timerPanel = p.gameObject;
		// The type command reaches these fields by their names, TimerMin and TimerSec.
		m.timerMin = Add<InputField>("TimerMin", p);
		m.timerSec = Add<InputField>("TimerSec", p);
		Btn("TimerOK", p, delegate { m.ShowTimerPanel(false); });

		p = Panel("ColorPickerPanel", canvas);
		m.colorPickerPanel = p.gameObject;
		// The pick command finds the picker by this exact name, and only while this panel is
		// shown.
		Add<ColorPicker>("ColorPicker", p);
		Btn("ColorOK", p, delegate { m.ShowColorPickerPanel(false); });

		p = Panel("AudioSelectPanel", canvas);
		m.audioSelectPanel = p.gameObject;
		m.audioRecordTitle = Label("Title", p, "PLAY OR CREATE A SOUND FILE");
		m.audioSelectSlot = Obj("SoundList", p);
		Btn("SoundOK", p, delegate { m.ShowAudioSelectPanel(false); });

		p = Panel("ComairInputSelectPanel", canvas);
		m.comairInputSelectPanel = p.gameObject;
		m.comairInputSelectSlot = Obj("ReceiveList", p);
		Btn("ReceiveOK", p, delegate { m.ShowComairInputSelectPanel(false); });

		p = Panel("ComairOutputSelectPanel", canvas);
		m.comairOutputSelectPanel = p.gameObject;
		m.comairOutputSelectSlot = Obj("SendList", p);
		Btn("SendOK", p, delegate { m.ShowComairOutputSelectPanel(false); });

		p = Panel("IcnInputPanel", canvas);
		m.icnInputPanel = p.gameObject;
		m.icnInputLabel = Label("Question", p, "");
		Btn("InputYes", p, delegate { m.SetIcnInputValue(true); });
		Btn("InputNo", p, delegate { m.SetIcnInputValue(false); });

		p = Panel("FirmwareUpdatePanel", canvas);
		m.firmwareUpdatePanel = p.gameObject;
		Btn("RobotUpdaterSoftware", p, m.StartRobotUpdater);
		Btn("FirmwareClose", p, delegate { m.ShowFirmwareUpdatePanel(false); });

		p = Panel("BehaviourPanel", canvas);
		// The behaviour panels belong to GameSaveLoad, not to main, and their buttons call save.
		save.behaviourPanel = p.gameObject;
		m.behaviourPanelTitle = Label("Title", p, "NAME YOUR BEHAVIOUR");
		save.inputField = Add<InputField>("FileName", p);
		// Validation runs on every change, including text set by the type command.
		save.inputField.onValueChanged.AddListener(delegate { save.FileNameValidation(); });
		Btn("SaveTick", p, delegate { save.ButtonTick(false); });
		Btn("SaveClose", p, save.ButtonClose);

		p = Panel("BehaviourOverwritePanel", canvas);
		save.behaviourOverwritePanel = p.gameObject;
		save.overwriteLabel = Label("Question", p, "");
		Btn("OverwriteYes", p, delegate { save.ButtonTick(true); });
		Btn("OverwriteNo", p, save.CloseBehaviourOverwritePanel);

		p = Panel("MessagePanel", canvas);
		// One message panel and label are shared by main and GameSaveLoad.
		m.messagePanel = save.messagePanel = p.gameObject;
		m.messageLabel = save.messageLabel = Label("MessageLabel", p, "");
		Btn("MessageClose", p, save.MessagePanelButtonClose);

		// PointerHandler opens and closes this panel on pointer enter and exit.
		p = Panel("ItemDescriptionPanel", canvas);
		m.itemDescriptionPanel = p.gameObject;
		m.itemDescription = Label("ItemDescription", p, "");
	}

	// ---------------- typed commands ----------------

	// Runs one typed command, then a frame, and gives the screen; null on quit.
	public string Command(string line) {
		// Words are split on any run of spaces. The command is w[0], and arg rejoins the remaining
		// words with single spaces.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns an empty screen and runs no frame.
		if (w.Length == 0) return "";
		string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
		int frames = 1;
		// Exceptions from parsing or from the scripts are logged, and the frames still run. For
		// example, "wait abc" logs a format error and runs one frame.
		try {
			switch (w[0]) {
			case "quit":
				return null;
			case "show":
				break;
			case "click": {
				// click skips buttons inside the program, which are reached with press instead. A
				// missing button returns a message without running a frame.
				Button b = Find<Button>(arg, true);
				if (b == null) return "no button " + arg + "\n";
				b.onClick.Invoke();
				break;
			}
			case "press": {
				Transform slot = ProgramSlot(arg);
				if (slot == null || slot.childCount == 0) return "no command at " + arg + "\n";
				Transform icon = slot.GetChild(0);
				// For the start icon at 0.0, the face has only an Image, so the icon's own button
				// runs and opens the delete panel.
				Button face = icon.childCount > 0 ? icon.GetChild(0).GetComponent<Button>() : null;
				(face ?? icon.GetComponent<Button>()).onClick.Invoke();
				break;
			}
			case "drag": {
				// Two forms are accepted: "drag STEP.SLOT ICON" and "drag STEP.SLOT above|below
				// ICON". For example, "drag 1.0 below icn_output_stop" drops one unit under slot
				// 1.0's y.
				string where = w.Length > 3 ? w[2] : "";
				DragHandler icon = Find<DragHandler>(w.Length > 2 ? w[w.Length - 1] : "", false);
				Transform slot = ProgramSlot(w.Length > 1 ? w[1] : "");
				if (icon == null || slot == null) return "no palette icon or program slot in: " + line + "\n";
				// Only y is set, relative to the slot's position, and x stays 0.
				PointerEventData data = new PointerEventData { position = new Vector2(0, slot.position.y + (where == "above" ? 1 : where == "below" ? -1 : 0)) };
				// The order begin, drag, drop, end follows the event system. OnEndDrag keeps the
				// copy only if the drop has already put it under a Slot.
				ExecuteEvents.Execute<IBeginDragHandler>(icon.gameObject, data, (h, d) => h.OnBeginDrag(data));
				ExecuteEvents.Execute<IDragHandler>(icon.gameObject, data, (h, d) => h.OnDrag(data));
				// ExecuteHierarchy sends the drop to the first drop handler found from the slot
				// upward.
				if (!m.palletteDropMask.activeSelf) ExecuteEvents.ExecuteHierarchy<IDropHandler>(slot.gameObject, data, (h, d) => h.OnDrop(data));
				ExecuteEvents.Execute<IEndDragHandler>(icon.gameObject, data, (h, d) => h.OnEndDrag(data));
				break;
			}
			case "type": {
				InputField field = Find<InputField>(w.Length > 1 ? w[1] : "", false);
				if (field == null) return "no field " + line + "\n";
				// Splitting the trimmed line in at most three parts keeps the text's own spaces.
				// For example, "type FileName my walk" sets "my walk".
				string[] typed = line.Trim().Split(' ', 3);
				string text = typed.Length > 2 ? typed[2] : "";
				field.caretPosition = text.Length;
				field.text = text;
				break;
			}
			case "choose": {
				// "choose NAME INDEX" sets the dropdown's value. A bad index throws, is logged,
				// and one frame still runs.
				Dropdown dropdown = w.Length > 2 ? Find<Dropdown>(w[1], false) : null;
				if (dropdown == null) return "no dropdown " + arg + "\n";
				dropdown.value = int.Parse(w[2]);
				break;
			}
			case "pick": {
				ColorPicker picker = Find<ColorPicker>("ColorPicker", false);
				if (picker == null || w.Length < 4) return "no colour panel open\n";
				// With the colour stub, "pick 255 128 0" stores channels 20, 10 and 0, since each
				// is scaled by 20/255 and truncated.
				picker.Pick(new Color32(byte.Parse(w[1]), byte.Parse(w[2]), byte.Parse(w[3]), 255));
				break;
			}
			case "hover": {
				// A bare "hover" only sends exit to the previous object. A named target may be
				// anywhere visible on the canvas, including the program.
				GameObject target = arg.Length > 0 ? Find<Transform>(arg, false)?.gameObject : null;
				if (arg.Length > 0 && target == null) return "nothing named " + arg + "\n";
				// Exit goes to the previous object before enter goes to the new one. Both are sent
				// with null event data.
				if (hovered) ExecuteEvents.Execute<IPointerExitHandler>(hovered, null, (h, d) => h.OnPointerExit(null));
				hovered = target;
				if (target) ExecuteEvents.Execute<IPointerEnterHandler>(target, null, (h, d) => h.OnPointerEnter(null));
				break;
			}
			case "wait":
				// Seconds become whole frames, with at least one. If Time.deltaTime were 0.1,
				// "wait 0.5" would run 5 frames, and "wait 0" would still run 1.
				frames = Math.Max(1, (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime));
				break;
			case "connect":
				// "connect red" parses as RobotType.RED. An unknown colour throws in Enum.Parse
				// and is logged.
				DinoHardwareCommand.Plug((FileIO.RobotType)Enum.Parse(typeof(FileIO.RobotType), arg.ToUpperInvariant()));
				break;
			case "disconnect":
				DinoHardwareCommand.Unplug();
				break;
			default:
				return "unknown command " + w[0] + "\n";
			}
		} catch (Exception e) {
			Debug.LogException(e);
		}
		// Every accepted command, show included, advances at least one frame before the screen is
		// built.
		for (int i = 0; i < frames; i++) SceneManager.RunFrame();
		return Show();
	}

	// The program slot STEP.SLOT, counted from 0.
	Transform ProgramSlot(string at) {
		string[] n = at.Split('.');
		int step, slot;
		if (n.Length != 2 || !int.TryParse(n[0], out step) || !int.TryParse(n[1], out slot)) return null;
		if (step >= m.palletteDrops.childCount || slot >= m.palletteDrops.GetChild(step).childCount) return null;
		return m.palletteDrops.GetChild(step).GetChild(slot);
	}

	// What the user sees: active, and on a palette tab only when that tab is on top.
	bool Visible(Transform t) {
		if (!t.gameObject.activeInHierarchy) return false;
		for (; t.parent != null; t = t.parent) {
			// Under the palette, only the last child is on top. Any object inside another tab
			// counts as hidden even when it is active.
			if (t.parent == palette && t.GetSiblingIndex() != palette.childCount - 1) return false;
		}
		return true;
	}

	// A seen component by its object's name; the program is reached by press and drag only.
	T Find<T>(string name, bool outsideProgram) where T : Component {
		// This is a depth-first search of the canvas in child order, so the robots and world
		// objects are never found. Names such as Title or Question repeat across panels, so
		// visibility decides which one is returned.
		return Walk(canvas).Where(t => t.name == name && Visible(t) && !(outsideProgram && IsIn(t, m.palletteDrops))).Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	static bool IsIn(Transform t, Transform ancestor) {
		// The ancestor test starts at t itself, so the container also counts as inside.
		for (; t != null; t = t.parent) {
			if (t == ancestor) return true;
		}
		return false;
	}

	/// <summary>
	/// Walk yields in pre-order, parent before children, lazily through nested iterators.
	/// </summary>
	static IEnumerable<Transform> Walk(Transform t) {
		yield return t;
		foreach (Transform child in t) {
			foreach (Transform d in Walk(child)) yield return d;
		}
	}

	// ---------------- the screen ----------------

	public string Show() {
		StringBuilder s = new StringBuilder("----\n");
		foreach (string label in GUI.labels) s.Append("label: ").Append(label).Append('\n');
		// The top tab is the palette's last child, the same rule Visible uses.
		Transform top = palette.GetChild(palette.childCount - 1);
		s.Append("palette ").Append(top.name).Append(':');
		foreach (Transform slot in top) {
			if (slot.gameObject.activeSelf) s.Append(' ').Append(string.Join(" ", slot.Cast<Transform>().Select(i => i.name)));
		}
		s.Append('\n');
		s.Append("top: ").Append(inventoryText.text).Append('\n');
		int n = 0;
		foreach (Transform step in m.palletteDrops) {
			// An icon is marked "(crossed)" when the cross slot's parent is that icon, which is
			// the case when its face was clicked once.
			IEnumerable<string> items = step.Cast<Transform>().Select(slot => slot.childCount == 0 ? "(empty)" : slot.GetChild(0).name + (m.GetCrossSlot() && m.GetCrossSlot().parent == slot.GetChild(0) ? " (crossed)" : ""));
			s.Append("step ").Append(n++).Append(": ").Append(string.Join(" | ", items)).Append('\n');
		}
		foreach (string name in panels) {
			// First requires every name in panels to exist directly under the canvas.
			Transform p = canvas.Cast<Transform>().First(t => t.name == name);
			if (p.gameObject.activeSelf) s.Append("panel ").Append(name).Append(':').Append(Contents(p)).Append('\n');
		}
		if (m.messagePanel.activeSelf) s.Append("message: ").Append(m.messageLabel.text).Append('\n');
		Vector3 pos = m.dino.transform.localPosition;
		s.Append("robot: ").Append(m.dino.name).Append(" at (").Append(F(pos.x)).Append(", ").Append(F(pos.y)).Append(", ").Append(F(pos.z)).Append(") heading ").Append(F(m.dino.transform.localEulerAngles.y));
		s.Append(" animation ").Append(m.dino.GetComponent<Animation>().lastPlayed).Append('\n');
		s.Append("run: ").Append(m.simulationStarted ? (m.simulationPause ? "paused" : "playing") : "stopped").Append('\n');
		// Resources caches by path and type, so this reads the same Material instance the scripts
		// colour.
		Color32 eyes = Resources.Load<Material>("Micronoids/Eye_white_matrial").GetColor("_Color");
		s.Append("eyes: ").Append(eyes.r).Append(',').Append(eyes.g).Append(',').Append(eyes.b).Append('\n');
		AudioSource audio = m.GetComponent<AudioSource>();
		// The stub's isPlaying is true until the clip's length has passed since PlayOneShot.
		s.Append("sound: ").Append(audio.clip ? audio.clip.name + (audio.isPlaying ? " (playing)" : "") : "none").Append('\n');
		s.Append("camera: ").Append(m.cameraMode3D ? "3D" : "2D").Append('\n');
		if (m.itemDescriptionPanel.activeSelf) s.Append("description: ").Append(m.itemDescription.text).Append('\n');
		return s.ToString();
	}

	static string F(float v) {
		// Values are rounded to two places, in invariant culture. For example, 3.14159 prints
		// "3.14" and 2.5 prints "2.5".
		return Math.Round(v, 2).ToString(CultureInfo.InvariantCulture);
	}

	// A panel's fields, buttons (a selected list item marked *) and texts.
	static string Contents(Transform panel) {
		StringBuilder s = new StringBuilder();
		// Only active descendants are walked, and the panel itself is skipped. An input field
		// prints as name=[text]. A button prints as [name], with a "*" when its Image sprite's
		// name ends in _dn. A text is skipped when it merely repeats its button's name.
		foreach (Transform t in Walk(panel).Skip(1).Where(t => t.gameObject.activeInHierarchy)) {
			InputField field = t.GetComponent<InputField>();
			Image image = t.GetComponent<Image>();
			Text text = t.GetComponent<Text>();
			if (field) s.Append(' ').Append(t.name).Append("=[").Append(field.text).Append(']');
			else if (t.GetComponent<Button>()) s.Append(" [").Append(t.name).Append(image.sprite && image.sprite.name.EndsWith("_dn") ? "*]" : "]");
			else if (text && text.text.Length > 0 && !(t.parent.GetComponent<Button>() && t.parent.name == text.text)) s.Append(' ').Append(text.text);
		}
		return s.ToString();
	}
}
