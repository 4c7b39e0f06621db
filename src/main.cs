/*
 * Lets a user build a program by dropping icons from paged palettes into rows under palletteDrops,
 * then replays it on an animated 3D model. DecodeCommand encodes the rows as "-"-separated groups
 * of "#"-joined item names; ExecuteCommand sorts each group into input questions, effects and
 * movements, and MoveCommandDino moves or turns the model while drawing a trace. Item parameters
 * ride in GameObject names as "command_value", written when a Show*Panel closes and read back by
 * getItemValue, removeItemValue or FileIO.CommandToInt. simulationStarted, simulationPause and
 * forceAnimationClose link the button handlers to the running coroutine, and OnGUI shows the
 * hardware connection state.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// The instance that CheckConflict, withEmptySlot and ShowTimerPanel reach through
/// Camera.main.GetComponent&lt;main&gt;() is the one on the main camera, and the AudioSource on
/// this same object plays every sound.
/// </summary>
public class main : MonoBehaviour {

	/// <summary>
	/// While this panel is active, OnGUI draws its status label with a large custom style and fixed
	/// texts instead of the localized ones.
	/// </summary>
	public GameObject factoryPanel; // disable on release version
	/// <summary>
	/// The three robot models; ChangeModelRed/Green/Blue activate one of them and point dino and
	/// dinoAnimation at it.
	/// </summary>
	public GameObject micronoidRed;
	public GameObject micronoidGreen;
	public GameObject micronoidBlue;
	/// <summary>
	/// ChangeModel* sets these sprites to _up for the chosen model and _dn for the other two.
	/// </summary>
	public Image micronoidRedButton;	// disable on release version (default false)
	public Image micronoidGreenButton;	// disable on release version (default false)
	public Image micronoidBlueButton;	// disable on release version (default true)

	/// <summary>
	/// The model the simulation drives; it is reassigned by ChangeModel*, so dinoAnimation must
	/// always be refreshed together with it.
	/// </summary>
	public GameObject dino;
	protected Animation dinoAnimation;
	
	/// <summary>
	/// Each array must hold at least as many slots as the longest page, because the Init*Step
	/// methods index slots by position within the page.
	/// </summary>
	public GameObject[] palletteCommandSlot;
	public GameObject[] palletteSoundSlot;
	public GameObject[] palletteFileSlot;
	/// <summary>
	/// Current page of robotDinoCommand, robotDinoSound and robotDinoFile; only
	/// PallettePreviousPage and PalletteNextPage change them.
	/// </summary>
	int robotDinoCommandIndex;
	int robotDinoSoundIndex;
	int robotDinoFileIndex;

	public GameObject palletteCommandTap;
	public GameObject palletteSoundTap;
	public GameObject palletteFileTap;
	public GameObject ButtonPalletteCommand;
	public GameObject ButtonPalletteSound;
	public GameObject ButtonPalletteFile;
	/// <summary>
	/// Recorded in Start from the scene's original tab order; whichever tab is moved to
	/// palletteFirstSiblingIndex is the one the paging buttons act on.
	/// </summary>
	public int palletteFirstSiblingIndex;
	public int palletteSecondSiblingIndex;
	public int palletteThirdSiblingIndex;
	
	public GameObject message;
	public Transform palletteDrops;		// palette drop area
	public Text commandText;
	/// <summary>
	/// Result of splitting commandText on '-'; the first and last elements are empty because the
	/// encoded string starts and ends with '-', and ExecuteCommand skips empty elements.
	/// </summary>
	String[] decodeCommand;
	/// <summary>
	/// Turn kinds passed to calculateAnimationDirection, chosen from the turn command that
	/// FinalUpdateRootMotion commits.
	/// </summary>
	enum AnimationMotion {
		TURNL90 = 0,
		TURNL180 = 1,
		TURNR90 = 2,
		TURNR180 = 3
	}
	/// <summary>
	/// Local axis the model faces; a forward step adds one unit along it.
	/// </summary>
	enum ForwardDirection {
		XPOS = 0,
		XNEG = 1,
		YPOS = 2,
		YNEG = 3,
		ZPOS = 4,
		ZNEG = 5
	}
	/// <summary>
	/// Heading used by the next forward step; initVariable resets it to ZPOS to match the zero
	/// rotation moveGameScreenToNormal gives the model.
	/// </summary>
	ForwardDirection animation_direction = ForwardDirection.ZPOS;
	/// <summary>
	/// Last output command started; a turn stored here is written to the transform only when the
	/// next output command begins.
	/// </summary>
	public string last_animation_command = string.Empty;
	public Button buttonCamera;
	/// <summary>
	/// Selects whether AngleCurrent copies Angle3D or Angle2D; initVariable does not touch it, so
	/// the choice survives between runs.
	/// </summary>
	public bool cameraMode3D = true;
	// for y axis = 0
	public Transform Angle2D;
	// for y axis = 20
	public Transform Angle3D;
	/// <summary>
	/// Parent of the trace lines and the transform moved when a run starts; SetCameraMode2D/3D
	/// overwrite its local position, rotation and scale.
	/// </summary>
	public Transform AngleCurrent;
	public Transform defaultCamera;
	/// <summary>
	/// simulationStarted stays true from the first PLAY until ExecuteCommand finishes; together
	/// with simulationPause it gives the three states DecodeCommand switches between.
	/// </summary>
	public bool simulationStarted=false;
	public bool simulationPause=false;
	/// <summary>
	/// Set through SetCrossSlot; while it is non-null DecodeCommand will not start a run, and
	/// UnsetCrossSlot restores its sprite and clears it.
	/// </summary>
	Transform crossSlot;

	// Move Game Screen to Center. Left is Pallette Command. Right is Pallette Drop.
	public Canvas canvas;
	/// <summary>
	/// The *AP fields hold anchored positions saved by initVariable so moveGameScreenToNormal can
	/// undo the fixed x values set by moveGameSreenToCenter.
	/// </summary>
	public RectTransform panelLeftRT;
	Vector2 panelLeftAP;
	public RectTransform button3DPlayRT;
	Vector2 button3DPlayAP;
	public Button button3DPlay;
	public Image image3DPlay;
	public Button button3DClose;
	public RectTransform button3DCloseRT;
	Vector2 button3DCloseAP;
	/// <summary>
	/// Set by CloseAnimation; the loops in ExecuteCommand, the timer wait and MoveObject check it
	/// and break, so a run ends at the next check rather than at once.
	/// </summary>
	bool forceAnimationClose=false;

	public GameObject palletteDropMask;
	/// <summary>
	/// Filled items in play order, built by DecodeCommand; positions in it match the running index
	/// counter in ExecuteCommand, which drives the row highlighting.
	/// </summary>
	ArrayList palletteDropList;

	/// <summary>
	/// Seconds waited for each turn or stop animation; also subtracted from a sound's length to
	/// work out the extra wait after each movement.
	/// </summary>
	float modelMovementTime=3.608f;		// Control animation same when too slow.
	/// <summary>
	/// One TraceLine object per forward step; drawTrace always updates the last one.
	/// </summary>
	ArrayList traceLineList;
	public GameObject traceDot;
	public Scrollbar scrollbar;
	/// <summary>
	/// Rows counted by DecodeCommand versus rows executed so far; adjustScrollbar uses their ratio.
	/// </summary>
	int totalNonSensorCommand = 0;
	int currentNonSensorCommand = 0;
	GameObject currentEmptyDrop;
	bool lastDropIsSensor = false;		// to check empty drop
	/// <summary>
	/// Command palette pages; there is a single page of 15 icon names, each also the prefab name
	/// loaded from Prefab/RobotDino.
	/// </summary>
	string [][] robotDinoCommand = {new string[] {"icn_output_moveforward","icn_output_turn90r","icn_output_turn90l","icn_output_stop","icn_output_turn180r","icn_output_turn180l","icn_output_sound","icn_output_comair","icn_output_eyes","icn_output_timer","icn_input_comair","icn_input_btn","icn_input_sound","icn_input_servo","icn_function_link"}};
	/// <summary>
	/// Pages of behaviour file names from FileIO.getBehaviourFile; null when it returns none, which
	/// the file-tab code checks for.
	/// </summary>
	string[][] robotDinoFile;

	public string lastLoadFilename = string.Empty;
	public GameObject deleteAllPanel;
	public GameObject timerPanel;
	/// <summary>
	/// The g*Item fields are the items a parameter panel will rename when it closes; the
	/// Set*Transform methods must set them before the panel opens.
	/// </summary>
	Transform gTimerItem;
	public InputField timerMin;
	public InputField timerSec;

	public GameObject colorPickerPanel;
	Transform gColorPickerItem;
	/// <summary>
	/// Packed eye colour written into the eyes item's name when the colour panel closes and decoded
	/// again in ExecuteCommand.
	/// </summary>
	public int colorPickerValue;

	public GameObject audioSelectPanel;
	Transform gAudioSelectItem;
	public GameObject audioSelectSlot;
	GameObject gAudioSelectListItem;
	/// <summary>
	/// Pages of recorded sound names, fetched again on every InitRobotDinoSoundStep.
	/// </summary>
	string[][] robotDinoSound;

	public GameObject comairInputSelectPanel;
	Transform gComairInputSelectItem;
	public GameObject comairInputSelectSlot;
	GameObject gComairInputSelectListItem;

	public GameObject comairOutputSelectPanel;
	Transform gComairOutputSelectItem;
	public GameObject comairOutputSelectSlot;
	GameObject gComairOutputSelectListItem;

	public GameObject icnInputPanel;
	public Text icnInputLabel;
	/// <summary>
	/// Yes/No answer from the input question panel, read by ExecuteCommand once the panel has
	/// closed.
	/// </summary>
	bool icnInputValue;

	public GameObject firmwareUpdatePanel;
	public GameObject itemBeingDragged;
	public Image conflictSlotImage;

	public GameObject messagePanel;
	public Text messageLabel;

	/// <summary>
	/// Model restored after each run; OnGUI keeps it in line with FileIO.robotType while the
	/// hardware is connected.
	/// </summary>
	public FileIO.RobotType defaultRobotID = FileIO.RobotType.RED;

	private Material robotEyesMaterial;

	public GameObject itemDescriptionPanel;
	public Text itemDescription;

	public int languageID = 0;
	public Dropdown languageDropDown;
	public Text deleteAllPanelTitle;
	public Text deleteAllPanelYes;
	public Text deleteAllPanelNo;
	public Text behaviourPanelTitle;
	public Text audioRecordTitle;

	private Color menuTabActiveColor = new Color32(0, 131, 250, 255);
	private Color menuTabDeactiveColor = new Color32(96, 203, 255, 100);

	void Awake() {
		OSHookBridge.DisableFullScreen();
	}

	// Calle by unity
	void Start () {
		// Windowed mode, current screen width minus 100 by 768 high; Update re-applies the same
		// size whenever the window turns full screen.
		Screen.SetResolution (Screen.currentResolution.width - 100, 768, false);
		FileIO.SetDeviceType (FileIO.DEVICE_TYPE.ROBOT);

		// The recording folder is made sure to exist before any sound palette is built below.
		if (!Directory.Exists (MicrophoneRecord._AudioFileLocation)) {
			Directory.CreateDirectory (MicrophoneRecord._AudioFileLocation);
		}
		// A missing language file is first written with 0 so LoadLanguageID always has a file; a
		// loaded value outside 0..Dutch falls back to 0.
		bool isFileExist = (new FileInfo (FileIO.LanguageIDPathLocation)).Exists;
		if (!isFileExist) {
			FileIO.SaveLanguageID (0);
		}
		languageID = FileIO.LoadLanguageID ();
		if (languageID < 0 || languageID > (int)Constants.languageType.Dutch) languageID = 0;
		languageDropDown.value = languageID;

		// Both lists must exist before initVariable, which walks them, and the eyes material must
		// be loaded because initVariable sets its colour.
		traceLineList = new ArrayList ();
		palletteDropList = new ArrayList ();

		dinoAnimation = dino.GetComponent<Animation>();
		robotEyesMaterial = Resources.Load("Micronoids/Eye_white_matrial", typeof(Material)) as Material;

		// initVariable saves the current anchored positions, so it must run before
		// moveGameScreenToNormal, which restores those saved values.
		initVariable ();

		moveGameScreenToNormal ();
		InitRobotDinoCommandStep ();
		InitRobotDinoSoundStep ();
		InitRobotDinoFileStep ();

		// Recorded after the palettes are built; the Set*Top methods move the three tabs between
		// exactly these sibling positions.
		palletteFirstSiblingIndex = palletteCommandTap.transform.GetSiblingIndex ();
		palletteSecondSiblingIndex = palletteSoundTap.transform.GetSiblingIndex ();
		palletteThirdSiblingIndex = palletteFileTap.transform.GetSiblingIndex ();
	}

	/// <summary>
	/// Checked every frame, so any switch to full screen is undone by restoring the same windowed
	/// size.
	/// </summary>
	void Update() {
		if (Screen.fullScreen == true) 
		{
			Screen.SetResolution (Screen.currentResolution.width - 100, 768, false);
		}
	}

	/// <summary>
	/// Resets all run state. It is called from Start and at the end of ExecuteCommand, each time
	/// while the layout is at its normal positions, because it re-saves panelLeftRT, button3DPlayRT
	/// and button3DCloseRT anchored positions as the ones moveGameScreenToNormal restores.
	/// </summary>
	void initVariable() {
		// Move Game Screen to Center. Left is Pallette Command. Right is Pallette Drop.
		panelLeftAP = panelLeftRT.anchoredPosition;
		button3DPlayAP = button3DPlayRT.anchoredPosition;
		button3DCloseAP = button3DCloseRT.anchoredPosition;

		animation_direction = ForwardDirection.ZPOS;
		last_animation_command = string.Empty;
		totalNonSensorCommand = 0;
		currentNonSensorCommand = 0;
		simulationPause = false;
		lastDropIsSensor = false;
		forceAnimationClose = false;

		lastLoadFilename = string.Empty;

		// Removes the previous run's path from the scene.
		for (int i=0; i<traceLineList.Count; i++) {
			Destroy((GameObject)traceLineList[i]);
			traceLineList[i] = null;
		}
		traceDot.SetActive (false);

		// Items go back to full opacity before the list is cleared, since palletteDropList is the
		// only reference used to reach them.
		SetPalletteDropListColor (-2); //Reset all
		palletteDropList.Clear ();

		gAudioSelectListItem = null;
		gComairInputSelectItem = null;
		gComairOutputSelectItem = null;
		itemBeingDragged = null;
		conflictSlotImage = null;

		// Eye effects change this shared material during a run, so it is set back to white here.
		robotEyesMaterial.SetColor ("_Color", new Color32(255, 255, 255, 255));
	}

	IEnumerator QuitApplication() {
		yield return new WaitForSeconds (5.0f);
		Application.Quit ();
	}

	/// <summary>
	/// Counts slots without an item across every row. One empty slot passes; two or more show the
	/// localized empty-command message and return true so DecodeCommand stops. Turning the panel
	/// off before on runs its enable handlers again even if it was already showing.
	/// </summary>
	public bool withEmptySlot() {
		int totalCount = 0;
		foreach (Transform singleDrop in palletteDrops) {
			foreach (Transform draggingStep in singleDrop) {
				GameObject gDraggingStep = draggingStep.GetComponent<Slot>().item;
				if (!gDraggingStep) {
					totalCount++;
				}
			}
		}
		if (totalCount > 1) {
			messagePanel.SetActive(false);
			messageLabel.text = ItemDescription.translation [Camera.main.GetComponent<main> ().languageID]["Thereisemptycommnadinrow"];
			messagePanel.SetActive (true);
			
			return true;
		}
		return false;	
	}

	// called when you click PLAY button
	public void DecodeCommand() {
		// The empty-slot check runs in every state, so pause and resume are refused too while two
		// or more slots are empty.
		if (withEmptySlot ()) {
			return;
		}

		// this function is called only simulationStarted == false and 3D window is not opened.
		if (simulationStarted == false && crossSlot == null) {
			palletteDropMask.SetActive (true);
			traceDot.SetActive(true);
			
			// Encodes rows as "-row-row-": rows [A] and [B, C] give "-A-B#C-". A '#' follows a
			// filled item while the filled count so far differs from the row's child count, so a
			// full three-slot row becomes "A#B#C".
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append ("-");
			foreach(Transform singleDrop in palletteDrops) {
				int totalChild = singleDrop.childCount;
				// Every row is counted, empty ones included, for the scrollbar ratio.
				totalNonSensorCommand++;
				int currentDropCount = 0;
				foreach(Transform draggingStep in singleDrop) {
					GameObject gDraggingStep = draggingStep.GetComponent<Slot>().item;
					if(gDraggingStep) {
						currentDropCount++;
						// Items are added in the same order the coroutine walks them, so entry n
						// of palletteDropList is the nth executed item.
						palletteDropList.Add(gDraggingStep);
						strBuilder.Append(gDraggingStep.name);
						if (totalChild > 1 && totalChild != currentDropCount) {
							strBuilder.Append("#");
						}
					}
				}
				strBuilder.Append ("-");
			}
			// The encoded string is shown in commandText and then read back from it for splitting.
			commandText.text = strBuilder.ToString();

			// simulationStarted is set before the coroutine starts, so a second press lands in the
			// pause branch.
			simulationStarted = true;
			button3DClose.gameObject.SetActive(true);

			decodeCommand = commandText.text.Split('-');
			StartCoroutine ("ExecuteCommand");
		} else 
			// this function is called when you clicked PLAY button during Demo
			if (simulationStarted == true && simulationPause == false) {
			// Pausing swaps in the play icon; the coroutine only checks simulationPause at the end
			// of a row, so the current row finishes first.
			button3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_small_on");		
			image3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/icn_play");		
			simulationPause = true;
		} else 
			// this function is called when you clicked PAUSE button during Demo
			if (simulationStarted == true && simulationPause == true) {
			// Resuming shows the pause icon again and releases the coroutine's wait loop at the
			// end of the row.
			button3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_small_on");		
			image3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/icn_pause");		
			simulationPause = false;
		}
	}

	// called when you click PLAY button AND click CLOSE button
	public void CloseAnimation() {
		// Only raises flags and hides UI; the coroutine notices forceAnimationClose at its next
		// check and then falls through to its normal cleanup. Clearing simulationPause lets a
		// paused run leave its wait loop and reach that cleanup.
		forceAnimationClose = true;
		simulationPause = false;
		itemDescriptionPanel.gameObject.SetActive (false);

		button3DClose.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pans the camera when the model leaves a box from 20% to 80% of screen height and from 20%
	/// plus the overlaid panel's share up to 80% of width; the panel is palletteDrops during a run
	/// and panelLeftRT otherwise. The camera's own screen depth is 0, so it moves within its plane
	/// and the model lands half a panel right of centre: screen 1000, panel 300, model at 400 →
	/// camera recentres on x=250 and the model moves to 650.
	/// </summary>
	void moveGameDinoToCenter() {
		// scale >= 1 
		// may cause trouble

		Vector3 pos_screen_micronoid = Camera.main.WorldToScreenPoint (dino.transform.position);
		Vector3 pos_screen_main = Camera.main.WorldToScreenPoint (Camera.main.transform.position);
		RectTransform rt;
		if (simulationStarted == true) {
			rt = palletteDrops.GetComponent<RectTransform>();
		} else {
			rt = panelLeftRT;
		}
		float widthRtScreenRatio = rt.rect.width * canvas.scaleFactor / Screen.width;
		if (pos_screen_micronoid.x / Screen.width < 0.2 + widthRtScreenRatio || 
		    pos_screen_micronoid.x / Screen.width > 0.8 ||
		    pos_screen_micronoid.y / Screen.height < 0.2 || 
		    pos_screen_micronoid.y / Screen.height >0.8) {
			Camera.main.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (pos_screen_micronoid.x - rt.rect.width * canvas.scaleFactor / 2, pos_screen_micronoid.y, pos_screen_main.z));	// ignore width of right menu
		}
	}
	
	/// <summary>
	/// Puts AngleCurrent at the centre of the area right of a palletteDrops-wide strip, keeping its
	/// screen depth: screen 1000, strip 300 → x = 700/2 + 300 = 650.
	/// </summary>
	void moveGameSreenToCenter() {
		// called when you click PLAY button
		//------ Game World
		Vector3 pos_screen = Camera.main.WorldToScreenPoint (AngleCurrent.transform.position);
		RectTransform rt = palletteDrops.GetComponent<RectTransform>();
		AngleCurrent.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 ((Screen.width - rt.rect.width * canvas.scaleFactor) /2 + rt.rect.width * canvas.scaleFactor, Screen.height/2, pos_screen.z));

		// shift left pallete menu to left about half size
		//------ UI
		Vector2 anchoredPosition = panelLeftRT.anchoredPosition;
		// The left panel and both run buttons move to fixed anchored x values 50, 60 and 60;
		// moveGameScreenToNormal restores the saved ones.
		anchoredPosition.x=50;
		panelLeftRT.anchoredPosition = anchoredPosition;
		
		// shift play and close menu bar 
		anchoredPosition = button3DPlayRT.anchoredPosition;
		anchoredPosition.x=60;
		button3DPlayRT.anchoredPosition = anchoredPosition;

		// shift play and close menu bar 
		anchoredPosition = button3DCloseRT.anchoredPosition;
		anchoredPosition.x=60;
		button3DCloseRT.anchoredPosition = anchoredPosition;

	}

	/// <summary>
	/// Restores the saved layout, zeroes every model's local position and rotation, returns the
	/// camera to defaultCamera and re-applies the chosen angle. The zero rotation matches the ZPOS
	/// heading that initVariable sets.
	/// </summary>
	void moveGameScreenToNormal() {
		button3DClose.gameObject.SetActive (false);

		panelLeftRT.anchoredPosition = panelLeftAP;
		button3DPlayRT.anchoredPosition = button3DPlayAP;
		button3DCloseRT.anchoredPosition = button3DCloseAP;

		dino.transform.localPosition = Vector3.zero;
		dino.transform.localEulerAngles = Vector3.zero;

		micronoidRed.transform.localPosition = Vector3.zero;
		micronoidRed.transform.localEulerAngles = Vector3.zero;
		micronoidGreen.transform.localPosition = Vector3.zero;
		micronoidGreen.transform.localEulerAngles = Vector3.zero;
		micronoidBlue.transform.localPosition = Vector3.zero;
		micronoidBlue.transform.localEulerAngles = Vector3.zero;

		Camera.main.transform.position = defaultCamera.position;
		dinoAnimation.Play ("Reset");

		if (cameraMode3D == true) {
			SetCameraMode3D ();
		} else {
			SetCameraMode2D();
		}
	}

	/// <summary>
	/// Highlights by alpha: -1 dims every item to 0.3, -2 restores every item to 1.0, and any other
	/// index brightens that item and dims the one before it. Index 0 only brightens, since no item
	/// precedes it.
	/// </summary>
	void SetPalletteDropListColor (int index) {
		// index = -1 : ClearAll
		// index = -2 : SetAll
		if (index == -1) {
			for (int i = 0; i < palletteDropList.Count; i++) {
				Image image = ((GameObject)palletteDropList [i]).GetComponent<Image> ();
				Color color = image.color;
				color.a = 0.3f;
				image.color = color;
			}
		} else if (index == -2) {
			for (int i = 0; i < palletteDropList.Count; i++) {
				Image image = ((GameObject)palletteDropList [i]).GetComponent<Image> ();
				Color color = image.color;
				color.a = 1.0f;
				image.color = color;
			}
		} else {
			Image image;
			Color color;
			if (index > 0) {
				image = ((GameObject)palletteDropList [index - 1]).GetComponent<Image> ();
				color = image.color;
				color.a = 0.3f;
				image.color = color;
			}

			image = ((GameObject)palletteDropList [index]).GetComponent<Image> ();
			color = image.color;
			color.a = 1.0f;
			image.color = color;
		}
	}

	/// <summary>
	/// Sets alpha for count items starting at startIndex, 1.0 when enabled and 0.3 otherwise;
	/// startIndex + count must stay within palletteDropList.
	/// </summary>
	void SetPalletteDropListColorMultiple (int startIndex, int count, bool enabled) {
		for (int i = 0; i < count; i++) {
			Image image = ((GameObject)palletteDropList [startIndex + i]).GetComponent<Image> ();
			Color color = image.color;
			if (enabled == true) {
				color.a = 1.0f;
			} else {
				color.a = 0.3f;
			}
			image.color = color;
		}
	}

	/// <summary>
	/// Keeps the running row in view: the first five rows pin the bar to 1, rows with fewer than
	/// five left pin it to 0, and between them it is 1 - current/total. With 20 rows, row 8 gives 1
	/// - 8/20 = 0.6 and row 16 gives 0 because only 4 remain.
	/// </summary>
	void adjustScrollbar (string command) {
			currentNonSensorCommand++;
			if (currentNonSensorCommand <= 5) {
				scrollbar.value = 1.0f;
			} else if (totalNonSensorCommand - currentNonSensorCommand < 5) {
				scrollbar.value = 0.0f;
			} else {
				scrollbar.value = 1.0f - ((float)currentNonSensorCommand / (float)totalNonSensorCommand);
			}
	}
	
	/// <summary>
	/// Coroutine that replays decodeCommand row by row: it lights the row, sorts its items into
	/// inputs, effects and movements, asks the input question and waits, then plays effects before
	/// movements when there were no inputs or the answer was yes. After the last row or a forced
	/// close it restores the play button, layout, run state and selected model.
	/// </summary>
	IEnumerator ExecuteCommand() {
		moveGameSreenToCenter ();
		yield return new WaitForSeconds(1.0f);

		button3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_small_on");		
		image3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/icn_pause");		
		
		// Every item starts dimmed; each row is lit only while it runs.
		SetPalletteDropListColor (-1);	// ClearAll
		
		// decode command while loop first time
		int index = 0;
		// index counts items across rows so startIndex is the first palletteDropList entry of the
		// current row; this holds only because DecodeCommand added items in the same order.
		for(int singleDrop_index=0; singleDrop_index < decodeCommand.Length; singleDrop_index++) {

			// force close animation
			if(forceAnimationClose) break;

			// Skips the empty strings produced by the leading and trailing '-'.
			if (decodeCommand [singleDrop_index].Length > 0) {
				adjustScrollbar(decodeCommand[singleDrop_index]);

				string[] subDecodeCommand = decodeCommand[singleDrop_index].Split('#');
				int subDecodeCommandLength = subDecodeCommand.Length;
				int startIndex = index;
				SetPalletteDropListColorMultiple(startIndex, subDecodeCommandLength, true);

				// Inputs collect as "#LABEL" fragments, each with a leading '#' that
				// ShowIcnInputPanel relies on when it splits; effects and movements are plain
				// '#'-joined names.
				string icnInputStr=string.Empty;
				string icnMovementStr=string.Empty;
				string icnEffectStr=string.Empty;

				// decode command while loop second time
				for (int singleDropSlot_index = 0; singleDropSlot_index < subDecodeCommand.Length; singleDropSlot_index++) {

					// force close animation
					if(forceAnimationClose) break;

					index++;
					// Input kinds match only at the start of a name; the effect test finds eyes,
					// comair and timer names anywhere, and any other name, icn_start and
					// icn_function_link included, counts as a movement.
					if (subDecodeCommand [singleDropSlot_index].IndexOf ("icn_input_comair") == 0) {
						icnInputStr += "#COMAIR DATA";
					} else if (subDecodeCommand [singleDropSlot_index].IndexOf ("icn_input_servo") == 0) {
						icnInputStr += "#SERVO INPUT";
					} else if (subDecodeCommand [singleDropSlot_index].IndexOf ("icn_input_btn")==0) {
						icnInputStr += "#BUTTON INPUT";
					} else if (subDecodeCommand [singleDropSlot_index].IndexOf ("icn_input_sound")==0) {
						icnInputStr += "#SOUND DATA";
					} else if (subDecodeCommand [singleDropSlot_index].IndexOf ("icn_sound_") == 0 || subDecodeCommand [singleDropSlot_index].IndexOf ("icn_output_eyes")>=0 || subDecodeCommand [singleDropSlot_index].IndexOf ("icn_output_comair") >=0 || subDecodeCommand [singleDropSlot_index].IndexOf ("icn_output_timer") >=0) {
						if (icnEffectStr.Length == 0)
							icnEffectStr += subDecodeCommand [singleDropSlot_index];
						else
							icnEffectStr += "#" + subDecodeCommand [singleDropSlot_index];
					} else {
						if (icnMovementStr.Length == 0) 
							icnMovementStr += subDecodeCommand [singleDropSlot_index];
						else 
							icnMovementStr += "#" + subDecodeCommand [singleDropSlot_index];
					}
				}
				// The panel is shown only for rows with inputs; the loop below then polls every
				// 0.2 s until SetIcnInputValue hides it.
				if (icnInputStr.Length > 0) {
					ShowIcnInputPanel (true, icnInputStr);
				}
				while (icnInputPanel.activeSelf) {
					yield return new WaitForSeconds (0.2f);
				}


				// After a No answer the row runs nothing and only its highlight is cleared below.
				if (icnInputStr.Length == 0 || icnInputValue == true) {
					float clipLength = 0f;
					// An empty effect string splits into one empty name, which matches no branch.
					subDecodeCommand = icnEffectStr.Split('#');
					for (int effectIndex = 0; effectIndex<subDecodeCommand.Length; effectIndex++) {
						// force close animation
						if( forceAnimationClose ) break;

						if (subDecodeCommand[effectIndex].IndexOf("icn_output_timer") >= 0) {
							// The value comes from the name suffix: icn_output_timer_25 waits 25
							// one-second steps, values above 240 are cut to 240, and a name
							// without the suffix yields "0" and no wait. A suffix that is not an
							// integer makes int.Parse throw.
							int timeoutValue=int.Parse(getItemValue(subDecodeCommand[effectIndex]));
							if (timeoutValue > 240) timeoutValue = 240;
							for (int second = 0; second < timeoutValue && !forceAnimationClose; second++) yield return new WaitForSeconds(1.0f);
						}
						else if (subDecodeCommand[effectIndex].IndexOf("icn_sound_") >= 0) {
							// Drops the 10-character "icn_sound_" prefix to get the file name,
							// e.g. icn_sound_hello → hello.
							string soundFile = subDecodeCommand[effectIndex].Substring(10, subDecodeCommand[effectIndex].Length-10);
							AudioClip clip = getAudioClip(soundFile);
							// play audio
							GetComponent<AudioSource>().PlayOneShot(clip);
							// Only the row's last sound is remembered, plus 0.2 s; it stretches
							// the movement waits below.
							clipLength = clip.length + 0.2f;

						} else if (subDecodeCommand[effectIndex].IndexOf("icn_output_eyes") >= 0) {
							// The colour is packed 5 bits per channel, red in bits 10-14, green
							// 5-9, blue 0-4, each scaled by 255/20. For 20800: red 20 → 255, green
							// 10 → 127, blue 0 → 0.
							int colorValue = FileIO.CommandToInt(subDecodeCommand[effectIndex]);
							int r=(colorValue & 0x7C00) >> 10;
							r = r*255/20;
							int g=(colorValue & 0x3E0) >> 5;
							g = g*255/20;
							int b=(colorValue & 0x1F);
							b = b*255/20;
							robotEyesMaterial.SetColor("_Color", new Color32((byte)r, (byte)g, (byte)b, 255));
						} else if (subDecodeCommand[effectIndex].IndexOf("icn_output_comair") >= 0) {
						}
					}

					// Movements run in order, each awaited in full; an empty movement string still
					// makes one call with an empty name, which waits one second.
					subDecodeCommand = icnMovementStr.Split('#');
					for (int onlyMove_index = 0; onlyMove_index < subDecodeCommand.Length; onlyMove_index++) {

						// force close animation
						if(forceAnimationClose) break;
						
						// call [Execute Command]]
						yield return StartCoroutine(MoveCommandDino(subDecodeCommand[onlyMove_index]));
						// When a sound outlasts a movement the difference is waited after every
						// movement: a 5.0 s clip gives 5.2 - 3.608 = 1.592 s.
						if ((clipLength - modelMovementTime) > 0.0f) {
							yield return new WaitForSeconds(clipLength - modelMovementTime);
						}
					}

					// Pause takes effect only here, between rows, polling every 0.2 s.
					while (simulationPause) {
						yield return new WaitForSeconds(0.2f);
					}
				}

				// Uses the item count saved before the loop, since subDecodeCommand was reused for
				// effects and movements.
				SetPalletteDropListColorMultiple(startIndex, subDecodeCommandLength, false);
			}
			
			// move model onto 1/3 of first screen
			moveGameDinoToCenter();
		}

		// This cleanup runs after a normal end and after a forced close alike.
		simulationStarted = false;
		simulationPause = false;
		
		button3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_small_up");		
		image3DPlay.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/icn_play");		
		
		yield return new WaitForSeconds(1.0f);
		// Layout is restored before initVariable so the positions it saves are the normal ones.
		moveGameScreenToNormal();
		initVariable();
		palletteDropMask.SetActive (false);

		// init dino
		if (defaultRobotID == FileIO.RobotType.RED) {
			ChangeModelRed(false);
		} else if (defaultRobotID == FileIO.RobotType.GREEN) {
			ChangeModelGreen(false);
		} else if (defaultRobotID == FileIO.RobotType.BLUE) {
			ChangeModelBlue(false);
		}
		
		yield return null;
	}

	/// <summary>
	/// Stretches the newest trace line from the step's start to the model's current position, both
	/// lifted to y = 0.02; MoveObject must have added that line first.
	/// </summary>
	void drawTrace (Vector3 startPt, Vector3 EndPt) {
		GameObject go = (GameObject)traceLineList [traceLineList.Count - 1];
		LineRenderer lineRenderer = go.GetComponent<LineRenderer> ();
		// lift spin model slightly for debug
		startPt.y = 0.02f;
		EndPt.y = 0.02f;
		lineRenderer.SetPosition(0, startPt); 
		lineRenderer.SetPosition (1, EndPt); 
	}

	/// <summary>
	/// Performs one movement. A turn is only animated here; its rotation and heading change are
	/// written when the next output command begins, so a forward step after a left turn first
	/// commits the turn and then moves along the new heading.
	/// </summary>
	IEnumerator MoveCommandDino(string command) {
		// update root motion
		if (command.IndexOf ("output") >= 0 && command.IndexOf ("icn_output_timer")!=0) {
			// Any name containing "output", except ones starting with icn_output_timer, commits
			// the pending turn; names such as icn_start leave last_animation_command untouched.
			FinalUpdateRootMotion (last_animation_command);
			last_animation_command = command;
		}

		if (command.CompareTo ("icn_output_moveforward") == 0) {
			// The target is one local unit along animation_direction from the current position.
			Vector3 vec = dino.transform.localPosition;
			if (animation_direction == ForwardDirection.XPOS) {
				vec.x += 1;
			} else if (animation_direction == ForwardDirection.XNEG) {
				vec.x -= 1;
			} else if (animation_direction == ForwardDirection.ZPOS) {
				vec.z += 1;
			} else if (animation_direction == ForwardDirection.ZNEG) {
				vec.z -= 1;
			} else if (animation_direction == ForwardDirection.YPOS) {
				vec.y += 1;
			} else if (animation_direction == ForwardDirection.YNEG) {
				vec.y -= 1;
			}

			dinoAnimation.Play ("WalkForward");
			// The move lasts 3.708 s, slightly longer than modelMovementTime, while the walk
			// animation plays.
			yield return StartCoroutine (MoveObject (dino.transform, dino.transform.localPosition, vec, 3.708f));	// animation run at 30fps

			yield return null;
		} else
			if (command.CompareTo ("icn_output_turn90l") == 0) {
				dinoAnimation.Play ("Turn_L");
				yield return new WaitForSeconds (modelMovementTime);	// animation run at 30fps
				dinoAnimation.Play ("Idle");
			} else
				if (command.CompareTo ("icn_output_turn90r") == 0) {
					dinoAnimation.Play ("Turn_R");
					yield return new WaitForSeconds (modelMovementTime);	// animation run at 30fps
					dinoAnimation.Play ("Idle");
				} else
					if (command.CompareTo ("icn_output_turn180l") == 0) {
						dinoAnimation.Play ("Turn180_L");
						yield return new WaitForSeconds (modelMovementTime);	// animation run at 30fps
						dinoAnimation.Play ("Idle");
					} else
						if (command.CompareTo ("icn_output_turn180r") == 0) {
							dinoAnimation.Play ("Turn180_R");
							yield return new WaitForSeconds (modelMovementTime);	// animation run at 30fps
							dinoAnimation.Play ("Idle");
						} else
							if (command.CompareTo ("icn_output_stop") == 0) {
								// Stop commits any pending turn on entry and then becomes
								// last_animation_command itself, which carries no rotation.
								dinoAnimation.Play ("Reset");
								yield return new WaitForSeconds (modelMovementTime);
							} else {
								// Any other name (icn_start, icn_function_link, an empty string)
								// just waits one second.
								yield return new WaitForSeconds (1.0f);
							}
		yield return null;
	}

	/// <summary>
	/// Lerps localPosition from startPos to endPos over time seconds of frame time, adding a new
	/// trace line under AngleCurrent and redrawing it each frame. i can pass 1.0 on the last frame,
	/// but Vector3.Lerp clamps it, so the model ends exactly at endPos unless a forced close stops
	/// it part way.
	/// </summary>
	IEnumerator MoveObject( Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		var i= 0.0f;
		var rate= 1.0f/time;
		Vector3 startPosition = thisTransform.localPosition;
		traceLineList.Add (Instantiate<GameObject>(Resources.Load("Prefab/TraceLine") as GameObject));
		GameObject go = (GameObject)traceLineList[traceLineList.Count-1];
		go.transform.SetParent (AngleCurrent.transform, false);
		while (i < 1.0) {

			// force close animation
			if( forceAnimationClose ) break;

			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i); // interpolate
			drawTrace(startPosition, thisTransform.localPosition);
			yield return null;  // wait for next frame
		}
	}

	/// <summary>
	/// Commits a finished turn: -90 or +90 on the y angle for left or right 90, +180 or -180 for
	/// the 180 turns, plus the matching heading. Any other command, including the empty string on a
	/// run's first call, changes nothing.
	/// </summary>
	void FinalUpdateRootMotion (string command) {
		if (command.CompareTo ("icn_output_turn90l") == 0) {
			Vector3 currentAngle = dino.transform.localEulerAngles;
			currentAngle.y -= 90;
			dino.transform.localEulerAngles = currentAngle;
			animation_direction = calculateAnimationDirection (animation_direction, AnimationMotion.TURNL90);
		} else if (command.CompareTo ("icn_output_turn90r") == 0) {
			Vector3 currentAngle = dino.transform.localEulerAngles;
			currentAngle.y += 90;
			dino.transform.localEulerAngles = currentAngle;
			animation_direction = calculateAnimationDirection (animation_direction, AnimationMotion.TURNR90);
		} else if (command.CompareTo ("icn_output_turn180l") == 0) {
			Vector3 currentAngle = dino.transform.localEulerAngles;
			currentAngle.y += 180;
			dino.transform.localEulerAngles = currentAngle;
			animation_direction = calculateAnimationDirection (animation_direction, AnimationMotion.TURNL180);
		} else if (command.CompareTo ("icn_output_turn180r") == 0) {
			Vector3 currentAngle = dino.transform.localEulerAngles;
			currentAngle.y -= 180;
			dino.transform.localEulerAngles = currentAngle;
			animation_direction = calculateAnimationDirection (animation_direction, AnimationMotion.TURNR180);
		}
	}

	/// <summary>
	/// Each block tests one current heading, so at most one assignment runs; left and right 180
	/// give the same result. Example: ZPOS + TURNR90 → XPOS, then XPOS + TURNR90 → ZNEG. Any pair
	/// not listed, a Y heading included, returns ZPOS.
	/// </summary>
	ForwardDirection calculateAnimationDirection(ForwardDirection currentDirection, AnimationMotion currentMotion) {
		ForwardDirection newDirection = ForwardDirection.ZPOS;

		if (currentDirection == ForwardDirection.ZPOS && currentMotion == AnimationMotion.TURNL90) { 
			newDirection = ForwardDirection.XNEG; 
		} else 
		if (currentDirection == ForwardDirection.ZPOS && currentMotion == AnimationMotion.TURNR90) {
			newDirection = ForwardDirection.XPOS; 
		} else 
		if (currentDirection == ForwardDirection.ZPOS && currentMotion == AnimationMotion.TURNL180) {
			newDirection = ForwardDirection.ZNEG;
		} else 
		if (currentDirection == ForwardDirection.ZPOS && currentMotion == AnimationMotion.TURNR180) {
			newDirection = ForwardDirection.ZNEG;
		}

		if (currentDirection == ForwardDirection.ZNEG && currentMotion == AnimationMotion.TURNL90) { 
			newDirection = ForwardDirection.XPOS; 
		} else 
		if (currentDirection == ForwardDirection.ZNEG && currentMotion == AnimationMotion.TURNR90) {
			newDirection = ForwardDirection.XNEG; 
		} else 
		if (currentDirection == ForwardDirection.ZNEG && currentMotion == AnimationMotion.TURNL180) {
			newDirection = ForwardDirection.ZPOS;
		} else 
		if (currentDirection == ForwardDirection.ZNEG && currentMotion == AnimationMotion.TURNR180) {
			newDirection = ForwardDirection.ZPOS;
		}

		if (currentDirection == ForwardDirection.XPOS && currentMotion == AnimationMotion.TURNL90) { 
			newDirection = ForwardDirection.ZPOS; 
		} else 
		if (currentDirection == ForwardDirection.XPOS && currentMotion == AnimationMotion.TURNR90) {
			newDirection = ForwardDirection.ZNEG; 
		} else 
		if (currentDirection == ForwardDirection.XPOS && currentMotion == AnimationMotion.TURNL180) {
			newDirection = ForwardDirection.XNEG;
		} else 
		if (currentDirection == ForwardDirection.XPOS && currentMotion == AnimationMotion.TURNR180) {
			newDirection = ForwardDirection.XNEG;
		}

		if (currentDirection == ForwardDirection.XNEG && currentMotion == AnimationMotion.TURNL90) { 
			newDirection = ForwardDirection.ZNEG; 
		} else 
		if (currentDirection == ForwardDirection.XNEG && currentMotion == AnimationMotion.TURNR90) {
			newDirection = ForwardDirection.ZPOS; 
		} else 
		if (currentDirection == ForwardDirection.XNEG && currentMotion == AnimationMotion.TURNL180) {
			newDirection = ForwardDirection.XPOS;
		} else 
		if (currentDirection == ForwardDirection.XNEG && currentMotion == AnimationMotion.TURNR180) {
			newDirection = ForwardDirection.XPOS;
		}

		return newDirection;
	}

	/// <summary>
	/// Removes every row and starts one new empty row as currentEmptyDrop. Destroy takes effect at
	/// the end of the frame, so the old rows are still children while the new one is added.
	/// </summary>
	void ClearPalletteDrop() {

		foreach (Transform singleDrop in palletteDrops) {
			Destroy(singleDrop.gameObject);
		}
		
		currentEmptyDrop = Instantiate(Resources.Load("Prefab/PalletteSlotSingle")) as GameObject;
		currentEmptyDrop.transform.SetParent(palletteDrops, false);

	}

	/// <summary>
	/// Makes the entry's first child its delete button by adding ButtonClose and Button and routing
	/// clicks to ButtonClose.OnMouseClick; the entry must have at least one child.
	/// </summary>
	void AddListener(Transform draggingStep) {

		Transform del_button = draggingStep.GetChild(0);
		del_button.gameObject.AddComponent<ButtonClose> ();
		del_button.gameObject.AddComponent<Button>();
		ButtonClose bc = del_button.gameObject.GetComponent<ButtonClose> ();
		Button b = del_button.gameObject.GetComponent<Button> ();
		b.onClick.AddListener (delegate {
			bc.OnMouseClick ();
		});
	}

	// Called when load behaviour file
	void FileLoadCommand(string filename, string[] startCommand) {

		// With a filename the rows come from FileIO.LoadFile and the name is kept in
		// lastLoadFilename; otherwise startCommand is used. Each string is a row of '#'-joined
		// names, and empty names add nothing.
		string[] command=null;
		if (filename != null) {
			lastLoadFilename = filename;
			command = FileIO.LoadFile (filename);
		} else {
			command = startCommand;
		}

		ClearPalletteDrop ();

		for (int colIndex = 0; colIndex < command.Length; colIndex++) {
			string [] icnEntryCol = command[colIndex].Split('#');
			for (int iconIndex = 0; iconIndex < icnEntryCol.Length; iconIndex++) {
				if (icnEntryCol [iconIndex] != null && icnEntryCol [iconIndex].Length>0) {
					GameObject icnEntry;
					if (icnEntryCol[iconIndex].IndexOf("icn_sound_")>=0) {
						icnEntryCol[iconIndex] = icnEntryCol[iconIndex].Substring(10, icnEntryCol[iconIndex].Length-10);
						icnEntry = Instantiate(Resources.Load("Prefab/RobotDino/icn_output_sound")) as GameObject;
						icnEntry.name = "icn_sound_" + icnEntryCol[iconIndex];
					} else {
						// Other items load the prefab named by the item without its _value suffix
						// but keep the full name so the value survives, e.g. icn_output_timer_25
						// uses prefab icn_output_timer.
						icnEntry = Instantiate(Resources.Load("Prefab/RobotDino/"+removeItemValue(icnEntryCol[iconIndex]))) as GameObject;
						icnEntry.name = icnEntryCol[iconIndex];
					}
					// Slot iconIndex exists because a further slot is appended to the row after
					// each non-final item below.
					icnEntry.transform.SetParent(currentEmptyDrop.transform.GetChild(iconIndex).transform, false);
					// Placed items lose drag, pointer and conflict-check behaviour, and the slot's
					// own background is hidden.
					Destroy(icnEntry.GetComponent<DragHandler> ());
					Destroy(icnEntry.GetComponent<PointerHandler> ());
					Destroy(icnEntry.transform.parent.GetComponent<CheckConflictItem> ());
					icnEntry.transform.parent.GetComponent<Image> ().enabled = false;
					// if item is start, do not attach long press listener
					if (icnEntry.name.CompareTo("icn_start") == -1) {
						AddListener(icnEntry.transform);
					} else {
						icnEntry.AddComponent<Button>();
						Button b = icnEntry.GetComponent<Button> ();
						b.onClick.AddListener (delegate {
							ShowDeleteAllPanel(true);
						});
					}
					currentEmptyDrop.SetActive(true);
					
					// make new empty drop
					if (iconIndex + 1 == icnEntryCol.Length) {
						currentEmptyDrop = Instantiate(Resources.Load("Prefab/PalletteSlotSingle")) as GameObject;
						currentEmptyDrop.transform.SetParent(palletteDrops, false);
					} else {
						GameObject GOslot = Instantiate(Resources.Load<GameObject>("Prefab/PalletteSlot"));
						GOslot.transform.SetParent(currentEmptyDrop.transform, false);
						icnEntry.transform.SetParent(currentEmptyDrop.transform.GetChild(iconIndex).transform, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the command palette from the current page, one prefab per name placed in the slot at
	/// the same position; clicking a palette icon cancels any cross slot selection.
	/// </summary>
	void InitRobotDinoCommandStep() {

		for (int output_count=0; output_count < robotDinoCommand[robotDinoCommandIndex].Length; output_count++) {

			// instantiate command icon to command slot
			string command = robotDinoCommand[robotDinoCommandIndex][output_count];
			GameObject icnCommand = Instantiate (Resources.Load ("Prefab/RobotDino/"+command)) as GameObject;
			icnCommand.name = command;
			Button b = icnCommand.GetComponent<Button>();
			b.onClick.AddListener(delegate{UnsetCrossSlot ();});
			icnCommand.transform.SetParent(palletteCommandSlot[output_count].transform, false);
			palletteCommandSlot[output_count].SetActive(true);
		}
	}

	public void InitRobotDinoSoundStep() {

		// Sound pages are fetched again on each call; a null result leaves every sound slot empty.
		robotDinoSound = MicrophoneRecord.getAudioRecordFile (8);
		if (robotDinoSound != null) {
			for (int output_count=0; output_count < robotDinoSound[robotDinoSoundIndex].Length; output_count++) {
				// instantiate command icon to command slot
				string inputFilename = robotDinoSound[robotDinoSoundIndex][output_count];
				GameObject icnCommand = Instantiate (Resources.Load ("Prefab/RobotDino/icn_sound")) as GameObject;
				icnCommand.name = "icn_sound_" + inputFilename;
				icnCommand.GetComponentInChildren<Text>().text = inputFilename;

				icnCommand.transform.SetParent(palletteSoundSlot[output_count].transform, false);
				
				Button b = icnCommand.GetComponent<Button>();
				// inputFilename is declared inside the loop, so each listener captures its own
				// file name for the preview.
				b.onClick.AddListener(delegate{playAudio(inputFilename);});
				
				palletteSoundSlot[output_count].SetActive(true);
			}
		}
	}

	public void InitRobotDinoFileStep() {

		robotDinoFile = FileIO.getBehaviourFile ();
		if (robotDinoFile != null) {
			for (int output_count=0; output_count < robotDinoFile[robotDinoFileIndex].Length; output_count++) {
				
				// instantiate command icon to command slot
				string inputFilename = robotDinoFile[robotDinoFileIndex][output_count];
				GameObject icnCommand = Instantiate (Resources.Load ("Prefab/BehaviourFile")) as GameObject;
				icnCommand.name = inputFilename;
				icnCommand.GetComponentInChildren<Text>().text = inputFilename;
				
				icnCommand.transform.SetParent(palletteFileSlot[output_count].transform, false);
				
				Button b = icnCommand.GetComponent<Button>();
				// The listener reads icnCommand.name at click time and loads that behaviour file
				// into the rows.
				b.onClick.AddListener(delegate{FileLoadCommand(icnCommand.name, null);});
				
				palletteFileSlot[output_count].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Destroys and hides the current page's slots; it must run before the page index changes
	/// because it walks the current page's length.
	/// </summary>
	void ResetRobotDinoCommandStep() {
		// destroy command icon
		for (int output_count=0; output_count < robotDinoCommand[robotDinoCommandIndex].Length; output_count++) {	
			palletteCommandSlot[output_count].SetActive(false);

			foreach (Transform singleCommand in palletteCommandSlot[output_count].transform) {
				Destroy(singleCommand.gameObject);
			}
		}

	}

	/// <summary>
	/// Same teardown for the sound page; robotDinoSound must already be loaded.
	/// </summary>
	public void ResetRobotDinoSoundStep() {
		// destroy sound record icon
		for (int output_count=0; output_count < robotDinoSound[robotDinoSoundIndex].Length; output_count++) {	
			palletteSoundSlot[output_count].SetActive(false);
			
			foreach (Transform singleFilename in palletteSoundSlot[output_count].transform) {
				Destroy(singleFilename.gameObject);
			}
		}
		
	}

	public void ResetRobotDinoFileStep() {
		// destroy behavour file icon
		if (robotDinoFile != null) {
			for (int output_count=0; output_count < robotDinoFile[robotDinoFileIndex].Length; output_count++) {	
				palletteFileSlot[output_count].SetActive(false);
				foreach (Transform singleFilename in palletteFileSlot[output_count].transform) {
					Destroy(singleFilename.gameObject);
				}
			}
		}
		
	}

	/// <summary>
	/// Acts on whichever tab sits at palletteFirstSiblingIndex and does nothing on page 0; the
	/// order is tear down, change index, rebuild.
	/// </summary>
	public void PallettePreviousPage() {
		if (palletteCommandTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoCommandIndex == 0) {
				return;
			}
			ResetRobotDinoCommandStep();
			robotDinoCommandIndex--;
			InitRobotDinoCommandStep();
		} else if (palletteSoundTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoSoundIndex == 0) {
				return;
			}
			ResetRobotDinoSoundStep();
			robotDinoSoundIndex--;
			InitRobotDinoSoundStep();
		} else if (palletteFileTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoFileIndex == 0) {
				return;
			}
			ResetRobotDinoFileStep();
			robotDinoFileIndex--;
			InitRobotDinoFileStep();
		}
	}

	/// <summary>
	/// Stops at the last page, or at the second-last when the last page is empty. With one command
	/// page, index 0 equals Length-1 and nothing happens; the file tab also stops when no files
	/// exist.
	/// </summary>
	public void PalletteNextPage() {
		if (palletteCommandTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoCommandIndex == (robotDinoCommand.Length-1) || 
			    ( robotDinoCommandIndex == (robotDinoCommand.Length-2) && robotDinoCommand[robotDinoCommandIndex+1].Length == 0)) {
				return;
			}
			ResetRobotDinoCommandStep();
			robotDinoCommandIndex++;
			InitRobotDinoCommandStep();
		} else if (palletteSoundTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoSoundIndex == (robotDinoSound.Length-1) || 
			    ( robotDinoSoundIndex == (robotDinoSound.Length-2) && robotDinoSound[robotDinoSoundIndex+1].Length == 0)) {
				return;
			}
			ResetRobotDinoSoundStep();
			robotDinoSoundIndex++;
			InitRobotDinoSoundStep();
		} else if (palletteFileTap.transform.GetSiblingIndex () == palletteFirstSiblingIndex) {
			if (robotDinoFile == null || robotDinoFileIndex == (robotDinoFile.Length-1) || 
			    ( robotDinoFileIndex == (robotDinoFile.Length-2) && robotDinoFile[robotDinoFileIndex+1].Length == 0)) {
				return;
			}
			ResetRobotDinoFileStep();
			robotDinoFileIndex++;
			InitRobotDinoFileStep();
		}
	}

	/// <summary>
	/// Moves the command tab to the first recorded sibling position and the other two behind it,
	/// colours its button active and cancels any cross slot selection; the Sound and File variants
	/// below do the same for their tabs.
	/// </summary>
	public void SetPalletteCommandTop() {
		UnsetCrossSlot ();
		palletteCommandTap.transform.SetSiblingIndex (palletteFirstSiblingIndex);
		palletteSoundTap.transform.SetSiblingIndex(palletteSecondSiblingIndex);
		palletteFileTap.transform.SetSiblingIndex(palletteThirdSiblingIndex);
		ButtonPalletteCommand.GetComponent<Image> ().color = menuTabActiveColor;
		ButtonPalletteSound.GetComponent<Image> ().color = menuTabDeactiveColor;
		ButtonPalletteFile.GetComponent<Image> ().color = menuTabDeactiveColor;
	}
	public void SetPalletteSoundTop() {
		UnsetCrossSlot ();
		palletteSoundTap.transform.SetSiblingIndex (palletteFirstSiblingIndex);
		palletteCommandTap.transform.SetSiblingIndex (palletteSecondSiblingIndex);
		palletteFileTap.transform.SetSiblingIndex(palletteThirdSiblingIndex);
		ButtonPalletteSound.GetComponent<Image> ().color = menuTabActiveColor;
		ButtonPalletteCommand.GetComponent<Image> ().color = menuTabDeactiveColor;
		ButtonPalletteFile.GetComponent<Image> ().color = menuTabDeactiveColor;
	}
	public void SetPalletteFileTop() {
		UnsetCrossSlot ();
		palletteFileTap.transform.SetSiblingIndex (palletteFirstSiblingIndex);
		palletteCommandTap.transform.SetSiblingIndex (palletteSecondSiblingIndex);
		palletteSoundTap.transform.SetSiblingIndex(palletteThirdSiblingIndex);
		ButtonPalletteFile.GetComponent<Image> ().color = menuTabActiveColor;
		ButtonPalletteSound.GetComponent<Image> ().color = menuTabDeactiveColor;
		ButtonPalletteCommand.GetComponent<Image> ().color = menuTabDeactiveColor;
	}

	/// <summary>
	/// Built-in sounds load from Resources/Sounds/&lt;colour&gt;/, the colour following
	/// FileIO.robotType with red as the fallback. Recorded sounds load the .wav from the recording
	/// folder through WWW; the empty loop spins until loading finishes, so the call returns only
	/// with the clip ready.
	/// </summary>
	public AudioClip getAudioClip(string filename) {
		AudioClip clip;
		if (MicrophoneRecord.isDefaultSound (filename)) {
			string _color="red/";
			if (FileIO.robotType == FileIO.RobotType.RED) {
				_color = "red/";
			} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
				_color = "green/";
			} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
				_color = "blue/";
			}
			clip = (AudioClip)Resources.Load ("Sounds/"+_color+filename);
		} else {
			var fileinfo = new System.IO.FileInfo(MicrophoneRecord.getAudioRecordFileLocation()+filename+".wav");
			var urlPath = "file://" + fileinfo.FullName;
			var www = new WWW(urlPath);
			while (!www.isDone) {}
			clip = www.GetAudioClip(false, false, AudioType.WAV);					
		}
		return clip;
	}

	/// <summary>
	/// Stops a sound still playing on the shared AudioSource before starting the new one;
	/// ExecuteCommand plays without this stop.
	/// </summary>
	public void playAudio(string filename) {
		if (GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(getAudioClip(filename));
	}

	/// <summary>
	/// Copies Angle2D's local transform onto AngleCurrent and swaps the camera button sprite;
	/// SetCameraMode3D does the same with Angle3D.
	/// </summary>
	void SetCameraMode2D() {
		buttonCamera.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Camera_2D");
		AngleCurrent.localPosition = Angle2D.localPosition;
		AngleCurrent.localRotation = Angle2D.localRotation;
		AngleCurrent.localScale = Angle2D.localScale;
	}

	void SetCameraMode3D() {
		buttonCamera.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Camera_3D");
		AngleCurrent.localPosition = Angle3D.localPosition;
		AngleCurrent.localRotation = Angle3D.localRotation;
		AngleCurrent.localScale = Angle3D.localScale;
	}

	/// <summary>
	/// Flips the mode, applies it, then pans so the model stays in view from the new angle.
	/// </summary>
	public void ToggleButtonCameraImage() {
		if (cameraMode3D == true) {
			cameraMode3D = false;
			SetCameraMode2D();
		} else {
			cameraMode3D = true;
			SetCameraMode3D();
		}
		moveGameDinoToCenter ();
	}

	public void SetCrossSlot(Transform t) {
		crossSlot = t;
	}

	public Transform GetCrossSlot() {
		return crossSlot;
	}

	/// <summary>
	/// Restores the selected image's sprite from its parent's name: sound items use
	/// icn_output_sound, others their name without the _value suffix, e.g. icn_output_timer_25 →
	/// icn_output_timer. Nothing happens when no slot is selected.
	/// </summary>
	public void UnsetCrossSlot() {
		if (crossSlot != null) {
			if (crossSlot.parent.name.IndexOf("icn_sound") == 0) {
				crossSlot.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/icn_output_sound");
			} else {
				crossSlot.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/"+removeItemValue(crossSlot.parent.name));
			}
			crossSlot = null;
		}
	}

	/* ------------------ IMPORTANT ------------------
	 * Item value must named as "[command string]_[value int]" to get value
	 */
	public void ShowTimerPanel(bool value) {
		// Opening only shows the panel. Closing reads minutes and seconds, empty fields counting
		// as 00 and 05, and stores the total in the item name: 0 min 25 s → icn_output_timer_25.
		// Non-numeric text makes int.Parse throw.
		if (value == true) {
			timerPanel.SetActive (value);
		} else if (value == false) {
			string minValues = timerMin.text;
			if (minValues.Length == 0) minValues = "00";
			string secValues = timerSec.text;
			if (secValues.Length == 0) secValues = "05";
			// A total over 30 s shows the localized limit message and keeps the panel open: 1 min
			// 5 s gives 65 and is refused.
			int timeoutValues = int.Parse (minValues) * 60 + int.Parse (secValues);
			if (timeoutValues>30) {
				messageLabel.text = ItemDescription.translation [Camera.main.GetComponent<main> ().languageID]["Maximumtimeoutis30seconds"];
				messagePanel.SetActive(true);
				return;
			}
			gTimerItem.name = "icn_output_timer_" + timeoutValues;
			timerPanel.SetActive (value);
		}
	}

	/* ------------------ IMPORTANT ------------------
	 * Item value must named as "[command string]_[value int]" to get value
	 */
	public void ShowColorPickerPanel(bool value) {
		// On close the item becomes icn_output_eyes_<colorPickerValue>, e.g.
		// icn_output_eyes_20800; gColorPickerItem must be set first.
		colorPickerPanel.SetActive (value);
		if (value == false) {
			gColorPickerItem.name = "icn_output_eyes_" + colorPickerValue;
		}
	}

	/* ------------------ IMPORTANT ------------------
	 * Item value must named as "[command string]_[value int]" to get value
	 */
	public void ShowAudioSelectPanel(bool value) {
		// Opening rebuilds the list from every page of robotDinoSound and preselects the first
		// entry, or the entry whose name with "icn_sound_" in front equals the item's current
		// name. Closing stops playback and renames the item to icn_sound_ plus the selected entry,
		// so gAudioSelectItem must be set and the list non-empty.
		if (value == true) {
			
			string currentItemValue = null;
			if (gAudioSelectItem != null) {
				currentItemValue = gAudioSelectItem.name;
			}
			gAudioSelectListItem = null;
			
			foreach (Transform child in audioSelectSlot.transform) {
				Destroy (child.gameObject);
			}
			
			// Old entries are destroyed at frame end; gAudioSelectListItem was cleared above so
			// none of them stays selected.
			for (int i=0; i<robotDinoSound.Length; i++) {
				for (int output_count=0; output_count < robotDinoSound[i].Length; output_count++) {
					
					// instantiate command icon to command slot
					GameObject icnCommand = Instantiate (Resources.Load ("Prefab/RobotDino/icn_sound_select")) as GameObject;
					icnCommand.name = robotDinoSound[i][output_count];
					icnCommand.transform.GetChild(1).GetComponent<Text>().text = robotDinoSound[i][output_count];
					icnCommand.transform.SetParent(audioSelectSlot.transform, false);
					
					Button b = icnCommand.GetComponent<Button>();
					b.onClick.AddListener(delegate{audioSelectClicked(icnCommand);});
					
					if (gAudioSelectListItem == null && i == 0 && output_count == 0) {
						gAudioSelectListItem = icnCommand;		
						gAudioSelectListItem.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
					} else if (currentItemValue != null && currentItemValue.CompareTo ("icn_sound_" + icnCommand.name) == 0) {
						gAudioSelectListItem.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_up");
						gAudioSelectListItem = icnCommand;
						gAudioSelectListItem.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
					}
				}
			}
		} else {
			if (GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Stop();

			// if value is false. set value 
			gAudioSelectItem.name = "icn_sound_" + gAudioSelectListItem.name;
		}
		audioSelectPanel.SetActive (value);
	}

	/// <summary>
	/// Moves the selection sprite to the clicked entry and plays it as a preview.
	/// </summary>
	public void audioSelectClicked(GameObject g)
	{
		if (gAudioSelectListItem != null) {
			gAudioSelectListItem.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_up");
		}
		
		gAudioSelectListItem = g;
		g.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
		
		playAudio (g.name);
	}

	/// <summary>
	/// Same selection swap for the comair input list, without sound; the output handler below
	/// matches it.
	/// </summary>
	public void comairInputSelectClicked(GameObject g)
	{
		if (gComairInputSelectListItem != null) {
			gComairInputSelectListItem.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_up");
		}
		
		gComairInputSelectListItem = g;
		g.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
	}

	public void comairOutputSelectClicked(GameObject g)
	{
		if (gComairOutputSelectListItem != null) {
			gComairOutputSelectListItem.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_up");
		}
		
		gComairOutputSelectListItem = g;
		g.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
	}

	/* ------------------ IMPORTANT ------------------
	 * Item value must named as "[command string]_[value int]" to get value
	 * and each item's the first letter should be "[icn class][value int]". Example : P0, A0
	 */
	public void ShowComairInputSelectPanel(bool value) {
		// Opening lists every ComairCommand.command row by its column-0 label and preselects the
		// first. Closing finds the row whose label matches the selection and renames both the
		// entry and the item to icn_input_comair_ plus column 1, the suffix getItemValue reads.
		if (value == true) {
			foreach (Transform child in comairInputSelectSlot.transform) {
				Destroy (child.gameObject);
			}

			for (int i=0; i<ComairCommand.command.Length; i++) {
				// instantiate command icon to command slot
				GameObject icnCommand = Instantiate (Resources.Load ("Prefab/RobotDino/icn_comair_select")) as GameObject;
				icnCommand.name = ComairCommand.command[i][0];
				icnCommand.transform.GetChild(1).GetComponent<Text>().text = ComairCommand.command[i][0];
				icnCommand.transform.SetParent(comairInputSelectSlot.transform, false);
				
				Button b = icnCommand.GetComponent<Button>();
				b.onClick.AddListener(delegate{comairInputSelectClicked(icnCommand);});

				if (i==0) {
					gComairInputSelectListItem = icnCommand;
					gComairInputSelectListItem.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
				}
			}
		} else {
			for (int i=0; i<ComairCommand.command.Length; i++) {
				if (ComairCommand.command[i][0].CompareTo(gComairInputSelectListItem.name) == 0) {
					gComairInputSelectListItem.name = "icn_input_comair_"+ComairCommand.command[i][1];
					gComairInputSelectItem.name = gComairInputSelectListItem.name;
				}
			}
		}
		comairInputSelectPanel.SetActive (value);
	}

	/* ------------------ IMPORTANT ------------------
	 * Item value must named as "[command string]_[value int]" to get value
	 * and each item's the first letter should be "[icn class][value int]". Example : P0, A0
	 */
	public void ShowComairOutputSelectPanel(bool value) {
		// Like the input panel, but the list starts at row 1, skipping row 0, and closing uses
		// column 2 for the icn_output_comair_ suffix.
		if (value == true) {
			foreach (Transform child in comairOutputSelectSlot.transform) {
				Destroy (child.gameObject);
			}
			
			for (int i=1; i<ComairCommand.command.Length; i++) {
				// instantiate command icon to command slot
				GameObject icnCommand = Instantiate (Resources.Load ("Prefab/RobotDino/icn_comair_select")) as GameObject;
				icnCommand.name = ComairCommand.command[i][0];
				icnCommand.transform.GetChild(1).GetComponent<Text>().text = ComairCommand.command[i][0];
				icnCommand.transform.SetParent(comairOutputSelectSlot.transform, false);
				
				Button b = icnCommand.GetComponent<Button>();
				b.onClick.AddListener(delegate{comairOutputSelectClicked(icnCommand);});
				
				if (i==1) {
					gComairOutputSelectListItem = icnCommand;
					gComairOutputSelectListItem.GetComponent<Image>().sprite = Resources.Load<Sprite> ("Micronoids/btn_generic9slice_dn");
				}
			}
		} else {
			for (int i=0; i<ComairCommand.command.Length; i++) {
				if (ComairCommand.command[i][0].CompareTo(gComairOutputSelectListItem.name) == 0) {
					gComairOutputSelectListItem.name = "icn_output_comair_"+ComairCommand.command[i][2];
					gComairOutputSelectItem.name = gComairOutputSelectListItem.name;
				}
			}
		}
		comairOutputSelectPanel.SetActive (value);
	}
	
	public void ShowFirmwareUpdatePanel(bool value) {
		firmwareUpdatePanel.SetActive (value);
	}

	public void ShowIcnInputPanel(bool value, string data) {
		// Every fragment starts with '#', so temp[0] is empty and temp[1] is the first label:
		// "#BUTTON INPUT#SOUND DATA" ends the question with "BUTTON INPUT / SOUND DATA". The panel
		// is always shown and value is not read; data needs at least one fragment.
		string[] temp = data.Split('#');
		string desc = "DOES MICRONOID RECEIVE " + temp [1];
		for (int i=2; i<temp.Length; i++) {
			desc += " / "+temp[i];
		}
		icnInputLabel.text = desc;
		icnInputPanel.SetActive (true);
	}	

	// called when you user press a "Yes" or "No" button
	public void SetIcnInputValue(bool value) {
		// Hiding the panel ends ExecuteCommand's wait loop, which then reads icnInputValue.
		icnInputValue = value;
		icnInputPanel.SetActive (false);
	}

	/* ------------------ IMPORTANT ------------------
	 * Object's name must followed as "[command string]_[value int]" to get value and 
	 * each item's the first letter should be "[icn class][value int]". Example : P0, A0
	 */
	public void ShowDeleteAllPanel(bool value) {
		deleteAllPanel.SetActive (value);
	}

	/// <summary>
	/// Resets the rows to a single icn_start item followed by a new empty row; the trailing empty
	/// string adds nothing.
	/// </summary>
	public void SetClearPalletteDrop() {
		// to clear current pallette drop with start command
		FileLoadCommand (null, new string[] {"icn_start",string.Empty});
		deleteAllPanel.SetActive(false);
	}

	/// <summary>
	/// Returns the text after the last '_' for timer and comair names, e.g. icn_output_timer_25 →
	/// "25"; any other name, or one without the trailing "_value", gives "0".
	/// </summary>
	private string getItemValue(string input) {
		string itemValue = "0";
		// for case "add timer value", return last "_" of string length
		if (input.IndexOf("icn_output_timer_") == 0) {
			// return value from icn_output_timer_[value]
			int lastIndex = input.LastIndexOf ('_');
			itemValue = input.Substring (lastIndex + 1, input.Length - (lastIndex + 1));
		} else if (input.IndexOf("icn_output_comair_") == 0) {
			int lastIndex = input.LastIndexOf ('_');
			itemValue = input.Substring (lastIndex + 1, input.Length - (lastIndex+1));
		} else if (input.IndexOf("icn_input_comair_") == 0) {
			int lastIndex = input.LastIndexOf ('_');
			itemValue = input.Substring (lastIndex + 1, input.Length - (lastIndex+1));
		}
		return itemValue;
	}

	/// <summary>
	/// Strips the last "_value" from timer, eyes and comair names, e.g. icn_output_eyes_20800 →
	/// icn_output_eyes, to find the prefab or sprite.
	/// </summary>
	private string removeItemValue(string input) {
		string name = input;
		// for case "add timer value", return last "_" of string length
		if (input.IndexOf("icn_output_timer_") == 0) {
			// return value from icn_output_timer_[value]
			name = input.Substring(0, input.LastIndexOf ('_'));
		} else if (input.IndexOf("icn_output_eyes_") == 0) {
			// A bare prefix such as icn_output_eyes fails the "_" test and is returned unchanged.
			name = input.Substring(0, input.LastIndexOf ('_'));
		} else if (input.IndexOf("icn_output_comair_") == 0) {
			name = input.Substring(0, input.LastIndexOf ('_'));
		} else if (input.IndexOf("icn_input_comair_") == 0) {
			name = input.Substring(0, input.LastIndexOf ('_'));
		}
		return name;
	}

	/// <summary>
	/// Maps a valued item to its base name by prefix alone, e.g. icn_sound_hello → icn_output_sound
	/// and icn_output_timer_25 → icn_output_timer; CheckConflict compares these base names.
	/// </summary>
	public string getItemOriginalName(string input) {
		string name = input;
		// for case "add timer value", return last "_" of string length
		if (input.IndexOf("icn_sound") == 0) {
			name = "icn_output_sound";
		} else if (input.IndexOf("icn_output_timer") == 0) {
			name = "icn_output_timer";
		} else if (input.IndexOf("icn_output_eyes") == 0) {
			name = "icn_output_eyes";
		} else if (input.IndexOf("icn_output_comair") == 0) {
			name = "icn_output_comair";
		} else if (input.IndexOf("icn_input_comair") == 0) {
			name = "icn_input_comair";
		}
		return name;
	}

	/// <summary>
	/// The Set*Transform methods record which item a parameter panel will rename when it closes.
	/// </summary>
	public void SetTimerTransform(Transform timerItem) {
		gTimerItem = timerItem;
	}

	public void SetColorPickerTransform(Transform colorPickerItem) {
		gColorPickerItem = colorPickerItem;
	}

	public void SetAudioSelectTransform(Transform audioSelectItem) {
		gAudioSelectItem = audioSelectItem;
	}

	public void SetComairInputSelectTransform(Transform comairInputSelectItem) {
		gComairInputSelectItem = comairInputSelectItem;
	}

	public void SetComairOutputSelectTransform(Transform comairOutputSelectItem) {
		gComairOutputSelectItem = comairOutputSelectItem;
	}

	/// <summary>
	/// For each filled slot of a row, the ConflictItem row for its base name is searched (column 0
	/// is the item, later columns listed names) and newItem being listed there counts once. The
	/// result is true unless every filled item lists newItem; an item without a row counts as
	/// unlisted, and a row with no filled slots returns false.
	/// </summary>
	public bool CheckConflict(Transform top, string newItem) {
		bool isConflict=false;
		int checkedCount=0;
		int conflictCount=0;
		foreach (Transform singleChild in top) {
			GameObject pickedItem = singleChild.GetComponent<Slot>().item;
			if (pickedItem) {
				// if this item is decided conflict check as original name
				// ex : icn_sound_beep => icn_sound
				string _pickedItem = Camera.main.GetComponent<main>().getItemOriginalName(pickedItem.name);
				checkedCount++;
				for (int i=0; i<ConflictItem.conflictItem.Length; i++) {
					if (ConflictItem.conflictItem[i][0].CompareTo(_pickedItem) == 0) {
						for (int j=1; j<ConflictItem.conflictItem[i].Length; j++) {
							if (ConflictItem.conflictItem[i][j].CompareTo(newItem) == 0) {
								conflictCount++;
								break;
							}
						}
						break;
					}
				}
			}
		}
		if (conflictCount < checkedCount)
			isConflict = true;

		return isConflict;
	}

	public string fileNameValidation(string input, ref int caretPosition) {
		// remove two continuous spaces
		if (input.IndexOf ("  ") != -1) {
			// Replace handles every non-overlapping pair at once, so four spaces become two.
			input = input.Replace ("  ", " ");
			caretPosition--;
		}
		// remove first space
		if (input.Length > 0 && input[0] == ' ') {
			// A leading space is dropped after the pair pass.
			input = input.Substring(1, input.Length-1);
			caretPosition--;
		}
		for (int i = 0; i < input.Length; i++) {			
			char c = input [i]; 
			// Anything other than a space, an ASCII letter or a digit is removed, and i--
			// re-checks the character that moved into its place; "a-b" becomes "ab" with the caret
			// moved back one.
			if (c != ' ' && (c<'A' || c>'Z') && (c<'a' || c>'z') && (c<'0' || c>'9')) {
				input = input.Substring (0, i) + input.Substring (i + 1, input.Length - i - 1);
				caretPosition--;
				i--;
			}
		}
		return input;
	}

	public void StartRobotUpdater() {
		// Starts the program at the path FileIO.LoadRobotUpdaterPath returns as a separate
		// process.
		var p = new System.Diagnostics.ProcessStartInfo(FileIO.LoadRobotUpdaterPath());
		System.Diagnostics.Process.Start(p);
	}

	/// <summary>
	/// Without overrideCheck the switch happens only while the hardware is disconnected and no run
	/// is active; OnGUI passes true to follow the connected robot. The sound palette is rebuilt,
	/// which needs robotDinoSound loaded. Green and Blue below do the same for their models.
	/// </summary>
	public void ChangeModelRed(bool overrideCheck) {
		if (overrideCheck == true || (DinoHardwareCommand.isConnect == false && simulationStarted == false)) {
			dino = micronoidRed;
			dinoAnimation = micronoidRed.GetComponent<Animation> ();
			micronoidRed.SetActive (true);
			micronoidGreen.SetActive (false);
			micronoidBlue.SetActive (false);
			micronoidRedButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_red_up");
			micronoidGreenButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_green_dn");
			micronoidBlueButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_blue_dn");
			defaultRobotID = FileIO.RobotType.RED;
			ResetRobotDinoSoundStep();
			InitRobotDinoSoundStep();
		}
	}
	
	public void ChangeModelGreen(bool overrideCheck) {
		if (overrideCheck == true || (DinoHardwareCommand.isConnect == false && simulationStarted == false)) {
			dino = micronoidGreen;
			dinoAnimation = micronoidGreen.GetComponent<Animation>();
			micronoidRed.SetActive (false);
			micronoidGreen.SetActive (true);
			micronoidBlue.SetActive (false);
			micronoidRedButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_red_dn");
			micronoidGreenButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_green_up");
			micronoidBlueButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_blue_dn");
			defaultRobotID = FileIO.RobotType.GREEN;
			ResetRobotDinoSoundStep();
			InitRobotDinoSoundStep();
		}
	}
	
	public void ChangeModelBlue(bool overrideCheck) {
		if (overrideCheck == true || (DinoHardwareCommand.isConnect == false && simulationStarted == false)) {
			dino = micronoidBlue;
			dinoAnimation = micronoidBlue.GetComponent<Animation>();
			micronoidRed.SetActive (false);
			micronoidGreen.SetActive (false);
			micronoidBlue.SetActive (true);
			micronoidRedButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_red_dn");
			micronoidGreenButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_green_dn");
			micronoidBlueButton.sprite = Resources.Load<Sprite>("Micronoids/btn_micronoid_blue_up");
			defaultRobotID = FileIO.RobotType.BLUE;
			ResetRobotDinoSoundStep();
			InitRobotDinoSoundStep();
		}
	}

	// Need language value change
	public void changeLanguageID(Dropdown dd) {
		
		// Stores the choice and relabels the delete-all, behaviour-name and audio-record panel
		// texts; other localized texts are looked up when shown.
		languageID = dd.value;
		FileIO.SaveLanguageID (languageID);
		deleteAllPanelTitle.text = ItemDescription.translation[languageID]["DELETEPROGRAM"];
		deleteAllPanelYes.text = ItemDescription.translation[languageID]["YES"];
		deleteAllPanelNo.text = ItemDescription.translation[languageID]["NO"];
		behaviourPanelTitle.text = ItemDescription.translation[languageID]["NAMEBEHAVIOUR"];
		audioRecordTitle.text = ItemDescription.translation[languageID]["PLAYCREATESOUNDFILE"];
	}

	/// <summary>
	/// Draws the connection status at the top centre on every GUI event. With factoryPanel active
	/// it uses a 50-point style, green when connected and red when not, with fixed texts; otherwise
	/// the text follows languageID with English as the fallback.
	/// </summary>
	public void OnGUI() {
		
		GUIStyle labelStyle = new GUIStyle();
		if (factoryPanel.activeSelf == true) {
			labelStyle.fontSize = 50;	
			labelStyle.normal.textColor = Color.black;
		} else
		{
			GUI.color = Color.black ;
		}
		
		if (DinoHardwareCommand.isConnect == true) {  
			if (factoryPanel.activeSelf == true) {
				labelStyle.normal.textColor = Color.green;
				if (FileIO.robotType == FileIO.RobotType.RED) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Magna Mustache Robot 連線", labelStyle);
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Zapp Rectangular Robot 連線", labelStyle);
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "A.C.E. Robot 連線", labelStyle);
				}
			} else if (languageID == (int)Constants.languageType.French) {
				if (FileIO.robotType == FileIO.RobotType.RED) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Magna Mustache Robot connecté");
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Zapp Rectangular Robot connecté");
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "A.C.E. Robot connecté");
				}
			} else if (languageID == (int)Constants.languageType.SpanishMexico) {
				if (FileIO.robotType == FileIO.RobotType.RED) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Magna Mustache El Robot está conectado");
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Zapp Rectangular El Robot está conectado");
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "A.C.E. Robot El Robot está conectado");
				}
			} else if (languageID == (int)Constants.languageType.Dutch) {
				if (FileIO.robotType == FileIO.RobotType.RED) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Magna Mustache Robot verbonden");
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Zapp Rectangular Robot verbonden");
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "A.C.E. Robot Robot verbonden");
				}
			} else
			{
				if (FileIO.robotType == FileIO.RobotType.RED) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Magna Mustache Robot Connected");
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Zapp Rectangular Robot Connected");
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "A.C.E. Robot Connected");
				}
			}
			
			// While connected and idle, a robot type that differs from defaultRobotID switches the
			// model; overrideCheck true is needed because ChangeModel* otherwise refuses while
			// connected.
			if (simulationStarted == false && FileIO.robotType != defaultRobotID) {
				defaultRobotID = FileIO.robotType;
				if (FileIO.robotType == FileIO.RobotType.RED) {
					ChangeModelRed(true);
				} else if (FileIO.robotType == FileIO.RobotType.GREEN) {
					ChangeModelGreen(true);
				} else if (FileIO.robotType == FileIO.RobotType.BLUE) {
					ChangeModelBlue(true);
				}
			}
		} else {
			if (factoryPanel.activeSelf == true) {
				labelStyle.normal.textColor = Color.red;
				GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Robot 中斷", labelStyle);
			} else if (languageID == (int)Constants.languageType.French) {
				GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Le robot est déconnecté");
			} else if (languageID == (int)Constants.languageType.SpanishMexico) {
				GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "El Robot está desconectado");
			} else if (languageID == (int)Constants.languageType.Dutch) {
				GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Robot is niet verbonden");
			} else
			{
				GUI.Label(new Rect(Screen.width/2, 15.0f, 500.0f, 20.0f), "Robot is Disconnected");
			}
		}
	}
}
